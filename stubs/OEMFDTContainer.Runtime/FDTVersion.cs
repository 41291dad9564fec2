// Stand-in for the FDT container runtime's FDT version (OEMFDTContainer.Runtime.FDTVersion).
namespace OEMFDTContainer.Runtime
{
    using System;

    /// <summary>The FDT container runtime's FDT version.</summary>
    public class FDTVersion
    {
        /// <summary>Initializes a new instance.</summary>
        /// <param name="version">The version.</param>
        public FDTVersion(Version version)
        {
            this.Major = version.Major;
            this.Minor = version.Minor;
            this.Build = Math.Max(0, version.Build);
            this.Release = Math.Max(0, version.Revision);
        }

        /// <summary>Gets the FDT 2.0 version.</summary>
        public static FDTVersion FdtVersion2
        {
            get { return new FDTVersion(new Version(2, 0)); }
        }

        /// <summary>Gets the major part.</summary>
        public int Major { get; private set; }

        /// <summary>Gets the minor part.</summary>
        public int Minor { get; private set; }

        /// <summary>Gets the build part.</summary>
        public int Build { get; private set; }

        /// <summary>Gets the release part.</summary>
        public int Release { get; private set; }

        /// <summary>Compares two versions.</summary>
        /// <param name="left">The first version.</param>
        /// <param name="right">The second version.</param>
        /// <returns>True when the first is not lower.</returns>
        public static bool operator >=(FDTVersion left, FDTVersion right)
        {
            return ToVersion(left) >= ToVersion(right);
        }

        /// <summary>Compares two versions.</summary>
        /// <param name="left">The first version.</param>
        /// <param name="right">The second version.</param>
        /// <returns>True when the first is not higher.</returns>
        public static bool operator <=(FDTVersion left, FDTVersion right)
        {
            return ToVersion(left) <= ToVersion(right);
        }

        private static Version ToVersion(FDTVersion version)
        {
            return new Version(version.Major, version.Minor, version.Build, version.Release);
        }
    }
}
