using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Xml.XPath;
using LANLAVAN.BRAMENO.Fdt.Interfaces;
using Fdt.Interfaces;
using Fdt.InteractionManager.Data;

namespace LANLAVAN.BRAMENO.Fdt.Print
{
    using System.Diagnostics.CodeAnalysis;
    using LANLAVAN.BRAMENO.Fdt.Interfaces.Print;
    using LANLAVAN.BRAMENO.Fdt.Properties;

    /// <summary>
    /// The default implementation of <see cref="IPrintNode" />.
    /// </summary>
    [CLSCompliant(false)]
    public class PrintNode : IPrintNode
    {
        /// <summary>
        /// The host.
        /// </summary>
        private readonly IFdtContainerHost host;

        /// <summary>
        /// The image.
        /// </summary>
        private readonly string image;

        /// <summary>
        /// The node.
        /// </summary>
        private readonly IFdtNetworkTopologyNodeDtm node;

        /// <summary>
        /// The print project.
        /// </summary>
        private readonly IPrintProject printProject;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintNode" /> class.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="printProject">The print project.</param>
        public PrintNode(IFdtNetworkTopologyNodeDtm node, IPrintProject printProject)
        {
            // A null node leaves Host null, and DetermineImagePath then returns the empty image
            // path.
            this.node = node;
            if (node != null)
            {
                this.host = node.Host;
            }

            this.printProject = printProject;
            // Image is resolved once, here. It must follow the assignment of printProject because
            // DetermineImagePath reads PrintProject.PrintPath, and the first read of that property
            // may install the default print directory.
            this.image = this.DetermineImagePath();
        }

        #region Implementation of IPrintNode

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
        /// Gets the path to the image.
        /// </summary>
        /// <value>The path to the image.</value>
        public string Image
        {
            get
            {
                return this.image;
            }
        }

        /// <summary>
        /// Gets the node.
        /// </summary>
        /// <value>The node.</value>
        public IFdtNetworkTopologyNodeDtm Node
        {
            get
            {
                return this.node;
            }
        }

        /// <summary>
        /// Gets the print project.
        /// </summary>
        /// <value>The print project.</value>
        public IPrintProject PrintProject
        {
            get
            {
                return this.printProject;
            }
        }

        /// <summary>
        /// Gets the document in xml format.
        /// </summary>
        /// <value>The xml.</value>
        public string Xml
        {
            get
            {
                // Requires a non-null Node. The result is a single Node element with no XML
                // declaration.
                XmlDocument xmlDocument = new XmlDocument();
                XmlElement nodeElement = xmlDocument.CreateElement("Node");
                nodeElement.SetAttribute("Name", this.Node.Name);
                nodeElement.SetAttribute("CommunicationsPath", this.Node.CommunicationPath);
                nodeElement.SetAttribute("Tag", this.Node.Tag);
                nodeElement.SetAttribute(
                    "DtmStatus", this.Node.IsOnline ? Resources.PrintNodeXmlOnline : Resources.PrintNodeXmlOffline);
                nodeElement.SetAttribute("DeviceAddress", this.Node.BusAddress);
                nodeElement.SetAttribute("SerialNumber", this.Node.SerialNumber);
                xmlDocument.AppendChild(nodeElement);
                return xmlDocument.OuterXml;
            }
        }

        #endregion

        /// <summary>
        /// Builds the image resource key.
        /// </summary>
        /// <param name="xmlNavigator">The XML navigator.</param>
        /// <param name="extension">The extension.</param>
        /// <param name="typeSectionIndex">Index of the type section.</param>
        /// <returns>The image resource key.</returns>
        private static string BuildDeviceImageResourceKey(XPathNavigator xmlNavigator, string extension, int typeSectionIndex)
        {
            // A null navigator, no VersionInformation element, or too few name sections all give
            // an empty key.
            if (xmlNavigator != null)
            {
                // The "fdt" prefix used below only resolves through this manager. If NameTable is
                // null, the prefixed query throws and the caller's catch handles it.
                XmlNamespaceManager manager = null;
                if (xmlNavigator.NameTable != null)
                {
                    manager = new XmlNamespaceManager(xmlNavigator.NameTable);
                    manager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
                }

                // Only the first VersionInformation element in document order is used.
                XPathNodeIterator fdtXmldtmIterator = xmlNavigator.Select("//fdt:VersionInformation", manager);
                XPathNavigator fdtXmlNavigator = fdtXmldtmIterator.MoveNext() ? fdtXmldtmIterator.Current : null;
                if (fdtXmlNavigator != null)
                {
                    string deviceType = fdtXmlNavigator.GetAttribute("name", string.Empty);
                    // Example: name "AB-12 X/Series 4" splits into ["AB-12 X", "Series 4"]. Index
                    // 0 gives "AB12X.gif" and index 1 gives "Series4.gif". Empty parts are
                    // dropped, so "/X" yields only ["X"].
                    string[] deviceTypeSections = deviceType.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    if (deviceTypeSections.Length > typeSectionIndex)
                    {
                        return string.Format(
                            CultureInfo.InvariantCulture,
                            "{0}.{1}",
                            deviceTypeSections[typeSectionIndex].Replace(" ", string.Empty).Replace("-", string.Empty),
                            extension);
                    }
                }
            }

            // Combined with a folder, an empty key yields the folder path itself, and File.Exists
            // is false for a directory.
            return string.Empty;
        }

