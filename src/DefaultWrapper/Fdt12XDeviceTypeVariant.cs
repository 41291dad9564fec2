using System;
using LANLAVAN.BRAMENO.Exception;
using Fdt;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// See base class interface.
    /// </summary>
    [CLSCompliant(false)]
    public class Fdt12XDeviceTypeVariant : IFdt12XDeviceTypeVariant
    {
        /// <summary>
        /// Contains the root object of the FDT Domain Model.
        /// </summary>
        private readonly IFdtContainerHost host;

        /// <summary>
        /// Contains the RuntimeFrame instance.
        /// </summary>
        private readonly OEMFDTContainer.Runtime.Fdt12XDeviceTypeVariant runtimeFrameTypeInfoProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="Fdt12XDeviceTypeVariant"/> class.
        /// </summary>
        /// <param name="host">The root-object of the FDT Domain Model.</param>
        /// <param name="runtimeFrameTypeInfoProvider">The RuntimeFrame instance contained by the new instance.</param>
        public Fdt12XDeviceTypeVariant(IFdtContainerHost host, OEMFDTContainer.Runtime.Fdt12XDeviceTypeVariant runtimeFrameTypeInfoProvider)
        {
            // The host is kept because the domain model is reached through it; the variant itself
            // holds no other state.
            this.host = host;
            this.runtimeFrameTypeInfoProvider = runtimeFrameTypeInfoProvider;
        }

        #region Implementation of IFdt12XDeviceTypeVariant

        /// <summary>
        /// See base class interface.
        /// </summary>
        public IFdtContainerHost Host
        {
            get
            {
                return host;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string OrderCode
        {
            get
            {
                // Every value is read through to the runtime variant with no caching, so changes
                // at runtime show up on the next read.
                return runtimeFrameTypeInfoProvider.OrderCode;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public OEMFDTContainer.Runtime.Fdt12XDeviceTypeVariant RuntimeFrameFdt12XDeviceTypeVariant
        {
            get
            {
                return runtimeFrameTypeInfoProvider;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string Variant
        {
            get
            {
                return runtimeFrameTypeInfoProvider.Variant;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string VariantInfo
        {
            get
            {
                return runtimeFrameTypeInfoProvider.VariantInfo;
            }
        }
        #endregion
    }
}
