// Stand-in for the FDT container runtime's environment callback (OEMFDTContainer.Runtime.Callbacks.IEnvironment).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>The services the frame gives the runtime.</summary>
    public interface IEnvironment
    {
        /// <summary>Gets the DTM callback interceptor.</summary>
        IDTMCallbackInterceptor CallbackInterceptor { get; }

        /// <summary>Gets the CLR extension manager.</summary>
        IClrExtensionManager ClrExtensionManager { get; }

        /// <summary>Gets the custom bus address provider.</summary>
        ICustomBusAddressProvider CustomBusAddressProvider { get; }

        /// <summary>Gets the storage adapter.</summary>
        IDBAdapter2 Database { get; }

        /// <summary>Gets the communication channels of the environment.</summary>
        IEnvironmentCommChannels EnvironmentCommChannels { get; }

        /// <summary>Gets the user interface of the environment.</summary>
        IEnvironmentGui EnvironmentGui { get; }

        /// <summary>Gets the multi-user environment.</summary>
        IMultiUserEnvironment MultiUserEnvironment { get; }
    }
}