        /// <summary>
        /// Extracts the image from assembly.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="resourceKey">The resource key.</param>
        /// <returns>An Image.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed. Suppression is OK here.")]
        private static Image ExtractImageFromAssembly(Assembly assembly, string resourceKey)
        {
            string assemblyName = assembly.FullName.Split(new[] { ',' })[0];
            string imageResourceName = string.Format(
                CultureInfo.InvariantCulture,
                "{0}.ImageResources.resources",
                assemblyName);
            Stream resourceStream = assembly.GetManifestResourceStream(imageResourceName);
            if (resourceStream == null)
            {
                return null;
            }

            try
            {
                // Disposing the reader also closes resourceStream.
                using (ResourceReader reader = new ResourceReader(resourceStream))
                {
                    // Only entries whose value is an Image and whose key equals resourceKey,
                    // ignoring case, are kept. Any failure while reading the resources yields
                    // null.
                    List<DictionaryEntry> imageList =
                        reader.Cast<DictionaryEntry>().Where(
                            entry => entry.Value is Image).Where(
                                entry => string.Equals(
                                    (string)entry.Key,
                                    resourceKey,
                                    StringComparison.OrdinalIgnoreCase)).ToList();
                    // The first match wins. The caller owns the returned Image.
                    return imageList.Any() ? imageList.First().Value as Image : null;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Determines the image path.
        /// </summary>
        /// <returns>The path to the image.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        private string DetermineImagePath()
        {
            // Empty.gif in the print directory is the fallback for every miss and every exception.
            string imagePath = Path.Combine(this.PrintProject.PrintPath.FullName, "Empty.gif");
            string returnImagePath = imagePath;
            try
            {
                if (this.node == null)
                {
                    return returnImagePath;
                }

                // DtmParameters must be non-null even when the device type XML is the one that
                // gets read.
                if (node.DtmParameters == null)
                {
                    return returnImagePath;
                }

                XPathNavigator xmlNavigator = null;
                // The assigned device type's FdtXml is preferred. DtmParameters is read only when
                // no device type is assigned.
                if (node.AssignedDtmDeviceType != null)
                {
                    xmlNavigator = node.AssignedDtmDeviceType.FdtXml.CreateNavigator();
                }

                if (xmlNavigator == null)
                {
                    xmlNavigator = node.DtmParameters.CreateNavigator();
                }

                if (xmlNavigator != null)
                {
                    XmlNamespaceManager manager = null;
                    if (xmlNavigator.NameTable != null)
                    {
                        manager = new XmlNamespaceManager(xmlNavigator.NameTable);
                        manager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
                    }

                    // Only the first DeviceIcon element counts, and only the folder of its path is
                    // used. The file name in the path is ignored.
                    XPathNodeIterator fdtXmldtmIterator = xmlNavigator.Select("//fdt:DeviceIcon", manager);
                    XPathNavigator fdtXmlNavigator = fdtXmldtmIterator.MoveNext() ? fdtXmldtmIterator.Current : null;

                    if (fdtXmlNavigator != null)
                    {
                        string deviceIconFilePath = fdtXmlNavigator.GetAttribute("path", string.Empty);
                        // A missing path attribute gives an empty string, for which
                        // GetDirectoryName throws. The catch then returns the fallback.
                        string deviceIconFolderName = Path.GetDirectoryName(deviceIconFilePath);
                        if (deviceIconFolderName != null)
                        {
                            // Lookup order is default.gif, then default.jpg, then default.png, and
                            // the first existing file wins.
                            returnImagePath = Path.Combine(deviceIconFolderName, "default.gif");
                            if (File.Exists(returnImagePath))
                            {
                                return returnImagePath;
                            }

                            returnImagePath = Path.Combine(deviceIconFolderName, "default.jpg");
                            if (File.Exists(returnImagePath))
                            {
                                return returnImagePath;
                            }

                            returnImagePath = Path.Combine(deviceIconFolderName, "default.png");
                            if (File.Exists(returnImagePath))
                            {
                                return returnImagePath;
                            }

                            // Only devices whose vendor name equals the string below get the
                            // name-based search. A null Vendor throws here and ends in the
                            // fallback.
                            if (node.AssignedDtmDeviceType != null
                                && node.AssignedDtmDeviceType.Vendor.Name == "Landezo+Dradalio")
                            {
                                // We have a device of our own vendor, which means the image may have to be extracted
                                // from a codia4 assembly.
                                // First, however, we check if there is an image file for this device available.
                                for (int typeSectionIndex = 0; typeSectionIndex < 2; typeSectionIndex++)
                                {
                                    // Tries the first and then the second name section, e.g.
                                    // "AB12X.gif" and then "Series4.gif" in the icon folder.
                                    string directoryFilePath = BuildDeviceImageResourceKey(
                                        xmlNavigator, "gif", typeSectionIndex);
                                    returnImagePath = Path.Combine(deviceIconFolderName, directoryFilePath);

                                    if (File.Exists(returnImagePath))
                                    {
                                        return returnImagePath;
                                    }
                                }

                                // Whatever this returns is final, including its own Empty.gif
                                // fallback.
                                return this.ExtractImageFromCodiaAssembly(deviceIconFolderName, xmlNavigator);
                            }

                            // Return the default image if the image could not be found.
                            return imagePath;
                        }
                    }
                }

                return imagePath;
            }
            catch (System.Exception)
            {
                return imagePath;
            }
        }

        /// <summary>
        /// Extracts the image from codia assembly.
        /// </summary>
        /// <param name="deviceIconFolderName">Name of the device icon folder.</param>
        /// <param name="xmlNavigator">The XML navigator.</param>
        /// <returns>The path to the image or path to the empty image if no image could be extracted.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed. Suppression is OK here.")]
        private string ExtractImageFromCodiaAssembly(string deviceIconFolderName, XPathNavigator xmlNavigator)
        {
            string returnimagePath = Path.Combine(this.PrintProject.PrintPath.FullName, "Empty.gif");

            try
            {
                // Every extracted image is written to its own file, so nodes do not share an image.
                string extractedImagePath = Path.Combine(
                    this.PrintProject.PrintPath.FullName,
                    string.Format(CultureInfo.InvariantCulture, "ExtractedDeviceImage_{0}.jpg", Guid.NewGuid().ToString("N")));

                // Is this really a codia4 asembly (name of install folder has changed, but assembly did not)
                if (deviceIconFolderName.Contains("\\Resources"))
                {
                    // Example: "C:\X\Resources\Icons" becomes "C:\X\AppMod.DeviceModel\Icons".
                    // Both Contains and Replace are case-sensitive, and Replace changes every
                    // occurrence.
                    string assemblyDirectory = deviceIconFolderName.Replace("\\Resources", "\\AppMod.DeviceModel");
                    if (Directory.Exists(assemblyDirectory))
                    {
                        // Every DLL in the folder is searched in enumeration order, and the first
                        // assembly holding a matching image wins. A file that fails to load ends
                        // the whole search through the catch below.
                        IEnumerable<string> files = Directory.EnumerateFiles(assemblyDirectory, "*.dll");
                        foreach (string fileName in files)
                        {
                            // Trying to load types in an assembly will in most cases cause exceptions not caught by the generic ones.
                            // Load the assembly in reflection only mode to avoid this.
                            Assembly assembly = Assembly.ReflectionOnlyLoadFrom(fileName);
                            if (assembly != null)
                            {
                                // Try the first and then the second section of the device type as resource key.
                                for (int typeSectionIndex = 0; typeSectionIndex < 2; typeSectionIndex++)
                                {
                                    // Embedded images are looked up with the "jpg" extension,
                                    // while the file search in the icon folder uses "gif".
                                    string resourceKey = BuildDeviceImageResourceKey(
                                        xmlNavigator, "jpg", typeSectionIndex);

                                    // Extract the image from the current assembly.
                                    Image image = ExtractImageFromAssembly(assembly, resourceKey);
                                    if (image != null)
                                    {
                                        // An embedded image has been found, so save it to a temporary file.
                                        image.Save(extractedImagePath);
                                        return extractedImagePath;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                return returnimagePath;
            }

            // No image was found in any assembly.
            return returnimagePath;
        }
    }
}
