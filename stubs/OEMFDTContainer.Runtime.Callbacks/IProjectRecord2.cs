// Stand-in for the FDT container runtime's project record callback (OEMFDTContainer.Runtime.Callbacks.IProjectRecord2).
namespace OEMFDTContainer.Runtime.Callbacks
{
    using System;

    /// <summary>The stored data of one project.</summary>
    public interface IProjectRecord2 : IDBRecord2, IDisposable
    {
        /// <summary>Gets the DTM table.</summary>
        IDTMTable2 DTMTable { get; }

        /// <summary>Gets the root path of bulk data.</summary>
        string BulkDataRootPath { get; }

        /// <summary>Gets the project id.</summary>
        string ProjectID { get; }

        /// <summary>Gets the project name.</summary>
        string ProjectName { get; }

        /// <summary>Gets the topology table.</summary>
        ITopologyTable2 TopologyTable { get; }

        /// <summary>Loads the custom attributes.</summary>
        string LoadCustomAttributes();

        /// <summary>Loads the engineering data.</summary>
        byte[] LoadEngineeringData();

        /// <summary>Saves the custom attributes.</summary>
        void SaveCustomAttributes(string xmlCustomAttributes);

        /// <summary>Saves the engineering data.</summary>
        void SaveEngineeringData(byte[] projectData);
    }
}
