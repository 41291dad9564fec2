using System;
using System.Xml.XPath;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A node of the network topology that holds a DTM.
    /// </summary>
    public interface IFdtNetworkTopologyNodeDtm
    {
        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the name of the node.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the path of channels from the Host PC to the node.
        /// </summary>
        string CommunicationPath { get; }

        /// <summary>
        /// Gets the tag of the device.
        /// </summary>
        string Tag { get; }

        /// <summary>
        /// Gets a value indicating whether the DTM is online.
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// Gets the bus address of the device.
        /// </summary>
        string BusAddress { get; }

        /// <summary>
        /// Gets the serial number of the device.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Gets the parameters of the DTM.
        /// </summary>
        IXPathNavigable DtmParameters { get; }

        /// <summary>
        /// Gets the DTM device type of the node, or null.
        /// </summary>
        IDtmDeviceTypeInfo AssignedDtmDeviceType { get; }

        /// <summary>
        /// Gets the proxy of the DTM.
        /// </summary>
        IDtmProxy DtmProxy { get; }

        /// <summary>
        /// Lets the DTM write a report into a folder.
        /// </summary>
        /// <param name="reportId">The id of the report.</param>
        /// <param name="directoryPath">The folder.</param>
        /// <returns>The answer of the DTM.</returns>
        string GetReport(int reportId, Uri directoryPath);

        /// <summary>
        /// Lets the DTM write a report into a folder, transformed by a style sheet.
        /// </summary>
        /// <param name="reportId">The id of the report.</param>
        /// <param name="directoryPath">The folder.</param>
        /// <param name="styleSheet">The XSL style sheet.</param>
        /// <returns>The answer of the DTM.</returns>
        string GetReport(int reportId, Uri directoryPath, string styleSheet);
    }
}
