using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using LANLAVAN.BRAMENO.Configuration;
using LANLAVAN.BRAMENO.FileHandling;
using LANLAVAN.BRAMENO.Fdt.Interfaces;
using Fdt.Interfaces;
using Ionic.Zip;

namespace LANLAVAN.BRAMENO.Fdt.Print
{
    using System.Diagnostics.CodeAnalysis;
    using LANLAVAN.BRAMENO.Exception;
    using LANLAVAN.BRAMENO.Fdt.Interfaces.Print;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.UI;

    /// <summary>
    /// The default implementation of <see cref="IPrintProject" /> interface.
    /// </summary>
    [CLSCompliant(false)]
    public class PrintProject : IPrintProject
    {
        /// <summary>
        /// The relative print path.
        /// </summary>
        public const string RelativePrintPath = "Print";

        /// <summary>
        /// The fdt container host.
        /// </summary>
        private readonly IFdtContainerHost host;

        /// <summary>
        /// The print nodes.
        /// </summary>
        private readonly Collection<IPrintNode> printNodes;

        /// <summary>
        /// The project.
        /// </summary>
        private readonly IFdtProject project;

        /// <summary>
        /// A value indicating whether the default print directory has been installed for this project.
        /// </summary>
        private bool defaultPrintDirectoryInstalled;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintProject" /> class.
        /// </summary>
        /// <param name="project">The project.</param>
        public PrintProject(IFdtProject project)
        {
            // A null project leaves Host null, but the PrintPath reads below use Host.
            if (project != null)
            {
                this.host = project.Host;
            }

            this.project = project;

            // Reading PrintPath here installs the default print directory on first use, so the
            // logos are looked for among the installed templates. A missing file leaves its path
            // null, and Xml then omits that attribute.
            FileInfo imageHeaderLogoFile = new FileInfo(Path.Combine(this.PrintPath.FullName, "PrintHeaderLogoProduct.bmp"));
            if (imageHeaderLogoFile.Exists)
            {
                this.PrintHeaderLogoProductPath = imageHeaderLogoFile.FullName;
            }

            imageHeaderLogoFile = new FileInfo(Path.Combine(this.PrintPath.FullName, "PrintHeaderLogoManufacturer.bmp"));
            if (imageHeaderLogoFile.Exists)
            {
                this.PrintHeaderLogoManufacturerPath = imageHeaderLogoFile.FullName;
            }

            this.printNodes = new Collection<IPrintNode>();
        }

        #region Implementation of IPrintProject

        /// <summary>
        /// Gets or sets the document title.
        /// </summary>
        /// <value>The document title.</value>
        public string DocumentTitle { get; set; }

        /// <summary>
        /// Gets the fdt container host.
        /// </summary>
        /// <value> The fdt container host. </value>
        public IFdtContainerHost Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        /// Gets the name of the print project.
        /// </summary>
        /// <value>The name of the project.</value>
        public string Name
        {
            get
            {
                return this.project.ProjectName;
            }
        }

        /// <summary>
        /// Gets or sets the print header logo path.
        /// </summary>
        /// <value>The print header logo path.</value>
        public string PrintHeaderLogoManufacturerPath { get; set; }

        /// <summary>
        /// Gets or sets the print header logo path.
        /// </summary>
        /// <value>The print header logo path.</value>
        public string PrintHeaderLogoProductPath { get; set; }

        /// <summary>
        /// Gets the print nodes.
        /// </summary>
        /// <value>The print nodes.</value>
        public ReadOnlyCollection<IPrintNode> PrintNodes
        {
            get
            {
                // Wraps the live list, so callers see later AddPrintNode additions but cannot
                // change the list.
                return new ReadOnlyCollection<IPrintNode>(this.printNodes);
            }
        }

