using System;
using System.Linq;
using LANLAVAN.BRAMENO.Fdt.DefaultHost;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
	/// <summary>
	/// FDT containter context factory for the default host.
	/// </summary>
	[CLSCompliant(false)]
	public class FdtContainerContextFactory : IFdtContainerContextFactory
	{
		#region Private fields
		/// <summary>
		/// Set once in the constructor and handed to every object this factory creates, so all of
		/// them share the same host.
		/// </summary>
		private readonly IFdtContainerHost host;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="host">FDT container host.</param>
		public FdtContainerContextFactory(IFdtContainerHost host)
		{
			this.host = host;
		}
		#endregion

		#region Core IFdtContainerContextFactory interface implementation

		/// <summary>
		/// Gets FDT container host.
		/// </summary>
		public IFdtContainerHost Host
		{
			get { return host; }
		}

		/// <summary>
		/// Creates ClrExtension manager object.
		/// </summary>
		/// <returns>ClrExtension manager.</returns>
		public virtual IClrExtensionManager CreateClrExtensionManager()
		{
			// No ClrExtension manager is supplied by default; callers must accept null, and a
			// derived factory can override this to provide one.
			return null;           
		}

		/// <summary>
		/// Creates DB adapter v2 object.
		/// </summary>
		/// <returns>DB adapter v2.</returns>
		public virtual IDBAdapter2 CreateDbAdapter2()
		{
			return new DbAdapter2(Host);
		}

		/// <summary>
		/// Creates default FDT DTM catalog manager.
		/// </summary>
		/// <returns>FDT DTM catalog manager.</returns>
		public IFdtDtmCatalogManager CreateDefaultFdtDtmCatalogManager()
		{
			// The fully qualified name selects the DefaultHost implementation explicitly. This
			// method is not virtual, so derived factories cannot replace it.
			return new LANLAVAN.BRAMENO.Fdt.DefaultHost.FdtDtmCatalogManager(Host);
		}

		/// <summary>
		/// Creates default FDT project manager.
		/// </summary>
		/// <returns>FDT project manager.</returns>
		public IFdtProjectManager CreateDefaultFdtProjectManager()
		{
            // The fully qualified name selects the DefaultHost implementation. This method is not
            // virtual, so the default project manager is always used.
            return new LANLAVAN.BRAMENO.Fdt.DefaultHost.FdtProjectManager(Host);
		}

		/// <summary>
		/// Creates default user information object.
		/// </summary>
		/// <returns>Default user information object.</returns>
		public virtual IUserInformation CreateDefaultUserInformation()
		{
            // The plain user information object is passed through the host's wrapper factory, so
            // the caller gets the wrapped form rather than the bare instance.
            return Host.WrapperFactory.CreateUserInformation(new UserInformation());
		}

		/// <summary>
		/// Creates DTM callback interceptor object.
		/// </summary>
		/// <returns>DTM callback interceptor.</returns>
		public virtual IDTMCallbackInterceptor CreateDtmCallbackInterceptor()
		{
		    // Interception is decided per call from the host flag, so a host that changes the flag
		    // affects only interceptors created afterwards; when the flag is off, callers receive
		    // null rather than a pass-through object.
		    if(Host.InterceptDtmCallbacks)
                return new DtmCallbackInterceptor(Host);
            
            return null;
		}

		/// <summary>
		/// Creates DTM catalog record v2 object.
		/// </summary>
		/// <returns>DTM catalog record v2.</returns>
		public virtual IDTMCatalogRecord2 CreateDtmCatalogRecord2()
		{
			return new DtmCatalogRecord2(Host);
		}

		/// <summary>
		/// Creates DTM instance data object.
		/// </summary>
		/// <param name="dtmInstanceDataRow">DTM instance data row from home set.</param>
		/// <returns>DTM instance data.</returns>
		public IDTMInstanceData CreateDtmInstanceData(FdtProjectDataSet.DtmInstanceDataRow dtmInstanceDataRow)
		{
			// A new wrapper is created on every call, so two calls for the same row give two
			// distinct objects bound to that row.
			return new DtmInstanceData(Host, dtmInstanceDataRow);
		}

		/// <summary>
		/// Creates DTM instance data record object.
		/// </summary>
		/// <param name="dtmInstanceDataRecordRow">DTM instance data record row from home set.</param>
		/// <returns>DTM instance data record.</returns>
		public IDTMInstanceDataRecord CreateDtmInstanceDataRecord(FdtProjectDataSet.DtmInstanceDataRecordRow dtmInstanceDataRecordRow)
		{
			return new DtmInstanceDataRecord(Host, dtmInstanceDataRecordRow);
		}

		/// <summary>
		/// Creates DTM record v2 object.
		/// </summary>
		/// <param name="dtmRow">DTM row from home set.</param>
		/// <returns>DTM record v2.</returns>
		public virtual IDTMRecord2 CreateDtmRecord(FdtProjectDataSet.DtmRow dtmRow)
		{
			return new DtmRecord2(Host, dtmRow);
		}

		/// <summary>
		/// Creates DTM table v2 object.
		/// </summary>
		/// <param name="dtmDataTable">DTM data table from home set.</param>
		/// <returns>DTM table v2.</returns>
		public IDTMTable2 CreateDtmTable(FdtProjectDataSet.DtmDataTable dtmDataTable)
		{
			// Not virtual: the default DTM table over the home set cannot be replaced by a derived
			// factory.
			return new DtmTable2(Host, dtmDataTable);
		}

		/// <summary>
		/// Creates environment object.
		/// </summary>
		/// <returns>Environment.</returns>
		public virtual IEnvironment CreateEnvironment()
		{
			return new Environment(Host);
		}


		/// <summary>
		/// Creates environment CommChannels object.
		/// </summary>
		/// <returns>Environment CommChannels.</returns>
		public virtual IEnvironmentCommChannels CreateEnvironmentCommChannels()
		{
			// Environment CommChannels are not provided by the default host, so null is returned;
			// override in a derived factory to supply them.
			return null;
		}

		/// <summary>
		/// Creates environment Gui object.
		/// </summary>
		/// <returns>Environment Gui.</returns>
		public virtual IEnvironmentGui CreateEnvironmentGui()
		{
			return new EnvironmentGui(Host);
		}

		/// <summary>
		/// Creates FDT project container configuration object.
		/// </summary>
		/// <returns>FDT project container configuration.</returns>
		public virtual IFdtContainerConfiguration CreateFdtContainerConfiguration()
		{
			return new LANLAVAN.BRAMENO.Fdt.DefaultHost.FdtContainerConfiguration(Host);
		}

		/// <summary>
		/// Creates FDT project container context object.
		/// </summary>
		/// <returns>FDT project container context.</returns>
		public virtual IFdtContainerContext CreateFdtContainerContext()
		{
			return new FdtContainerContext(Host);
		}

		/// <summary>
		/// Creates FDT project container topology configuration object.
		/// </summary>
		/// <returns>FDT project topology configuration.</returns>
		public IFdtTopologyConfiguration CreateFdtTopologyConfiguration()
		{
			// Not virtual, and the name is fully qualified to pick the DefaultHost topology
			// configuration.
			return new LANLAVAN.BRAMENO.Fdt.DefaultHost.FdtTopologyConfiguration(Host);
		}

		/// <summary>
		/// Creates log event listener object.
		/// </summary>
		/// <returns>Log event listener.</returns>
		public virtual ILogEventListener CreateLogEventListener()
		{
			return new LogEventListener(Host);
		}

		/// <summary>
		/// Creates multi-user environment object.
		/// </summary>
		/// <returns>Multi-user environment.</returns>
		public virtual IMultiUserEnvironment CreateMultiuserEnvironment()
		{
			// Multi-user support is absent by default and null is returned; callers must handle
			// null unless a derived factory overrides this.
			return null;
		}

		/// <summary>
		/// Creates project record v2 object.
		/// </summary>
		/// <param name="projectRow">Project row from home set.</param>
		/// <returns>Project record v2.</returns>
        public virtual IProjectRecord2 CreateProjectRecord(FdtProjectDataSet.ProjectRow projectRow)
		{
			return new ProjectRecord2(Host, projectRow);
 		}

		/// <summary>
		/// Creates topology record v2 object.
		/// </summary>
		/// <param name="topologyRow">Topology row from home set.</param>
		/// <returns>Topology record v2.</returns>
		public ITopologyRecord2 CreateTopologyRecord(FdtProjectDataSet.TopologyRow topologyRow)
		{
			// A new wrapper is created on each call; this method is not virtual, unlike
			// CreateProjectRecord and CreateDtmRecord.
			return new TopologyRecord2(Host, topologyRow);
		}

		/// <summary>
		/// Creates topology table v2 object.
		/// </summary>
		/// <param name="topologyDataTable">Topology data table from home set.</param>
		/// <returns>Topology table v2.</returns>
		public ITopologyTable2 CreateTopologyTable(FdtProjectDataSet.TopologyDataTable topologyDataTable)
		{
			return new TopologyTable2(Host, topologyDataTable);
		}


		#endregion

	}
}
