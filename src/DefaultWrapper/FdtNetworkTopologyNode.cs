/*
 * Abstract base for nodes in the FDT network tree. It keeps the container host passed in at
 * construction and reaches the project and container through the topology the node belongs to.
 */
using System.Diagnostics.CodeAnalysis;
using LANLAVAN.BRAMENO.Commands;
using LANLAVAN.BRAMENO.Fdt.Extensions;
using LANLAVAN.BRAMENO.Fdt.UI.Wpf;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.Topology;
using LANLAVAN.BRAMENO.UI;
using System;
using LANLAVAN.BRAMENO.Fdt.ProgressTasks;

using Fdt.Datatypes.Base;
using Fdt.Dtm;

using ProgressEventArgs = OEMFDTContainer.Runtime.ProgressEventArgs;
using ProgressEventHandler = OEMFDTContainer.Runtime.ProgressEventHandler;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
  [CLSCompliant(false)]
  public abstract class FdtNetworkTopologyNode : TreeNode, IFdtNetworkTopologyNode
  {
    private readonly IFdtContainerHost host;
    protected FdtNetworkTopologyNode(IFdtContainerHost host, string name)
      : base(name)
    {
      this.host = host;
    }

    #region IFdtNetworkTopologyNode Members

    public IFdtContainer FdtContainer
    {
      get { return NetworkTopology.FdtContainer; }
    }

    public IFdtProject FdtProject
    {
      get { return NetworkTopology.FdtProject; }
    }

    public IFdtContainerHost Host
    {
      get { return host; }
    }

    public IFdtNetworkTopology NetworkTopology
    {
      // Null when Topology is null or is not an IFdtNetworkTopology; in that case FdtContainer and
      // FdtProject throw NullReferenceException.
      get { return Topology as IFdtNetworkTopology; }
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
