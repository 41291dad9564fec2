/*
 * Presents one language entry from the runtime DTM catalog as an IDtmLanguage. The LCID string
 * comes straight from that entry. The language code and display name are worked out again on each
 * read by parsing the LCID into a CultureInfo. The device type is built once through the wrapper
 * factory from the entry's DeviceTypes and then cached. The owning catalog and its container come
 * from the catalog given to the constructor.
 */
using System;
using Runtimeframe = OEMFDTContainer.Runtime.DTMCatalogData;
using OEMFDTContainer.Runtime.DTMCatalogData;
using System.Globalization;
using LANLAVAN.BRAMENO.Information;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using Interfaces = LANLAVAN.BRAMENO.Fdt;

    [CLSCompliant(false)]
    public class DtmLanguage : Interfaces.IDtmLanguage
    {
        #region Fields (4) 

        private readonly Interfaces.IDtmCatalog dtmCatalog;

        private readonly Interfaces.IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;

        private Interfaces.IDtmDeviceTypeInfo deviceType;
        private LanguageEntry runtimeFrameLanguageEntry;

        #endregion Fields 

        #region Constructors (1) 

        public DtmLanguage(Interfaces.IDtmCatalog dtmCatalog, Interfaces.IFdtContainerWrapperFactoryDtmCatalog wrapperFactory, LanguageEntry runtimeFrameLanguageEntry)
        {
            this.dtmCatalog = dtmCatalog;
            this.wrapperFactory = wrapperFactory;
            this.RuntimeFrameLanguageEntry = runtimeFrameLanguageEntry;
        }

        #endregion Constructors 

        #region Properties (6) 

        public Interfaces.IDtmDeviceTypeInfo DeviceType
        {
            get
            {
                // The device type is built on first read and reused after that. If the factory
                // returns null, the field stays null and the factory is called again on the next
                // read.
                return this.deviceType ?? (this.deviceType = this.wrapperFactory.CreateDtmDeviceType(this.DtmCatalog, RuntimeFrameLanguageEntry.DeviceTypes));
            }
        }

        public Interfaces.IDtmCatalog DtmCatalog
        {
            get { return this.dtmCatalog; }
        }

        public Interfaces.IFdtContainer FdtContainer
        {
            // Each read goes through the catalog to its container, so nothing is cached here.
            get { return this.DtmCatalog.FdtContainer; }
        }

        public string LanguageCode
        {
            get {
                // The two-letter ISO code of the language the Lcid names, e.g. "de" for 1031.
                int l = Int32.Parse( Lcid, CultureInfo.InvariantCulture );
                return new CultureInfo( l ).TwoLetterISOLanguageName;
            }
        }

        public string Lcid
        {
            get { return RuntimeFrameLanguageEntry.LCID; }
        }

        public string Name
        {
            get {
                // Int32.Parse throws if the LCID is missing or not a decimal integer. new
                // CultureInfo throws CultureNotFoundException for an unknown id. Neither is
                // caught, and the parse is repeated on every read.
                int l = Int32.Parse( Lcid, CultureInfo.InvariantCulture );
                CultureInfo lang = new CultureInfo( l );
                return LanguageTranslation.GetLanguageDisplayName( lang );
            }
        }

        /// <summary>
        /// The entry is assigned only in the constructor and is never checked for null. Every
        /// property except DtmCatalog and FdtContainer reads from it.
        /// </summary>
        public LanguageEntry RuntimeFrameLanguageEntry 
        { get => runtimeFrameLanguageEntry; private set => runtimeFrameLanguageEntry = value; }

        #endregion Properties 
    }
}
