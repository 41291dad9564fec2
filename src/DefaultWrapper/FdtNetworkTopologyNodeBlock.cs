/*
 * Tree node that owns a DTM block proxy from the runtime frame and disposes of it on shutdown or
 * on disposal, whichever comes first.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

using LANLAVAN.BRAMENO.Commands;
using LANLAVAN.BRAMENO.Fdt.Extensions;
using LANLAVAN.BRAMENO.Fdt.ProgressTasks;
using LANLAVAN.BRAMENO.Fdt.UI.Wpf;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.UI;

using Fdt.Dtm;
using Fdt.Dtm.UI;

using ProgressEventArgs = OEMFDTContainer.Runtime.ProgressEventArgs;
using ProgressEventHandler = OEMFDTContainer.Runtime.ProgressEventHandler;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
  [CLSCompliant(false)]
  public class FdtNetworkTopologyNodeBlock : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeBlock
  {
    private bool disposed;
    private IDtmProxy blockProxy;
    public FdtNetworkTopologyNodeBlock(IFdtContainerHost host, string name, IDtmProxy runtimeFrameBlockProxy) : base(host, name)
    {
      FillCommandProvider();

      BlockProxy = runtimeFrameBlockProxy;
    }

    #region IFdtNetworkTopologyNodeBlock Members

    public IDtmProxy BlockProxy
    {
      get { return blockProxy; }
      set { blockProxy = value; }
    }

    #endregion

    #region IFdtNetworkTopologyNode Members

    public override bool PrepareForShutdown(bool force)
    {
      // The proxy is closed before the base is asked, so it is released even when the base
      // declines to shut down.
      CloseBlockProxy();

      if (!base.PrepareForShutdown(force))
      {
        return false;
      }

      return true;
    }

    protected override void Dispose(bool disposing)
    {
      // The disposed flag makes every Dispose call after the first do nothing.
      if (!disposed)
      {
        base.Dispose(disposing);

        CloseBlockProxy();
      }

      disposed = true;
    }

    #endregion

    private void CloseBlockProxy()
    {
      if (BlockProxy != null)
      {
        // Setting the proxy to null after disposing it lets PrepareForShutdown and Dispose both
        // call this method without disposing the proxy twice.
        BlockProxy.Dispose();
        BlockProxy = null;
      }
    }

    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Reviewed. Suppression is OK here.")]
    private void FillCommandProvider()
    {
    }
  }
}
