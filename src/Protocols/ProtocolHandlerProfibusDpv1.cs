using System;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    ///  Handler for the PROFIBUS DPv1 protocol.
    /// </summary>
    [CLSCompliant(false)]
    public class ProtocolHandlerProfibusDpv1 : ProtocolHandlerProfibus
    {
        #region Overrides of ProtocolHandlerBase
        /// <summary>
        ///  Gets the protocol identifier.
        /// </summary>
        public override string ProtocolId
        {
            // The registry files this handler under the upper-cased form of this ID, so it must
            // differ from the DPv0 ID after upper-casing or one will replace the other.
            get { return ProtocolIdDefinitions.ProfibusDpv1; }
        }
        #endregion
    }
}
