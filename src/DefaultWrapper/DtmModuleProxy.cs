/*
 * Holds a container host, a topology node DTM and an FDT module proxy given at construction,
 * exposes them read-only, and follows the dispose pattern with a finalizer.
 */
using System;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
	[CLSCompliant(false)]
	public class DtmModuleProxy : IDtmModuleProxy, IDisposable
	{
		private readonly IModuleProxy fdtModuleProxy;
		private readonly IFdtContainerHost host;

		private readonly IFdtNetworkTopologyNodeDtm nodeDtm;
		private bool disposed;

		public DtmModuleProxy(IFdtContainerHost host, IFdtNetworkTopologyNodeDtm nodeDtm,
		                      IModuleProxy fdtModuleProxy)
		{
			this.host = host;
			this.nodeDtm = nodeDtm;
			this.fdtModuleProxy = fdtModuleProxy;
		}

		public IModuleProxy FdtModuleProxy
		{
			get { return fdtModuleProxy; }
		}

		public IFdtContainerHost Host
		{
			get { return host; }
		}

		public IFdtNetworkTopologyNodeDtm NodeDtm
		{
			get { return nodeDtm; }
		}

		~DtmModuleProxy()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			// Keeps the finalizer from later calling Dispose(false) after an explicit dispose.
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// The inner branch runs only on the first call, and only when reached from Dispose()
			// rather than the finalizer.
			if (disposed == false)
			{
				if (disposing)
				{
				}
			}
			disposed = true;
		}
	}
}
