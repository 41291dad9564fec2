using System;
using System.Collections.ObjectModel;
using System.Xml.XPath;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A DTM node of the network topology.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeDtm
    {
        /// <summary>
        /// Gets the FDT version the DTM supports.
        /// </summary>
        FDTVersion FdtVersion { get; }

        /// <summary>
        /// Gets whether the DTM is busy.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Gets the device type assigned to the DTM.
        /// </summary>
        IDtmDeviceTypeInfo AssignedDtmDeviceType { get; }

        /// <summary>
        /// Gets the container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets the DTM's parameters.
        /// </summary>
        IXPathNavigable DtmParameters { get; }

        /// <summary>
        /// Gets or sets the DTM's parameters as XML text.
        /// </summary>
        string DtmParametersString { get; set; }

        /// <summary>
        /// Opens the DTM.
        /// </summary>
        IDtmProxy OpenDtm();

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        string Tag { get; set; }

        /// <summary>
        /// Stores the identification of the physical device read now in the history of the DTM node.
        /// </summary>
        void UpdatePhysicalDeviceIdentificationSet(ReadOnlyCollection<IDeviceIdentificationItem> currentPhysicalDeviceIdentifications);

        /// <summary>
        /// Saves the DTM's data.
        /// </summary>
        void SaveDtm();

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

        /// <summary>
        /// Downloads the parameters to the device.
        /// </summary>
        bool Download();
    }
}
