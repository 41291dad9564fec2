namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml.XPath;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// A node of the network topology that holds a DTM.
    /// </summary>
    [CLSCompliant(false)]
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
        string Tag { get; set; }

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
        /// Gets the device type assigned to the DTM.
        /// </summary>
        IDtmDeviceTypeInfo AssignedDtmDeviceType { get; }

        /// <summary>
        /// Gets the DTM's parameters as XML.
        /// </summary>
        System.Xml.XPath.IXPathNavigable DtmParameters { get; }

        /// <summary>
        /// Gets or sets the DTM's parameters as XML text.
        /// </summary>
        string DtmParametersString { get; set; }

        /// <summary>
        /// Gets the DTM id.
        /// </summary>
        string DtmId { get; }

        /// <summary>
        /// Gets the type information of the DTM.
        /// </summary>
        IDtmTypeInfoProvider DtmTypeInfo { get; }

        /// <summary>
        /// Gets the container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the project.
        /// </summary>
        IFdtProject FdtProject { get; }

        /// <summary>
        /// Gets a value indicating whether the DTM is open.
        /// </summary>
        bool IsDtmOpen { get; }

        /// <summary>
        /// Gets the network topology.
        /// </summary>
        IFdtNetworkTopology NetworkTopology { get; }

        /// <summary>
        /// Closes the DTM's user interface.
        /// </summary>
        void CloseGui();

        /// <summary>
        /// Downloads the DTM's data set to the device.
        /// </summary>
        bool Download();

        /// <summary>
        /// Goes offline.
        /// </summary>
        /// <param name="force">True to go offline even if the DTM refuses.</param>
        void GoOffline(bool force);

        /// <summary>
        /// Opens the DTM.
        /// </summary>
        IDtmProxy OpenDtm();

        /// <summary>
        /// Saves the DTM's data set.
        /// </summary>
        void SaveDtm();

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

        /// <summary>
        /// Gets the FDT version the DTM supports.
        /// </summary>
        FDTVersion FdtVersion { get; }

        /// <summary>
        /// Gets whether the DTM is busy.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Stores the identification of the physical device read now in the history of the DTM node.
        /// </summary>
        void UpdatePhysicalDeviceIdentificationSet(ReadOnlyCollection<IDeviceIdentificationItem> currentPhysicalDeviceIdentifications);

        /// <summary>
        /// Sets the bus address of the protocol.
        /// </summary>
        void SetProtocolSpecificBusAddress(string protocolId, string newAddress);

        /// <summary>
        /// Writes the protocol specific communication parameters of a found device.
        /// </summary>
        void SetProtocolSpecificCommParameters(IScanResultItem scanResultItem);

        /// <summary>
        /// Uploads the parameters from the device.
        /// </summary>
        bool Upload();
    }
}
