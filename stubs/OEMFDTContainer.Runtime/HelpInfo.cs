// Stand-in for the FDT container runtime's help entry of a device type (OEMFDTContainer.Runtime.HelpInfo).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's help entry of a device type.</summary>
    public class HelpInfo
    {
        /// <summary>Gets or sets the file URL.</summary>
        public string FileUrl { get; set; }

        /// <summary>Gets or sets the help text.</summary>
        public string Help { get; set; }

        /// <summary>Gets or sets the label.</summary>
        public string Label { get; set; }

        /// <summary>Gets or sets the LCID.</summary>
        public string LCID { get; set; }

        /// <summary>Gets or sets the parameters.</summary>
        public string Parameters { get; set; }

        /// <summary>Shows the help.</summary>
        public void Run()
        {
        }
    }
}
