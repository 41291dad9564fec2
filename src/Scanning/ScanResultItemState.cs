using System;
using System.Collections.ObjectModel;
using LANLAVAN.BRAMENO.Fdt.Interfaces;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// Base class for state of an item of the list of scan results
    /// This is CLS compliant 
    /// </summary>
    [System.CLSCompliant(false)]
    public abstract class ScanResultItemState : IScanResultItemState, IDisposable
    {
        /// <summary>
        /// This state owns these actions and disposes them in Dispose. An action must not also be
        /// used by a state that outlives this one.
        /// </summary>
        private readonly Collection<IScanResultItemAction> availableActions = new Collection<IScanResultItemAction>();

        private bool disposed;

        private IFdtContainerHost host;

        private IScanResultItem scanResultItem;

        /// <summary>
        /// Creates a new instance of class ScanResultItemState
        /// </summary>
        /// <param name="host">The host where the scan result item is registered</param>
        /// <param name="scanResultItem">The registered scan result item</param>
        protected ScanResultItemState(IFdtContainerHost host, IScanResultItem scanResultItem)
        {
            this.host = host;
            this.scanResultItem = scanResultItem;
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~ScanResultItemState()
        {
            // The finalizer passes false, so the actions and references are left alone on this
            // path.
            this.Dispose(false);
        }

        /// <summary>
        /// Get the text which represents this state
        /// </summary>
        public abstract string Text { get; }

        /// <summary>
        /// Get the current available actions
        /// </summary>
        public ReadOnlyCollection<IScanResultItemAction> AvailableActions
        {
            get
            {
                // Each call returns a new read-only wrapper. It reflects later AddAction and
                // RemoveAction calls but cannot change the list.
                return new ReadOnlyCollection<IScanResultItemAction>(this.availableActions);
            }
        }

        /// <summary>
        /// Get the host
        /// </summary>
        public IFdtContainerHost Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        /// Get the scan result item
        /// </summary>
        public IScanResultItem ScanResultItem
        {
            get
            {
                return this.scanResultItem;
            }
        }

        /// <summary>
        /// Get and set the varibale holding the selected action
        /// </summary>
        public IScanResultItemAction SelectedAction
        {
            get => selectedAction;
            set => selectedAction = value;
        }

        private IScanResultItemAction selectedAction;

        /// <summary>
        /// Dispose all resources used in this class
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Add an action which is enabled in this state
        /// </summary>
        /// <param name="action">The action which is enabled in this state</param>
        protected void AddAction(IScanResultItemAction action)
        {
            // There is no duplicate check. An action added twice is listed twice and disposed
            // twice.
            this.availableActions.Add(action);
        }

        /// <summary>
        /// Perform cleanup of managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing">true if called from Dispose otherwise it is called by the destructor.</param>
        protected virtual void Dispose(bool disposing)
        {
            // After the first call, repeated calls do nothing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // After disposal, Host, ScanResultItem and SelectedAction return null.
                    this.host = null;
                    this.scanResultItem = null;
                    this.SelectedAction = null;

                    // Only disposal takes this lock. AddAction and RemoveAction do not.
                    lock (this.availableActions)
                    {
                        foreach (IScanResultItemAction scanResultItemAction in this.availableActions)
                        {
                            scanResultItemAction.Dispose();
                        }

                        this.availableActions.Clear();
                    }
                }
            }

            this.disposed = true;
        }

        /// <summary>
        /// Remove an action which is disabled in this state
        /// </summary>
        /// <param name="action">The action which is disabled in this state</param>
        protected void RemoveAction(IScanResultItemAction action)
        {
            // A removed action is no longer disposed by this state, so the caller is responsible
            // for it.
            this.availableActions.Remove(action);
        }
    }
}
