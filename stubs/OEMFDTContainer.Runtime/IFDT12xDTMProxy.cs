// Stand-in for the FDT 1.2 part of the FDT container runtime's DTM proxy (OEMFDTContainer.Runtime.IFDT12xDTMProxy).
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using OEMFDTContainer.Runtime.Xml;

    /// <summary>The FDT 1.2 part of the FDT container runtime's DTM proxy.</summary>
    public interface IFDT12xDTMProxy
    {
        /// <summary>Gets the bus addresses.</summary>
        BusAddress[] BusAddress { get; }

        /// <summary>Gets or sets the parameters.</summary>
        DTMParameterXml DTMParameters { get; set; }

        /// <summary>Gets a value indicating whether the DTM has process channels.</summary>
        bool HasProcessChannels { get; }

        /// <summary>Gets the process channels.</summary>
        IList<IProcessChannelProxy> ProcessChannels { get; }

        /// <summary>Sets the bus address.</summary>
        /// <param name="validate">True to have it checked.</param>
        /// <param name="busAddress">The address.</param>
        void SetBusAddress(bool validate, BusAddress busAddress);

        /// <summary>Gets a report with a style sheet.</summary>
        /// <param name="reportId">The report.</param>
        /// <param name="directoryPath">The folder.</param>
        /// <param name="styleSheet">The style sheet.</param>
        /// <returns>The report.</returns>
        string GetReport(int reportId, Uri directoryPath, string styleSheet);
    }
}
