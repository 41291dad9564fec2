using System.Collections.ObjectModel;
using System.IO;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A print: the project, the nodes to print and the folder of the print templates.
    /// </summary>
    public interface IPrintProject
    {
        /// <summary>
        /// Gets or sets the title of the document.
        /// </summary>
        string DocumentTitle { get; set; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets the path of the manufacturer's logo for the header, or null.
        /// </summary>
        string PrintHeaderLogoManufacturerPath { get; set; }

        /// <summary>
        /// Gets or sets the path of the product's logo for the header, or null.
        /// </summary>
        string PrintHeaderLogoProductPath { get; set; }

        /// <summary>
        /// Gets the nodes to print.
        /// </summary>
        ReadOnlyCollection<IPrintNode> PrintNodes { get; }

        /// <summary>
        /// Gets the folder of the print templates.
        /// </summary>
        DirectoryInfo PrintPath { get; }

        /// <summary>
        /// Gets the project as XML.
        /// </summary>
        string Xml { get; }

        /// <summary>
        /// Creates a new empty folder below the print folder.
        /// </summary>
        /// <returns>The folder.</returns>
        DirectoryInfo CreateNewTempPrintPath();
    }
}
