namespace LANLAVAN.BRAMENO.Configuration
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.AccessControl;
    using System.Security.Principal;

    /// <summary>
    /// Finds the configuration folders and files of an application: below the common or the
    /// user's application data folder, in <c>&lt;manufacturer&gt;\&lt;application&gt;[\&lt;version&gt;]\&lt;relative folders&gt;</c>.
    /// </summary>
    public static class ConfigurationFileSupport
    {
        /// <summary>
        /// Gets a configuration folder.
        /// </summary>
        /// <param name="manufacturer">The manufacturer; when empty, the company is used.</param>
        /// <param name="applicationName">The application.</param>
        /// <param name="company">The company that stands in for a missing manufacturer.</param>
        /// <param name="common">True for the folder shared by all users, false for the user's own.</param>
        /// <param name="versionDependent">True to add the version of this module as a folder.</param>
        /// <param name="relativeDirectories">The folders below the application's folder.</param>
        /// <param name="create">True to create the folder when it is missing.</param>
        /// <returns>The folder.</returns>
        public static DirectoryInfo GetConfigurationPath(string manufacturer, string applicationName, string company, bool common, bool versionDependent, string[] relativeDirectories, bool create)
        {
            string path = Environment.GetFolderPath(common ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.ApplicationData);
            path = Path.Combine(path, string.IsNullOrEmpty(manufacturer) ? company : manufacturer);

            if (!string.IsNullOrEmpty(applicationName))
            {
                path = Path.Combine(path, applicationName);
            }

            if (versionDependent)
            {
                path = Path.Combine(path, Assembly.GetExecutingAssembly().GetName().Version.ToString());
            }

            if (relativeDirectories != null)
            {
                path = relativeDirectories.Aggregate(path, Path.Combine);
            }

            var directoryInfo = new DirectoryInfo(path);
            if (create && !directoryInfo.Exists)
            {
                directoryInfo.Create();
                directoryInfo.Refresh();
            }

            return directoryInfo;
        }

        /// <summary>
        /// Gets a configuration file.
        /// </summary>
        /// <param name="manufacturer">The manufacturer; when empty, the company is used.</param>
        /// <param name="applicationName">The application.</param>
        /// <param name="company">The company that stands in for a missing manufacturer.</param>
        /// <param name="common">True for the folder shared by all users, false for the user's own.</param>
        /// <param name="versionDependent">True to add the version of this module as a folder.</param>
        /// <param name="relativeDirectories">The folders below the application's folder.</param>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="create">True to create the folder and an empty file when they are missing.</param>
        /// <returns>The file.</returns>
        public static FileInfo GetConfigurationFileInfo(string manufacturer, string applicationName, string company, bool common, bool versionDependent, string[] relativeDirectories, string fileName, bool create)
        {
            DirectoryInfo directoryInfo = GetConfigurationPath(manufacturer, applicationName, company, common, versionDependent, relativeDirectories, create);
            var fileInfo = new FileInfo(Path.Combine(directoryInfo.FullName, fileName));

            if (create && !fileInfo.Exists)
            {
                using (fileInfo.Create())
                {
                }

                fileInfo.Refresh();
            }

            return fileInfo;
        }

        /// <summary>
        /// Lets all authenticated users change a common configuration folder and what it holds; does
        /// nothing where the file system has no access control lists (off Windows).
        /// </summary>
        /// <param name="directoryInfo">The folder.</param>
        public static void SetFullAccessRightsToCommonConfigurationForAuthenticatedUsers(DirectoryInfo directoryInfo)
        {
            if (directoryInfo == null || !directoryInfo.Exists || Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            DirectorySecurity security = directoryInfo.GetAccessControl();
            var authenticatedUsers = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
            security.AddAccessRule(new FileSystemAccessRule(
                authenticatedUsers,
                FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow));
            directoryInfo.SetAccessControl(security);
        }
    }
}
