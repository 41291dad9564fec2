using System;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;

namespace LANLAVAN.BRAMENO.Configuration
{
    /// <summary>
    /// Finds the folders where the application keeps its configuration.
    /// </summary>
    public static class ConfigurationFileSupport
    {
        /// <summary>
        /// Gets the configuration folder
        /// <c>&lt;base&gt;/&lt;manufacturer or company&gt;/&lt;application&gt;[/&lt;version&gt;]/&lt;relative path&gt;</c>,
        /// where base is the common or the user's application data folder. The parts are joined
        /// with <see cref="Path.Combine(string[])"/>, so a rooted manufacturer name replaces the base.
        /// </summary>
        /// <param name="manufacturer">The manufacturer of the application; when empty the company is used.</param>
        /// <param name="applicationName">The name of the application; left out when empty.</param>
        /// <param name="company">The company that makes this module.</param>
        /// <param name="common">True for the folder common to all users, false for the user's own.</param>
        /// <param name="versionDependent">True to add the major and minor version of this module.</param>
        /// <param name="relativePath">The folders below the application's folder.</param>
        /// <param name="create">True to create the folder when it does not exist.</param>
        /// <returns>The folder.</returns>
        public static DirectoryInfo GetConfigurationPath(string manufacturer, string applicationName, string company, bool common, bool versionDependent, string[] relativePath, bool create)
        {
            string path = Environment.GetFolderPath(common ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.ApplicationData);
            path = Path.Combine(path, string.IsNullOrEmpty(manufacturer) ? company : manufacturer);
            if (!string.IsNullOrEmpty(applicationName))
            {
                path = Path.Combine(path, applicationName);
            }

            if (versionDependent)
            {
                path = Path.Combine(path, Assembly.GetExecutingAssembly().GetName().Version.ToString(2));
            }

            if (relativePath != null)
            {
                foreach (string part in relativePath)
                {
                    path = Path.Combine(path, part);
                }
            }

            DirectoryInfo directory = new DirectoryInfo(path);
            if (create && !directory.Exists)
            {
                directory.Create();
                directory.Refresh();
            }

            return directory;
        }

        /// <summary>
        /// Gives authenticated users full control of a folder of the common configuration and of
        /// what it holds. Only Windows keeps such access rules; elsewhere nothing is changed.
        /// </summary>
        /// <param name="directory">The folder.</param>
        public static void SetFullAccessRightsToCommonConfigurationForAuthenticatedUsers(DirectoryInfo directory)
        {
            if (directory == null || !directory.Exists || Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            DirectorySecurity security = directory.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(
                new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow));
            directory.SetAccessControl(security);
        }
    }
}
