namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.IO;
    using LANLAVAN.BRAMENO.UI;

    /// <summary>
    /// The answer to a file dialog.
    /// </summary>
    [CLSCompliant(false)]
    public class FileDialogResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileDialogResult"/> class.
        /// </summary>
        /// <param name="resultMessage">The button the user chose.</param>
        /// <param name="fileInfo">The chosen file, or <c>null</c>.</param>
        public FileDialogResult(ResultMessage resultMessage, FileInfo fileInfo)
        {
            this.ResultMessage = resultMessage;
            this.FileInfo = fileInfo;
        }

        /// <summary>
        /// Gets the button the user chose.
        /// </summary>
        public ResultMessage ResultMessage { get; private set; }

        /// <summary>
        /// Gets the chosen file, or <c>null</c>.
        /// </summary>
        public FileInfo FileInfo { get; private set; }
    }
}
