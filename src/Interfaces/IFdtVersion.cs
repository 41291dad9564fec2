namespace LANLAVAN.BRAMENO.Fdt
{
    using System;

    /// <summary>
    /// An FDT version.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtVersion
    {
        /// <summary>
        /// Gets the build.
        /// </summary>
        int Build { get; }

        /// <summary>
        /// Gets the major.
        /// </summary>
        int Major { get; }

        /// <summary>
        /// Gets the minor.
        /// </summary>
        int Minor { get; }

        /// <summary>
        /// Gets the release.
        /// </summary>
        int Release { get; }

        /// <summary>
        /// Gets the runtime frame version.
        /// </summary>
        OEMFDTContainer.Runtime.FDTVersion RuntimeFrameVersion { get; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        Version Version { get; set; }
    }
}
