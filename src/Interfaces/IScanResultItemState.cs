using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// How a found device compares with the project, with the actions offered.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanResultItemState : IDisposable
    {
        /// <summary>
        /// Gets the text that says how the device compares with the project.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets or sets the action chosen.
        /// </summary>
        IScanResultItemAction SelectedAction { get; set; }
    }
}
