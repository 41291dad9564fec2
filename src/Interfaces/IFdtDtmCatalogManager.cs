namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// Keeps the DTM catalog and its icons.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtDtmCatalogManager
    {
        /// <summary>
        /// Removes all stored icons.
        /// </summary>
        void ClearAllIcons();

        /// <summary>
        /// Loads the stored catalog.
        /// </summary>
        /// <returns>The catalog.</returns>
        string LoadDtmCatalogData();

        /// <summary>
        /// Loads the stored icons.
        /// </summary>
        /// <returns>The icons.</returns>
        ReadOnlyCollection<DTMCatalogIcon> LoadIcons();

        /// <summary>
        /// Stores the catalog.
        /// </summary>
        /// <param name="dtmCatalogData">The catalog.</param>
        void SaveDtmCatalogData(string dtmCatalogData);

        /// <summary>
        /// Stores icons.
        /// </summary>
        /// <param name="icons">The icons.</param>
        void SaveIcons(ReadOnlyCollection<DTMCatalogIcon> icons);

        /// <summary>
        /// Gets or sets the time in milliseconds the catalog update may take to load one DTM.
        /// </summary>
        int DtmDeviceTypeTimeout { get; set; }

        /// <summary>
        /// Gets a copy of the installed DTMs with their registration dates.
        /// </summary>
        FdtDtm12XRegistrationInformation FdtDtm12XRegistrationInformation { get; }

        /// <summary>
        /// Gets the time the stored catalog was last written.
        /// </summary>
        DateTime LastWriteTime { get; }

        /// <summary>
        /// Gets or sets a value indicating whether a new catalog reads the stored update time span table.
        /// </summary>
        bool ReloadUpdateTimeSpanTable { get; set; }

        /// <summary>
        /// Checks that the stored catalog file can be opened as asked; throws when it cannot.
        /// </summary>
        /// <param name="fileMode">The mode.</param>
        /// <param name="fileAccess">The access.</param>
        void OpenFileCheck(FileMode fileMode, FileAccess fileAccess);

        /// <summary>
        /// Fills a list with the stored update time span table.
        /// </summary>
        /// <param name="updateTimeSpanTable">The list.</param>
        void ReadUpdateTimeSpanTable(List<UpdateTimeSpanTableItem> updateTimeSpanTable);

        /// <summary>
        /// Reads the installed DTMs with their registration dates again and stores them.
        /// </summary>
        void RefreshFdt12XRegistrationInformation();

        /// <summary>
        /// Stores the update time span table.
        /// </summary>
        /// <param name="updateTimeSpanTable">The table.</param>
        void WriteUpdateTimeSpanTable(List<UpdateTimeSpanTableItem> updateTimeSpanTable);
    }
}
