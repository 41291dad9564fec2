// Stand-in for the base part of the FDT container runtime's DTM proxy (OEMFDTContainer.Runtime.IDTMProxyBase).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The base part of the FDT container runtime's DTM proxy.</summary>
    public interface IDTMProxyBase
    {
        /// <summary>Gets the DTM id.</summary>
        string DTMID { get; }

        /// <summary>Gets the id of the process the DTM runs in.</summary>
        int DTMProcessID { get; }

        /// <summary>Gets a value indicating whether the DTM is busy.</summary>
        bool IsBusy { get; }

        /// <summary>Gets a value indicating whether a user interface of the DTM is open.</summary>
        bool IsGUIOpened { get; }

        /// <summary>Gets or sets the tag.</summary>
        string TAG { get; set; }

        /// <summary>Saves the DTM's data set.</summary>
        void Save();
    }
}
