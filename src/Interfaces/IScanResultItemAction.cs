using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// An action offered for a found device.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanResultItemAction : IDisposable
    {
        /// <summary>
        /// Gets the text of the action.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Carries out the action.
        /// </summary>
        void PerformAction();
    }
}
