using System;
using System.Diagnostics.CodeAnalysis;
using OEMFDTContainer.Runtime.Callbacks;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
	/// <summary>
	/// Represents the environment of the <see cref="IFdtContainer"/>.
	/// </summary>
	[CLSCompliant(false)]
	public class Environment : IEnvironment
	{
		private readonly IFdtContainerHost host;

		/// <summary>
		/// Each service below is created by the host's context factory on first access and then
		/// reused for the lifetime of this environment.
		/// </summary>
		private IDTMCallbackInterceptor callbackInterceptor;
		private IClrExtensionManager clrExtensionManager;
		private IDBAdapter2 database;
		private IEnvironmentCommChannels environmentCommChannels;
		private IEnvironmentGui environmentGui;
		private IMultiUserEnvironment multiUserEnvironment;

		/// <summary>
		/// Initializes a new instance of the <see cref="Environment"/> class.
		/// </summary>
		/// <param name="host">The <see cref="IFdtContainerHost"/> creating this instance.</param>
		public Environment(IFdtContainerHost host)
		{
			this.host = host;
		}

		/// <summary>
		/// Returns the <see cref="IDTMCallbackInterceptor"/>.
		/// </summary>
		public IDTMCallbackInterceptor CallbackInterceptor
		{
			// Lazy creation is not synchronized; concurrent first calls may each create an
			// instance and the last write wins.
			get { return callbackInterceptor ?? (callbackInterceptor = Host.ContextFactory.CreateDtmCallbackInterceptor()); }
		}

        /// <summary>
        /// Returns the <see cref="IClrExtensionManager"/>.
        /// </summary>
        public IClrExtensionManager ClrExtensionManager
        {
            get { return clrExtensionManager ?? (clrExtensionManager = Host.ContextFactory.CreateClrExtensionManager()); }
        }

        /// <summary>
        /// Provides a hook for a host to get information about a custom bus address from a DTM.
        /// </summary>
        public ICustomBusAddressProvider CustomBusAddressProvider
        {
            // No custom bus address provider is offered, so callers always receive null.
            get { return null; }
        }

		/// <summary>
		/// Return the <see cref="IDBAdapter2"/>.
		/// </summary>
		public IDBAdapter2 Database
		{
			get { return database ?? (database = Host.ContextFactory.CreateDbAdapter2()); }
		}

		/// <summary>
		/// Gets a reference to the communication channel specific <see cref="IEnvironmentCommChannels"/> implementation.
		/// </summary>
		public IEnvironmentCommChannels EnvironmentCommChannels
		{
			// The factory is asked only once; if it returns null, the next access asks again
			// because the null check sees no cached value.
			get { return environmentCommChannels ?? (environmentCommChannels = Host.ContextFactory.CreateEnvironmentCommChannels()); }
		}

		/// <summary>
		/// Gets a reference to the <see cref="IEnvironmentGui"/> interface.
		/// </summary>
		public IEnvironmentGui EnvironmentGui
		{
			get { return environmentGui ?? (environmentGui = Host.ContextFactory.CreateEnvironmentGui()); }
		}

		/// <summary>
		/// Gets the <see cref="IFdtContainerHost"/> creating this instance.
		/// </summary>
		public IFdtContainerHost Host
		{
			get { return host; }
		}

		/// <summary>
		/// Returns the <see cref="IMultiUserEnvironment"/>.
		/// </summary>
		public IMultiUserEnvironment MultiUserEnvironment
		{
			get { return multiUserEnvironment ?? (multiUserEnvironment = Host.ContextFactory.CreateMultiuserEnvironment()); }
		}
	}
}
