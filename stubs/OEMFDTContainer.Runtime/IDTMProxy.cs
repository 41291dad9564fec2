// Stand-in for the FDT container runtime's proxy of an open DTM (OEMFDTContainer.Runtime.IDTMProxy).
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using global::Fdt.Dtm.Functions;

    /// <summary>The FDT container runtime's proxy of an open DTM.</summary>
    public interface IDTMProxy : IDisposable
    {
        /// <summary>Gets the events.</summary>
        DTMProxyEvents Events { get; }

        /// <summary>Gets the state.</summary>
        DTMStateEnum DTMState { get; }

        /// <summary>Gets the FDT version of the DTM.</summary>
        FDTVersion FdtVersion { get; }

        /// <summary>Gets a value indicating whether the DTM has blocks.</summary>
        bool HasBlocks { get; }

        /// <summary>Gets a value indicating whether the DTM has communication channels.</summary>
        bool HasCommChannels { get; }

        /// <summary>Gets a value indicating whether the DTM has modules.</summary>
        bool HasModules { get; }

        /// <summary>Gets the communication channels.</summary>
        IList<ICommChannelProxy> CommChannels { get; }

        /// <summary>Gets the blocks.</summary>
        IList<IDTMProxy> Blocks { get; }

        /// <summary>Gets the modules.</summary>
        IList<IModuleProxy> Modules { get; }

        /// <summary>Gets the functions of the DTM.</summary>
        FunctionInfo DTMFunctions { get; }

        /// <summary>Gets the bus address of the DTM for a protocol.</summary>
        /// <param name="protocolId">The protocol.</param>
        /// <returns>The address.</returns>
        ICustomBusAddress GetCustomBusAddress(Guid protocolId);

        /// <summary>Gives the child DTMs their bus addresses.</summary>
        /// <param name="childIds">The ids of the child DTMs.</param>
        void SetChildBusAddresses(string[] childIds);
    }
}
