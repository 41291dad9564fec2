using System;
using LANLAVAN.BRAMENO.Exception;
using Fdt;
using Fdt.Dtm;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// See base class interface.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmSupportedDataSetFormat : IDtmSupportedDataSetFormat
    {
        /// <summary>
        /// The DtmCatalog this instance is part of.
        /// </summary>
        private readonly IDtmCatalog dtmCatalog;

        /// <summary>
        /// Factory for instances of this class.
        /// </summary>
        private readonly IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;

        /// <summary>
        /// Cache for DeviceTypeSupportingFormat on first use only.
        /// </summary>
        private IDtmDeviceTypeInfo deviceTypeSupportingFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmSupportedDataSetFormat"/> class.
        /// </summary>
        /// <param name="dtmCatalog">The <see cref="DtmCatalog"/> this instance is part of.</param>
        /// <param name="wrapperFactory">The factory used to create instances of this class.</param>
        /// <param name="runtimeFrameSupportedDataSetFormatEntry">The underlying RuntimeFrame instance.</param>
        public DtmSupportedDataSetFormat(IDtmCatalog dtmCatalog, IFdtContainerWrapperFactoryDtmCatalog wrapperFactory, OEMFDTContainer.Runtime.DTMCatalogData.SupportedDataSetFormatEntry runtimeFrameSupportedDataSetFormatEntry)
        {
            // The catalog is kept so FdtContainer can be resolved through it later; a null catalog
            // only fails once FdtContainer is read.
            this.dtmCatalog = dtmCatalog;
            this.wrapperFactory = wrapperFactory;
            // The entry is stored as given and never copied, so later reads see whatever the
            // runtime entry holds at that time.
            this.RuntimeFrameSupportedDataSetFormatEntry = runtimeFrameSupportedDataSetFormatEntry;
        }

        #region Implementation of IDtmSupportedDataSetFormat

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string Description
        {
            get
            {
                try
                {
                    // Description is the only member here that guards against a runtime entry that
                    // does not implement it.
                    return RuntimeFrameSupportedDataSetFormatEntry.Description;
                }
                catch (NotImplementedException)
                {
                    // A runtime that lacks a description yields an empty string rather than an
                    // exception, so callers never need to catch here.
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public IDtmDeviceTypeInfo DeviceTypeSupportingFormat
        {
            get
            {
                // The wrapper is built on first read and reused after that. A null result from the
                // factory is not cached, so the factory is asked again on the next read.
                return deviceTypeSupportingFormat ??
                       (deviceTypeSupportingFormat =
                        wrapperFactory.CreateDtmDeviceType(DtmCatalog, RuntimeFrameSupportedDataSetFormatEntry.DeviceTypeSupportingFormat));
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public IDtmCatalog DtmCatalog
        {
            get
            {
                return dtmCatalog;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public IFdtContainer FdtContainer
        {
            get
            {
                return DtmCatalog.FdtContainer;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public Guid Id
        {
            get
            {
                return RuntimeFrameSupportedDataSetFormatEntry.ID;
            }
        }

        /// <summary>
        /// Gets the RuntimeFrame instance.
        /// </summary>
        /// <value>The RuntimeFrame instance.</value>
        public OEMFDTContainer.Runtime.DTMCatalogData.SupportedDataSetFormatEntry RuntimeFrameSupportedDataSetFormatEntry { get; private set; }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string SupportLevel
        {
            get
            {
                return RuntimeFrameSupportedDataSetFormatEntry.SupportLevel;
            }
        }

        #endregion
    }
}
