/*
 * Adapts a runtime vendor catalog entry to the IDtmDeviceVendor interface. Name is read directly
 * from the entry, and device type wrappers are built on demand. The catalog and wrapper factory
 * given at construction are handed to every wrapper it creates. FdtContainer is taken from that
 * catalog rather than stored here.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using Interfaces;
    using global::Fdt.Interfaces;
    using System;
    using System.Collections.ObjectModel;
    using OEMFDTContainer.Runtime.DTMCatalogData;
    
    /// <summary>
    /// Encapsulates Fdt.Interfaces.IDtmDeviceVendor.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmDeviceVendor : IDtmDeviceVendor
    {      
        private readonly IDtmCatalog dtmCatalog;
      
#pragma warning disable SA1306
        private readonly IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;
        
        /// <summary>
        /// Stays null until DeviceTypes is first read. After that it holds the wrappers built from
        /// the entry at that moment and is never rebuilt.
        /// </summary>
        private Collection<IDtmDeviceTypeInfo> deviceTypes;

        /// <summary>
        /// RuntimeFrame object passthrough.
        /// </summary>
        private DeviceVendorEntry deviceVendorEntry;

        #region Constructors (1) 

        /// <summary>
        /// RuntimeFrame object passthrough.
        /// </summary>
        public DtmDeviceVendor(
            IDtmCatalog dtmCatalog,
            IFdtContainerWrapperFactoryDtmCatalog wrapperFactory,
            DeviceVendorEntry runtimeFrameDeviceVendorEntry)
        {            
            this.dtmCatalog = dtmCatalog;
            this.wrapperFactory = wrapperFactory;
           
            // Assigned through the private setter, so the entry cannot be replaced after
            // construction.
            this.RuntimeFrameDeviceVendorEntry = runtimeFrameDeviceVendorEntry;
        }

        #endregion Constructors 

        #region IDtmDeviceVendor Members 

        /// <summary>
        /// Gets DeviceTypes.
        /// </summary>
        public ReadOnlyCollection<IDtmDeviceTypeInfo> DeviceTypes
        {
            get
            {
                if (this.deviceTypes == null)
                {
                    this.deviceTypes = new Collection<IDtmDeviceTypeInfo>();

                    // Builds one wrapper per device type entry, in the entry's order, each sharing
                    // this object's catalog.
                    foreach (DeviceTypeInfoEntry d in this.RuntimeFrameDeviceVendorEntry.DeviceTypes)
                    {
                        this.deviceTypes.Add(
                            this.wrapperFactory.CreateDtmDeviceType(
                                this.DtmCatalog, d));
                    }
                }

                // Each call returns a new read-only view over the same cached list. Callers cannot
                // add or remove items, and repeated reads see the same wrapper instances.
                return new ReadOnlyCollection<IDtmDeviceTypeInfo>(this.deviceTypes);
            }
        }

        /// <summary>
        /// Gets DtmCatalog.
        /// </summary>
        public IDtmCatalog DtmCatalog
        {
            get { return this.dtmCatalog; }
        }

        /// <summary>
        /// Gets FdtContainer.
        /// </summary>
        public IFdtContainer FdtContainer
        {
            // Reads through DtmCatalog on every call, so a null catalog shows up here as a
            // NullReferenceException.
            get { return this.DtmCatalog.FdtContainer; }
        }

        /// <summary>
        /// Gets Name.
        /// </summary>
        public string Name
        {
            // Unlike DtmInfo.Name this has no guard, so a missing entry throws instead of yielding
            // an empty string.
            get { return this.RuntimeFrameDeviceVendorEntry.Name; }
        }

        #endregion IDtmDeviceVendor Members 

        #region RuntimeFrame properties (1) 

        /// <summary>
        /// Gets or sets RuntimeFrameDeviceVendorEntry.
        /// </summary>
        public DeviceVendorEntry RuntimeFrameDeviceVendorEntry
        {
            get { return this.deviceVendorEntry; }
            private set { this.deviceVendorEntry = value; }
        }

        #endregion RuntimeFrame properties 
    }
}
