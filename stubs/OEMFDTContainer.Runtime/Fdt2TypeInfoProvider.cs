// Stand-in for the FDT container runtime's type information of an FDT 2 device type (OEMFDTContainer.Runtime.Fdt2TypeInfoProvider).
namespace OEMFDTContainer.Runtime
{
    using System.Collections.ObjectModel;
    using global::Fdt.Deployment;
    using global::Fdt.Dtm;

    /// <summary>The FDT container runtime's type information of an FDT 2 device type.</summary>
    public class Fdt2TypeInfoProvider : TypeInfoProvider
    {
        /// <summary>Gets or sets the DTM init data.</summary>
        public string DtmInitData { get; set; }

        /// <summary>Gets or sets the DTM class.</summary>
        public DynamicClassReference DtmRef { get; set; }

        /// <summary>Gets or sets the DTM root path.</summary>
        public string DtmRootPath { get; set; }

        /// <summary>Gets or sets the UI manifests.</summary>
        public ReadOnlyCollection<DtmUiManifest> DtmUiManifests { get; set; }

        /// <summary>Gets or sets the FDT 2 type information.</summary>
        public TypeInfo Fdt2TypeInfo { get; set; }
    }
}
