// Stand-in for the events of the FDT container runtime's DTM catalog (OEMFDTContainer.Runtime.DTMCatalogEvents).
namespace OEMFDTContainer.Runtime
{
    using System;

    /// <summary>The events of the FDT container runtime's DTM catalog.</summary>
    public class DTMCatalogEvents
    {
        /// <summary>Raised when a DTM reports an error: sender, DTM id, message.</summary>
        public event Action<object, string, string> DtmError;

        /// <summary>Raised when the update finds a DTM.</summary>
        public event Action<object, FoundDtmEventArgs> FoundDtm;

        /// <summary>Raised when the update has loaded a found DTM.</summary>
        public event Action<object, FoundDtmLoadedEventArgs> FoundDtmLoaded;

        /// <summary>Raised when the update has finished: sender, result text.</summary>
        public event Action<object, string> Updated;

        /// <summary>Raised on progress of the update.</summary>
        public event Action<object, ProgressEventArgs> Progress;

        internal void OnDtmError(object sender, string dtmId, string message)
        {
            this.DtmError?.Invoke(sender, dtmId, message);
        }

        internal void OnFoundDtm(object sender, FoundDtmEventArgs args)
        {
            this.FoundDtm?.Invoke(sender, args);
        }

        internal void OnFoundDtmLoaded(object sender, FoundDtmLoadedEventArgs args)
        {
            this.FoundDtmLoaded?.Invoke(sender, args);
        }

        internal void OnUpdated(object sender, string resultMessage)
        {
            this.Updated?.Invoke(sender, resultMessage);
        }

        internal void OnProgress(object sender, ProgressEventArgs args)
        {
            this.Progress?.Invoke(sender, args);
        }
    }
}
