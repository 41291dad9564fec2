/*
 * Keeps the FDT network tree, whose root is a host PC node, and enforces per-category limits on
 * how many communication, gateway and device DTM nodes it may hold. Each limit property counts the
 * matching nodes and compares the count with the host's topology configuration. The CheckFor
 * methods turn a reached limit into a warning dialog followed by an FdtException. Progress events
 * from the runtime frame topology are forwarded to a progress receiver and logged. Node additions,
 * moves and removals, and configuration changes, refresh the command providers of related nodes,
 * and the event subscriptions made in the constructor are removed again in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Extensions;
using LANLAVAN.BRAMENO.Fdt.Progress;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.Topology;
using LANLAVAN.BRAMENO.UI;

using Fdt.Dtm;

using log4net;

using ProgressEventArgs = OEMFDTContainer.Runtime.ProgressEventArgs;
using ProgressEventHandler = OEMFDTContainer.Runtime.ProgressEventHandler;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
  [CLSCompliant(false)]
  public class FdtNetworkTopology : TreeTopology, IFdtNetworkTopology
  {
    #region Logger
    private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #endregion

    private readonly IFdtProject fdtProject;
    private readonly IFdtContainerHost host;
    /// <summary>
    /// Created in the constructor and disposed only when Dispose runs with disposing set to true.
    /// </summary>
    private readonly FdtContainerProgressEventReceiver progressEventReceiver;
    private OEMFDTContainer.Runtime.ITopology runtimeTopology;

    public FdtNetworkTopology(IFdtContainerHost host, IFdtProject fdtProject, OEMFDTContainer.Runtime.ITopology runtimeFrameTopology)
    {
      this.host = host;
      this.fdtProject = fdtProject;
      // Assigned before the Progress subscription below, which goes through this property.
      RuntimeFrameTopology = runtimeFrameTopology;

      var progressTitle = new TranslatableString("StartingProgress", typeof(Properties.Resources).FullName,
        Assembly.GetExecutingAssembly().FullName);

      // Must exist before the Progress subscription, because EventsProgress forwards every event
      // to it without a null check.
      progressEventReceiver = new FdtContainerProgressEventReceiver(Host.ProgressHandler, this, progressTitle, 100);

      RuntimeFrameTopology.Events.Progress += EventsProgress;
      // Both subscriptions made here are removed in Dispose.
      Host.FdtTopologyConfiguration.ConfigurationChanged += HandleFdtTopologyConfigurationChanged;
    }

    #region IFdtNetworkTopology Members

    public bool CommDtmLimitReached
    {
      get
      {
        // The limit is read from the host configuration on every call, so a changed limit applies
        // at the next check.
        long communicationDtmsLimit = Host.FdtTopologyConfiguration.CommDtmLimit;
        int count = CommDtms.Count();

        // The message is formatted only when debug logging is on.
        if (Logger.IsDebugEnabled)
        {
          string message = string.Format(CultureInfo.CurrentUICulture, Properties.Resources.CheckingForLimitOfCommunicationDtm_CommunicationDtmsLimitIs_, count,
          communicationDtmsLimit);
          Logger.Debug(message);
        }

        // A limit counts as reached when the count is at or above it. With a limit of 5 and 5
        // communication DTMs this is true, so a sixth is refused. A limit of 0 is always reached.
        return count >= communicationDtmsLimit;
      }
    }

    public IEnumerable<IFdtNetworkTopologyNodeDtmComm> CommDtms
    {
      get
      {
        var nodes = Nodes.Where(node => node is IFdtNetworkTopologyNodeDtmComm).Select(node => node as IFdtNetworkTopologyNodeDtmComm);

        // ToList returns a snapshot, so the list does not change when nodes are added or removed
        // later.
        return nodes.ToList();
      }
    }

    public bool DeviceDtmLimitReached
    {
      get
      {
        long deviceDtmsLimit = Host.FdtTopologyConfiguration.DeviceDtmLimit;
        int count = DeviceDtms.Count();

        if (Logger.IsDebugEnabled)
        {
          string message = string.Format(CultureInfo.CurrentUICulture, Properties.Resources.CheckingForLimitOfDeviceDtm_DeviceDtmsLimitIs_, count, deviceDtmsLimit);
          Logger.Debug(message);
        }

        // Uses the same at-or-above rule as the communication limit.
        return count >= deviceDtmsLimit;
      }
    }

    public IEnumerable<IFdtNetworkTopologyNodeDtmDevice> DeviceDtms
    {
      get
      {
        var nodes = Nodes.Where(node => node is IFdtNetworkTopologyNodeDtmDevice).Select(node => node as IFdtNetworkTopologyNodeDtmDevice);

        return nodes.ToList();
      }
    }

    public IEnumerable<IFdtNetworkTopologyNodeDtm> Dtms
    {
      get
      {
        var nodes = Nodes.Where(node => node is IFdtNetworkTopologyNodeDtm).Select(node => node as IFdtNetworkTopologyNodeDtm);

        return nodes.ToList();
      }
    }

    public IFdtContainer FdtContainer
    {
      get { return FdtProject.FdtContainer; }
    }

    public IFdtProject FdtProject
    {
      get { return fdtProject; }
    }

    public bool GatewayDtmLimitReached
    {
      get
      {
        long gatewayDtmsLimit = Host.FdtTopologyConfiguration.GatewayDtmLimit;
        int count = GatewayDtms.Count();

        if (Logger.IsDebugEnabled)
        {
          string message = string.Format(CultureInfo.CurrentUICulture, Properties.Resources.CheckingForLimitOfGatewayDtm_GatewayDtmsLimitIs_, count, gatewayDtmsLimit);
          Logger.Debug(message);
        }

        return count >= gatewayDtmsLimit;
      }
    }

    public IEnumerable<IFdtNetworkTopologyNodeDtmGateway> GatewayDtms
    {
      get
      {
        var nodes = Nodes.Where(node => node is IFdtNetworkTopologyNodeDtmGateway).Select(node => node as IFdtNetworkTopologyNodeDtmGateway);

        return nodes.ToList();
      }
    }

    public IFdtContainerHost Host
    {
      get { return host; }
    }

    public IFdtNetworkTopologyNodeHostPC HostPC
    {
      get
      {
        // Matches the concrete FdtNetworkTopologyNodeHostPC class rather than the interface. It
        // returns null while no such root exists, for example before InitializeRootNodes has run.
        var nodes = RootNodes.Where(rootNode => rootNode is FdtNetworkTopologyNodeHostPC);

        return nodes.FirstOrDefault() as IFdtNetworkTopologyNodeHostPC;
      }
    }

    public OEMFDTContainer.Runtime.ITopology RuntimeFrameTopology
    {
      get { return runtimeTopology; }
      private set { runtimeTopology = value; }
    }

    #endregion

    #region IProgressProvider Members

    public object ProgressContext
    {
      // The topology object itself serves as its own progress context.
      get { return this; }
    }

    public ITranslatableString ProgressTitle
    {
      get
      {
        // A new title object is built on every read.
        var translatableString =
          new TranslatableString("FdtNetworkTopologyTitle", typeof(Properties.Resources).FullName, Assembly.GetExecutingAssembly().FullName);
        return translatableString;

      }
    }

    #endregion

    /// <summary>
    /// Guard to call before adding a communication DTM. When the limit is reached, it shows a
    /// warning containing the configured limit and then throws FdtException with the same text;
    /// otherwise it returns with no effect.
    /// </summary>
    public void CheckForCommDtmLimit(bool showMessage)
    {
      if (CommDtmLimitReached)
      {
        string message =
          string.Format(CultureInfo.CurrentUICulture, Properties.Resources.YouCanNotAddFurtherCommunicationDtmsBecauseLimitOf_CommunicationDtmsHasBeenReached,
            Host.FdtTopologyConfiguration.CommDtmLimit);
        Host.UserInterface.DisplayMessage(message, Properties.Resources.LimitOfCommunicationDtmsReached, MessageButton.Ok, MessageType.Warning,
          DefaultMessageButton.Second);

        // The dialog comes before the throw, so the user sees the warning even if the caller
        // catches the exception.
        throw new FdtException(message);
      }
    }

    public void CheckForDeviceDtmLimit(bool showMessage)
    {
      if (DeviceDtmLimitReached)
      {
        string message =
          string.Format(CultureInfo.CurrentUICulture, Properties.Resources.YouCanNotAddFurtherDeviceDtmsBecauseLimitOf_DeviceDtmsHasBeenReached,
            Host.FdtTopologyConfiguration.DeviceDtmLimit);
        Host.UserInterface.DisplayMessage(message, Properties.Resources.LimitOfDeviceDtmsReached, MessageButton.Ok, MessageType.Warning,
          DefaultMessageButton.Second);

        throw new FdtException(message);
      }
    }

    public void CheckForGatewayAndDeviceDtmLimit(bool showMessage)
    {
      // Throws only when both limits are reached. When only one of them is reached, the call
      // returns normally.
      if (DeviceDtmLimitReached && GatewayDtmLimitReached)
      {
        string message =
          string.Format(CultureInfo.CurrentUICulture, Properties.Resources.YouCanNotAddFurtherDeviceOrGatewayDtmsBecauseBothLimitsHaveBeenReachedGatewayDtmLimit_DeviceDtmLimit_,
            Host.FdtTopologyConfiguration.GatewayDtmLimit, Host.FdtTopologyConfiguration.DeviceDtmLimit);

        Host.UserInterface.DisplayMessage(message, Properties.Resources.LimitOfDtmsReached, MessageButton.Ok, MessageType.Warning, DefaultMessageButton.Second);

        throw new FdtException(message);
      }
    }

    public void CheckForDtmLimit(bool showMessage, DtmCategory dtmCategory)
    {
      if (DtmLimitReached(dtmCategory))
      {
        // Uses a generic text with no numbers, because the limit for the category is not looked up
        // here.
        string message = Properties.Resources.YouCanNotAddFurtherDtmsBecauseLimitOfDtmsHasBeenReached;

        Host.UserInterface.DisplayMessage(message, Properties.Resources.LimitOfDtmsReached, MessageButton.Ok, MessageType.Warning, DefaultMessageButton.Second);

        throw new FdtException(message);
      }
    }

    public void CheckForGatewayDtmLimit(bool showMessage)
    {
      if (GatewayDtmLimitReached)
      {
        string message =
          string.Format(CultureInfo.CurrentUICulture, Properties.Resources.YouCanNotAddFurtherGatewayDtmsBecauseLimitOf_GatewayDtmsHasBeenReached,
            Host.FdtTopologyConfiguration.GatewayDtmLimit);
        Host.UserInterface.DisplayMessage(message, Properties.Resources.LimitOfGatewayDtmsReached, MessageButton.Ok, MessageType.Warning,
          DefaultMessageButton.Second);

        throw new FdtException(message);
      }
    }

    public bool DtmLimitReached(DtmCategory dtmCategory)
    {
      switch (dtmCategory)
      {
        case DtmCategory.Device:
          return DeviceDtmLimitReached;
        case DtmCategory.Comm:
          return CommDtmLimitReached;
        case DtmCategory.Gateway:
          return GatewayDtmLimitReached;
        // Slave DTMs count against the device limit.
        case DtmCategory.Slave:
          return DeviceDtmLimitReached;
        // Master and Frontend categories are never limited.
        case DtmCategory.Master:
          return false;
        case DtmCategory.Frontend:
          return false;
        default:
          // Category values not listed above throw instead of being treated as unlimited.
          throw new ArgumentOutOfRangeException("dtmCategory");
      }
    }

    public bool DtmNodeExists(string dtmId)
    {
      // True when any DTM node has exactly this DtmId.
      return FindDtmNode(dtmId) != null;
    }

    public IEnumerable<IFdtNetworkTopologyNodeDtmDevice> FindDtmDeviceNodes()
    {
      var nodes = Nodes.Where(dtmNode => dtmNode is IFdtNetworkTopologyNodeDtmDevice).Select(dtmNode => dtmNode as IFdtNetworkTopologyNodeDtmDevice);

      return nodes.ToList();
    }

    public IFdtNetworkTopologyNodeDtm FindDtmNetworkTopologyNodeByDtmId(string dtmId)
    {
      // DtmId is compared with case-sensitive ordinal string equality, and the first match or null
      // is returned. FindDtmNode gives the same result through FindDtmNodes.
      var dtmNodes = from dtmNode in Dtms where dtmNode.DtmId == dtmId select dtmNode;

      return dtmNodes.FirstOrDefault();
    }

    public IFdtNetworkTopologyNodeDtm FindDtmNode(string dtmId)
    {
      var dtmNodes = from dtmNode in FindDtmNodes() where dtmNode.DtmId == dtmId select dtmNode;

      return dtmNodes.FirstOrDefault();
    }

    public IEnumerable<IFdtNetworkTopologyNodeDtm> FindDtmNodes()
    {
      var nodes = Nodes.Where(dtmNode => dtmNode is IFdtNetworkTopologyNodeDtm).Select(dtmNode => dtmNode as IFdtNetworkTopologyNodeDtm);

      return nodes.ToList();
    }

    public override void OnNodeAdded(ITreeNode node)
    {
      // Refreshes the command providers of related nodes before the base class handles the event.
      PerformUpdateCommandProvidersOnNodes(node);

      base.OnNodeAdded(node);
    }

    public override void OnNodeMoved(ITreeNode node)
    {
      PerformUpdateCommandProvidersOnNodes(node);

      base.OnNodeMoved(node);
    }

    public override void OnNodeRemoved(ITreeNode node)
    {
      PerformUpdateCommandProvidersOnNodes(node);

      base.OnNodeRemoved(node);
    }

    public bool PrepareForShutdown(bool force)
    {
      bool prepared = true;
      if (HasRootNodes)
      {
        // Every root node is asked, even after one has declined, so each one gets to prepare. The
        // result is false if any root declined and true when there are no roots.
        foreach (ITreeNode node in RootNodes)
        {
          if (!node.PrepareForShutdown(force))
          {
            prepared = false;
          }
        }
      }
      return prepared;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      // These unsubscriptions run whether or not disposing is true, so the runtime topology and
      // the configuration stop holding delegates to this object.
      if (RuntimeFrameTopology != null)
      {
        RuntimeFrameTopology.Events.Progress -= EventsProgress;
      }

      if (Host != null && Host.FdtTopologyConfiguration != null)
      {
        Host.FdtTopologyConfiguration.ConfigurationChanged -= HandleFdtTopologyConfigurationChanged;
      }

      if (disposing)
      {
        if (progressEventReceiver != null)
        {
          progressEventReceiver.Dispose();
        }
      }
    }

    protected override void InitializeRootNodes()
    {
      // The host PC root comes from the host's wrapper factory; HostPC later finds it among the
      // roots.
      AddAsRootNode(Host.WrapperFactory.CreateFdtNetworkTopologyNodeHostPC());
    }

    private void EventsProgress(object sender, ProgressEventArgs args)
    {
      // Forwards the event first, then logs its percentage, message text and show flag at debug
      // level.
      progressEventReceiver.HandleProgressEvent(sender, args);
      
      if (Logger.IsDebugEnabled)
      {
        string message = string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ProgressLogginFormatPercentage_Text_Show_,
        args.Progress, args.Message, args.Show);

        Logger.Debug(message);
      }
    }

    private void HandleFdtTopologyConfigurationChanged(object sender, EventArgs e)
    {
      // Unlike the per-node overload, a configuration change refreshes the command provider of
      // every node in the tree.
      PerformUpdateCommandProvidersOnNodes();
    }

    // Update the command provider on the nodes HostPC, CommDtm and GatewayDtm, because node menus might include this node information. 
    private void PerformUpdateCommandProvidersOnNodes(ITreeNode node)
    {
      // A communication node being added, moved or removed refreshes only the host PC, if one
      // exists.
      if (node is IFdtNetworkTopologyNodeDtmComm)
      {
        if (HostPC != null)
        {
          HostPC.UpdateCommandProvider();
        }
      }

      // A gateway or device node refreshes every communication and gateway node. Node types not
      // tested here refresh nothing.
      if (node is IFdtNetworkTopologyNodeDtmGateway || node is IFdtNetworkTopologyNodeDtmDevice)
      {
        foreach (IFdtNetworkTopologyNodeDtmComm dtm in CommDtms)
        {
          dtm.UpdateCommandProvider();
        }
        foreach (IFdtNetworkTopologyNodeDtmGateway gateway in GatewayDtms)
        {
          gateway.UpdateCommandProvider();
        }
      }
    }

    private void PerformUpdateCommandProvidersOnNodes()
    {
        // Iterates the collection returned by GetNodesCopy rather than enumerating Nodes directly.
        foreach (ITreeNode treeNode in GetNodesCopy())
        {
            treeNode.UpdateCommandProvider();
        }
    }
  }
}
