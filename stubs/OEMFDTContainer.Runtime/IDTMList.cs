// Stand-in for the FDT container runtime's list of the DTMs of a project (OEMFDTContainer.Runtime.IDTMList).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's list of the DTMs of a project.</summary>
    public interface IDTMList
    {
        /// <summary>Gets a DTM by id.</summary>
        /// <param name="dtmId">The DTM id.</param>
        /// <returns>The DTM, or null.</returns>
        IDTMListItem this[string dtmId] { get; }

        /// <summary>Adds a DTM of a device type.</summary>
        /// <param name="typeInfoProvider">The device type.</param>
        /// <returns>The DTM.</returns>
        IDTMListItem AddDtm(TypeInfoProvider typeInfoProvider);

        /// <summary>Imports a DTM.</summary>
        /// <param name="dtmNode">The exported DTM.</param>
        /// <returns>The DTM.</returns>
        IDTMListItem ImportDTM(global::Fdt.Frame.ImportExport.DtmNode dtmNode);

        /// <summary>Exports a DTM.</summary>
        /// <param name="dtmId">The DTM id.</param>
        /// <returns>The exported DTM.</returns>
        global::Fdt.Frame.ImportExport.DtmNode ExportDTM(string dtmId);

        /// <summary>Removes a DTM.</summary>
        /// <param name="dtmId">The DTM id.</param>
        /// <param name="forced">True to remove it even if it refuses.</param>
        void RemoveDTM(string dtmId, bool forced);
    }
}
