// Stand-in for the FDT container runtime's icon of a catalog entry (OEMFDTContainer.Runtime.Callbacks.DTMCatalogIcon).
namespace OEMFDTContainer.Runtime.Callbacks
{
    using System;
    using System.Drawing;

    /// <summary>The icon of a DTM type info.</summary>
    public class DTMCatalogIcon
    {
        /// <summary>Initializes a new instance.</summary>
        public DTMCatalogIcon(Guid typeInfoId, string id, Icon icon)
        {
            this.TypeInfoId = typeInfoId;
            this.Id = id;
            this.Icon = icon;
        }

        /// <summary>Gets the type info id.</summary>
        public Guid TypeInfoId { get; private set; }

        /// <summary>Gets the icon id.</summary>
        public string Id { get; private set; }

        /// <summary>Gets the icon.</summary>
        public Icon Icon { get; private set; }
    }
}
