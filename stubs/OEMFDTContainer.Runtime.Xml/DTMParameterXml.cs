// Stand-in for the FDT container runtime's FDT 1.2 DTM parameters (OEMFDTContainer.Runtime.Xml.DTMParameterXml).
namespace OEMFDTContainer.Runtime.Xml
{
    /// <summary>The FDT container runtime's FDT 1.2 DTM parameters.</summary>
    public class DTMParameterXml
    {
        /// <summary>Initializes a new instance.</summary>
        /// <param name="fdtXml">The parameters as FDT XML.</param>
        public DTMParameterXml(string fdtXml)
        {
            this.FdtXml = fdtXml;
        }

        /// <summary>Gets the parameters as FDT XML.</summary>
        public string FdtXml { get; private set; }
    }
}
