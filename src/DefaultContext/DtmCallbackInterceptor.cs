namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using Jigfdt.Fdt100;
    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// Represents an Dtm Call Back Interceptor.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmCallbackInterceptor : IDTMCallbackInterceptor
    {
        private readonly IFdtContainerHost host;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmCallbackInterceptor"/> class.
        /// </summary>
        /// <param name="host">The parent host of this object.</param>
        public DtmCallbackInterceptor(IFdtContainerHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Gets Host
        /// </summary>
        /// <value>
        /// Parent host instance.
        /// </value>
        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        /// <summary>
        /// Every DTM will call that Method to get the Container back.
        /// So the Container has the chance to intercept the incoming or
        /// create an new result.
        /// </summary>
        /// <param name="dtmId">Id of the dtm that request the environment.</param>
        /// <param name="fdtContainer">The original <see cref="IFdtContainer"/> provided by the container host.</param>
        /// <returns>The new environment.</returns>
        public IFdtContainer GetEnvironment(string dtmId, IFdtContainer fdtContainer)
        {
            // Each call wraps the container given by the host in a new decorator bound to the
            // requesting DTM id. Nothing is cached.
            return new FdtContainerDecorator(host, dtmId, fdtContainer);
        }
        
        /// <summary>
        /// Every DTM will call on Startup the SetStatemachine.
        /// It is not recommended to attach to DTM events within that method,
        /// but it is possible to store the state<para/>machine
        /// for future use.
        /// </summary>
        /// <param name="stateMachineManipulator">The state machine manipulator of the DTM.</param>
        public void SetStatemachine(IDTMStatemachineManipulator stateMachineManipulator)
        {
        }
    }
}
