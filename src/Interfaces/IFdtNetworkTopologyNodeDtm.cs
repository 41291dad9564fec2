using System;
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
    }
}
