namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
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
    }
}
