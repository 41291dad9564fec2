// Stand-in for the FDT container runtime's open project (OEMFDTContainer.Runtime.IFrameProject).
namespace OEMFDTContainer.Runtime
{
    using System.Globalization;

    /// <summary>The FDT container runtime's open project.</summary>
    public interface IFrameProject
    {
        /// <summary>Gets the name.</summary>
        string ProjectName { get; }

        /// <summary>Gets the id.</summary>
        string ProjectID { get; }

        /// <summary>Gets the access mode.</summary>
        DataAccessModeEnum DataAccessMode { get; }

        /// <summary>Gets the events.</summary>
        FrameProjectEvents Events { get; }

        /// <summary>Gets the topology.</summary>
        ITopology Topology { get; }

        /// <summary>Gets the user.</summary>
        UserInformation UserInfo { get; }

        /// <summary>Gets the DTMs of the project.</summary>
        IDTMList DTMs { get; }

        /// <summary>Changes the culture of the project's DTMs.</summary>
        /// <param name="culture">The culture.</param>
        void ChangeCulture(CultureInfo culture);

        /// <summary>Asks the runtime to release the project.</summary>
        /// <param name="force">True to release it even if a DTM refuses.</param>
        void DisposeRequest(bool force);

        /// <summary>Saves the project.</summary>
        /// <param name="saveDtms">True to save the DTMs' data sets too.</param>
        void SaveProject(bool saveDtms);
    }
}
