// Stand-in for the FDT container runtime's DTM catalog record callback (OEMFDTContainer.Runtime.Callbacks.IDTMCatalogRecord2).
namespace OEMFDTContainer.Runtime.Callbacks
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>The stored DTM catalog and its icons.</summary>
    public interface IDTMCatalogRecord2 : IDBRecord2, IDisposable
    {
        /// <summary>Removes all icons.</summary>
        void ClearAllIcons();

        /// <summary>Loads the catalog.</summary>
        string Load();

        /// <summary>Loads the icons.</summary>
        ReadOnlyCollection<DTMCatalogIcon> LoadIcons();

        /// <summary>Saves the catalog.</summary>
        void Save(string content);

        /// <summary>Saves icons.</summary>
        void SaveIcons(ReadOnlyCollection<DTMCatalogIcon> icons);
    }
}
