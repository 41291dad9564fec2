/*
 * Adapts a runtime FDT version object to the IFdtVersion interface. Every numeric property reads
 * straight through to the wrapped object, and Version converts between it and System.Version in
 * both directions.
 */
using System;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    [CLSCompliant(false)]
    public class FdtVersion : IFdtVersion
    {
        private OEMFDTContainer.Runtime.FDTVersion runtimeFrameFdtVersion;

        public FdtVersion(OEMFDTContainer.Runtime.FDTVersion runtimeFrameFdtVersion)
        {
            this.runtimeFrameFdtVersion = runtimeFrameFdtVersion;
        }

        public int Build
        {
            get { return runtimeFrameFdtVersion.Build; }
        }

        public int Major
        {
            get { return runtimeFrameFdtVersion.Major; }
        }

        public int Minor
        {
            get { return runtimeFrameFdtVersion.Minor; }
        }

        public int Release
        {
            get { return runtimeFrameFdtVersion.Release; }
        }

        public OEMFDTContainer.Runtime.FDTVersion RuntimeFrameVersion
        {
            get { return runtimeFrameFdtVersion; }
        }

        public Version Version
        {
            get
            {
                // Builds a fresh System.Version on each read, with Release in the revision slot;
                // for example Major 1, Minor 2, Build 3, Release 4 gives 1.2.3.4. System.Version
                // throws if any part is negative.
                var result = new Version(runtimeFrameFdtVersion.Major, runtimeFrameFdtVersion.Minor,
                                               runtimeFrameFdtVersion.Build, runtimeFrameFdtVersion.Release);
                return result;
            }
            set
            {
                // Swaps in a new runtime object rather than changing the old one, so
                // RuntimeFrameVersion returns a different instance after a set.
                runtimeFrameFdtVersion = new OEMFDTContainer.Runtime.FDTVersion(value);
            }
        }
    }
}
