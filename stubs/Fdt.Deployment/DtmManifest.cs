// Stand-in for the FDT 2 manifest of a DTM (Fdt.Deployment.DtmManifest).
namespace Fdt.Deployment
{
    using System.Runtime.Serialization;

    /// <summary>The FDT 2 manifest of a DTM.</summary>
    [DataContract]
    public class DtmManifest
    {
        /// <summary>Gets or sets the root path of the DTM.</summary>
        [DataMember]
        public string DtmRootPath { get; set; }
    }
}
