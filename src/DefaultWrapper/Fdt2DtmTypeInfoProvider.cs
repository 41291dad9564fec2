using System;
using System.Collections.ObjectModel;
using Fdt;
using Fdt.Deployment;
using Fdt.Dtm;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// See base class interface.
    /// </summary>
    [CLSCompliant(false)]
    public class Fdt2DtmTypeInfoProvider : DtmTypeInfoProvider, IFdt2DtmTypeInfoProvider
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="Fdt2DtmTypeInfoProvider"/> class.
        /// </summary>
        /// <param name="host">The root object of the domain model.</param>
        /// <param name="runtimeFrameTypeInfoProvider">The RuntimeFrame instance contained by this instance.</param>
        public Fdt2DtmTypeInfoProvider(IFdtContainerHost host, OEMFDTContainer.Runtime.TypeInfoProvider runtimeFrameTypeInfoProvider) :
            base(host, runtimeFrameTypeInfoProvider) { }

        #region Implementation of IFdt2DtmTypeInfoProvider

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string DtmInitData
        {
            get { return RuntimeFrameFdt2TypeInfoProvider.DtmInitData; }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public DynamicClassReference DtmRef
        {
            get { return RuntimeFrameFdt2TypeInfoProvider.DtmRef; }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string DtmRootPath
        {
            get { return RuntimeFrameFdt2TypeInfoProvider.DtmRootPath; }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public ReadOnlyCollection<DtmUiManifest> DtmUIManifests
        {
            // The runtime collection is returned directly, so a null from the runtime reaches the
            // caller unchanged, unlike the empty-list fallbacks in the base class.
            get { return RuntimeFrameFdt2TypeInfoProvider.DtmUiManifests; }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public TypeInfo Fdt2TypeInfo
        {
            get { return RuntimeFrameFdt2TypeInfoProvider.Fdt2TypeInfo; }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public OEMFDTContainer.Runtime.Fdt2TypeInfoProvider RuntimeFrameFdt2TypeInfoProvider
        {
            // The cast yields null when the runtime provider is not the FDT2 kind, so each member
            // of this class then throws a NullReferenceException.
            get { return RuntimeFrameTypeInfoProvider as OEMFDTContainer.Runtime.Fdt2TypeInfoProvider; }
        }

        #endregion
    }
}
