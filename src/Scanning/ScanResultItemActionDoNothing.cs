using LANLAVAN.BRAMENO.Fdt.Interfaces;
using LANLAVAN.BRAMENO.Fdt.Properties;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// Nothing happens in the FDT -Container
    /// This is CLS compliant 
    /// </summary>
    [System.CLSCompliant(false)]
    public class ScanResultItemActionDoNothing : ScanResultItemAction
    {
        /// <summary>
        /// Creates a new instance of class ScanResultItemActionDoNothing
        /// </summary>
        /// <param name="host">The host where the scan result item is registered</param>
        /// <param name="scanResultItem">The registered scan result item</param>
        public ScanResultItemActionDoNothing(IFdtContainerHost host, IScanResultItem scanResultItem)
            : base(host, scanResultItem)
        {
        }

        /// <summary>
        /// Get the text which represents this action
        /// </summary>
        public override string Text
        {
            // PerformAction has no body, so choosing this action leaves the project and the device
            // unchanged. This text is its only visible effect.
            get
            {
                return Resources.ScanResultItemActionDoNothingText;
            }
        }

        /// <summary>
        /// Perform the action
        /// </summary>
        public override void PerformAction()
        {
        }
    }
}