        /// <summary>
        /// Gets the path to the print directory.
        /// </summary>
        /// <value>The print path.</value>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public DirectoryInfo PrintPath
        {
            get
            {
                // The named mutex serialises the check and install across every instance and
                // process in the same session. WaitOne waits with no timeout.
                Mutex printPathMutex = new Mutex(false, @"Local\LANLAVAN.BRAMENO.Fdt.Print.PrintProject.PrintPath");
                try
                {
                    printPathMutex.WaitOne();
                    string[] relativePath = new[] { "FDT", RelativePrintPath };
                    DirectoryInfo printDir = ConfigurationFileSupport.GetConfigurationPath(this.Host.Manufacturer, this.Host.ApplicationName, "BRAMENO", true, false, relativePath, false);
                    // The check runs once per PrintProject instance. Another instance repeats it.
                    if (!this.defaultPrintDirectoryInstalled)
                    {
                        // Example: for "...\FDT\Print" the marker is "...\FDT\Print.keep". The
                        // print directory is wiped and reinstalled unless both the marker and the
                        // print directory exist.
                        DirectoryInfo keepablePrintDir = new DirectoryInfo(printDir.FullName + ".keep");
                        if (!keepablePrintDir.Exists || (keepablePrintDir.Exists && !printDir.Exists))
                        {
                            if (printDir.Exists)
                            {
                                printDir.Delete(true);
                            }

                            this.InstallDefaultPrintDirectory();
                            // Refreshes so that Exists and the other cached state reflect the
                            // freshly extracted files.
                            printDir.Refresh();
                        }

                        // Set even when the install reported an error, so this instance never
                        // retries.
                        this.defaultPrintDirectoryInstalled = true;
                    }

                    return printDir;
                }
                finally
                {
                    printPathMutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Gets the project in xml format.
        /// </summary>
        /// <value>The xml.</value>
        public string Xml
        {
            get
            {
                XmlDocument xmlDocument = new XmlDocument();
                XmlElement projectElement = xmlDocument.CreateElement("Project");
                projectElement.SetAttribute("ProjectName", this.Name);
                if (this.PrintHeaderLogoProductPath != null)
                {
                    projectElement.SetAttribute("PrintHeaderLogoProductPath", this.PrintHeaderLogoProductPath);
                }

                if (this.PrintHeaderLogoManufacturerPath != null)
                {
                    projectElement.SetAttribute("PrintHeaderLogoManufacturerPath", this.PrintHeaderLogoManufacturerPath);
                }

                xmlDocument.AppendChild(projectElement);
                return xmlDocument.OuterXml;
            }
        }

        #endregion

        /// <summary>
        /// Creates a new temp print path.
        /// </summary>
        /// <returns>The newly created path.</returns>
        public DirectoryInfo CreateNewTempPrintPath()
        {
            DirectoryInfo print = this.PrintPath;
            // Each call creates a new GUID-named subfolder, so separate print runs do not share
            // files. Nothing here deletes these folders.
            string newPrintPath = Path.Combine(print.FullName, Guid.NewGuid().ToString());
            DirectoryInfo newPrintDir = new DirectoryInfo(newPrintPath);
            newPrintDir.Create();
            newPrintDir.Refresh();
            return newPrintDir;
        }

        /// <summary>
        /// Adds the print node.
        /// </summary>
        /// <param name="printNode">The print node.</param>
        internal void AddPrintNode(IPrintNode printNode)
        {
            this.printNodes.Add(printNode);
        }

        /// <summary>
        /// Installs the default print directory.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        private void InstallDefaultPrintDirectory()
        {
            string[] relativePath = new[] { "FDT" };
            // The target is the FDT folder, the parent of the print folder. The archive entries
            // must therefore carry the Print folder prefix to land where PrintPath looks.
            DirectoryInfo printDir = ConfigurationFileSupport.GetConfigurationPath(this.Host.Manufacturer, this.Host.ApplicationName, "BRAMENO", true, false, relativePath, true);
            string tempPrintFile = Path.Combine(printDir.FullName, "Print.zip");

            using (Stream resourceZip = Assembly.GetExecutingAssembly().GetManifestResourceStream("LANLAVAN.BRAMENO.Fdt.Resources.Print.zip"))
            {
                if (resourceZip != null)
                {
                    // Copies the embedded archive to a file in 4096-byte chunks because ZipFile
                    // below opens it by path. A missing resource writes nothing.
                    using (FileStream fileStream = FileHandler.OpenFile(tempPrintFile, FileMode.Create, FileAccess.ReadWrite))
                    {
                        byte[] buffer = new byte[4096];
                        int count;
                        while ((count = resourceZip.Read(buffer, 0, 4096)) != 0)
                        {
                            fileStream.Write(buffer, 0, count);
                        }
                    }
                }
            }

            try
            {
                if (printDir.Exists)
                {
                    // Deletes every .tmp file anywhere under the FDT folder, not only under Print.
                    IEnumerable<FileInfo> defaultFiles = printDir.EnumerateFiles("*.tmp", SearchOption.AllDirectories);
                    foreach (FileInfo defaultFile in defaultFiles)
                    {
                        defaultFile.Delete();
                    }
                }

                using (ZipFile z = new ZipFile(tempPrintFile))
                {
                    // Existing files are overwritten without prompting. Files that are not in the
                    // archive stay in place.
                    z.ExtractAll(printDir.FullName, ExtractExistingFileAction.OverwriteSilently);
                }
            }
            catch (System.Exception exception)
            {
                // Errors are shown to the user and not rethrown, so the steps below still run.
                string message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotInstallPrintProjectFiles, exception);
                this.Host.UserInterface.DisplayMessage(message, Resources.UnzippingFiles, MessageButton.Ok, MessageType.Error, DefaultMessageButton.Default);
            }

            printDir.Refresh();
            // Runs even after a failed extraction.
            ConfigurationFileSupport.SetFullAccessRightsToCommonConfigurationForAuthenticatedUsers(printDir);

            FileInfo tempPrintFileInfo = new FileInfo(tempPrintFile);
            if (tempPrintFileInfo.Exists)
            {
                tempPrintFileInfo.Delete();
            }
        }
    }
}
