namespace LANLAVAN.BRAMENO.Fdt.AutoConnect
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Maintains a registry of dtm configurators.
    /// </summary>
    public class ConnectionWizardDtmHandlerRegistry : IConnectionWizardDtmHandlerRegistry
    {
        /// <summary>
        /// The connection wizard dtm handlers that is registered in this registry.
        /// </summary>
        private readonly Dictionary<string, IConnectionWizardDtmHandler> connectionWizardDtmHandlers = new Dictionary<string, IConnectionWizardDtmHandler>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionWizardDtmHandlerRegistry"/> class.
        /// </summary>
        public ConnectionWizardDtmHandlerRegistry()
        {
            // Registering the default handler means a "*" lookup succeeds unless this handler is
            // later removed.
            this.RegisterDtmHandler(new ConnectionWizardDtmHandlerDefault());
        }

        /// <summary>
        /// Gets the <see cref="IConnectionWizardDtmHandler"/> to use for the indicated
        /// <see cref="Dtm"/>.
        /// </summary>
        /// <param name="dtmName">
        /// The name of the devicetype that is has the handler associated with it.
        /// </param>
        /// <returns>
        /// The found <see cref="IConnectionWizardDtmHandler"/> or null if no handler could be
        /// found.
        /// </returns>
        public IConnectionWizardDtmHandler GetDtmHandlerByDtmName(string dtmName)
        {
            if (dtmName == null)
            {
                throw new ArgumentNullException("dtmName");
            }

            // Keys are stored and looked up upper-cased with the invariant culture, so "abc" and
            // "ABC" find the same handler.
            var normalizedName = dtmName.ToUpperInvariant();

            // The dictionary itself is the lock, so lookups, registrations and removals do not
            // interleave.
            lock (this.connectionWizardDtmHandlers)
            {
                return this.connectionWizardDtmHandlers.ContainsKey(normalizedName) ? this.connectionWizardDtmHandlers[normalizedName] : null;
            }
        }

        /// <summary>
        /// Registers the given handler for use by tools.
        /// </summary>
        /// <param name="handler">The <see cref="IConnectionWizardDtmHandler" /> to register.</param>
        public void RegisterDtmHandler(IConnectionWizardDtmHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // A null SupportedDtm throws NullReferenceException here.
            var dtmName = handler.SupportedDtm.ToUpperInvariant();

            lock (this.connectionWizardDtmHandlers)
            {
                // Registering a second handler for the same name replaces the first. The last
                // registration wins.
                if (this.connectionWizardDtmHandlers.ContainsKey(dtmName))
                {
                    this.connectionWizardDtmHandlers.Remove(dtmName);
                }

                this.connectionWizardDtmHandlers.Add(dtmName, handler);
            }
        }

        /// <summary>
        /// Removes the indicated <see cref="Dtm" /> device type <see cref="IConnectionWizardDtmHandler"/>
        /// from this registry.
        /// </summary>
        /// <param name="handler">
        /// The <see cref="IConnectionWizardDtmHandler" /> to remove.
        /// </param>
        public void RemoveDtmHandler(IConnectionWizardDtmHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // This removes whatever handler is currently registered under this handler's name,
            // even if it is a different instance.
            this.RemoveDtmHandler(handler.SupportedDtm);
        }

        /// <summary>
        /// Removes the indicated <see cref="Dtm" /> device type from this registry.
        /// </summary>
        /// <param name="dtmName">The name of the dtm device type to remove.</param>
        public void RemoveDtmHandler(string dtmName)
        {
            if (dtmName == null)
            {
                throw new ArgumentNullException("dtmName");
            }

            var normalizedName = dtmName.ToUpperInvariant();

            lock (this.connectionWizardDtmHandlers)
            {
                if (this.connectionWizardDtmHandlers.ContainsKey(normalizedName))
                {
                    this.connectionWizardDtmHandlers.Remove(normalizedName);
                }
            }
        }
    }
}
