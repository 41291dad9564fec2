using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using LANLAVAN.BRAMENO.Delegates;
using LANLAVAN.BRAMENO.Commands;
using LANLAVAN.BRAMENO.Exceptions;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.Progress;
using LANLAVAN.BRAMENO.UI;

using log4net;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// This type defines a the host PC DTM node in the FDT plugin.
    /// </summary>
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Reviewed and accepted. Suppression is OK here.")]
    public class FdtNetworkTopologyNodeHostPC : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeHostPC
    {
        /// <summary>
        /// Logger instance.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtNetworkTopologyNodeHostPC"/> class.
        /// </summary>
        /// <param name="host">Default Host.</param>
        /// <param name="name">Name of the node to show in navigation tree.</param> 
        public FdtNetworkTopologyNodeHostPC(IFdtContainerHost host, string name)
            : base(host, name)
        {
            // This registers the add-node commands once; UpdateCommandProvider later enables or
            // disables them from the comm DTM limit.
            FillCommandProvider();
        }

        /// <summary>
        /// Gets the comm dtms.
        /// </summary>
        /// <value>
        /// The comm dtms.
        /// </value>
        public IEnumerable<IFdtNetworkTopologyNodeDtmComm> CommDtms
        {
            get
            {
                // The list is rebuilt on each read as a copy, so PrepareForShutdown can remove
                // nodes from the tree while it loops over the result.
                var commDtms = Children.Where(child => child is IFdtNetworkTopologyNodeDtmComm).Select(child => child as IFdtNetworkTopologyNodeDtmComm);
                return commDtms.ToList();
            }
        }

        #region IProgressProvider Members
        /// <summary>
        /// Gets the progress context that this object is associated with
        /// </summary>
        public object ProgressContext
        {
            get { return this; }
        }

        /// <summary>
        /// Gets the progress title.
        /// </summary>
        /// <value>
        /// The progress title.
        /// </value>
        public ITranslatableString ProgressTitle
        {
            get { return new TranslatableString(Name); }
        }

        #endregion

        #region FdtNetworkTopologyNodeHostPC Members

        /// <summary>
        /// Adds a new communication DTM to the tree.
        /// </summary>
        /// <returns>
        /// The new communication DTM node
        /// </returns>
        /// <exception cref="FdtException">
        /// Thrown on all errors.
        /// </exception>
        public IFdtNetworkTopologyNodeDtmComm AddCommDtm()
        {
            try
            {
                // The limit is checked before the catalog dialog opens, so the user is not asked
                // to choose when nothing more can be added.
                NetworkTopology.CheckForCommDtmLimit(true);

                var deviceTypes = FdtContainer.ActiveDtmCatalog.DtmDeviceTypesRoot;

                var selectionResult = Host.FdtUserInterface.SelectSingleDtmDeviceType(
                    Resources.SelectCommDtmToAdd, deviceTypes, MessageButton.OKCancel, DefaultMessageButton.OK);

                // Any answer other than OK, including cancel, returns null with no exception.
                if (selectionResult.ResultMessage == ResultMessage.OK)
                {
                    return AddCommDtm(selectionResult.SelectedItem);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                // Every failure, including one from the limit check, is logged at debug level and
                // rethrown wrapped as FdtException.
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(Resources.FailedToAddDtm, ex);
                }

                throw new FdtException(Resources.FailedToAddDtm, ex);
            }
        }

        /// <summary>
        /// Adds a new communication DTM to the tree.
        /// </summary>
        /// <param name="dtmDeviceTypeInfo">The DTM device type information.</param>
        /// <returns>
        /// The new communication DTM node
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown if dtmDeviceTypeInfo argument is null.
        /// </exception>
        /// <exception cref="LANLAVAN.BRAMENO.Fdt.Exceptions.FdtException">
        /// Thrown on all other errors.
        /// </exception>
        public IFdtNetworkTopologyNodeDtmComm AddCommDtm(IDtmDeviceTypeInfo dtmDeviceTypeInfo)
        {
            // The null check sits outside the try, so callers get ArgumentNullException itself and
            // not a wrapped FdtException.
            if (dtmDeviceTypeInfo == null)
            {
                throw new ArgumentNullException("dtmDeviceTypeInfo");
            }

            try
            {
                using (var busyIndicator = Host.UserInterface.CreateBusyIndicator())
                {
                    var title = new TranslatableString("AddingDtm_", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName, new string[] { dtmDeviceTypeInfo.Name });
                    busyIndicator.ProgressItem = new ProgressItem(Host.ProgressHandler, this, title, 100);

                    // The limit is checked again here because this overload can be called directly
                    // without passing through the selection dialog.
                    NetworkTopology.CheckForCommDtmLimit(true);

                    busyIndicator.ProgressItem.SetText(title);
                    busyIndicator.ProgressItem.Percentage = 10;

                    var runtimeFrameListItem = NetworkTopology.FdtProject.RuntimeFrameProject.DTMs.AddDtm(dtmDeviceTypeInfo.RuntimeFrameTypeInfoProvider);
                    // A null list item means the runtime frame did not create the DTM; the method
                    // then falls through and returns null.
                    if (runtimeFrameListItem != null)
                    {
                        var dtmNodeID = runtimeFrameListItem.DTMID;

                        // no attributes in module proxies
                        string attributes = null;
                        string parentModuleID = null;
                        OEMFDTContainer.Runtime.IDTMTopologyNode runtimeFrameTopologyNode = null;

                        try
                        {
                            var progress2Title = new TranslatableString("InsertingDtmToTopology", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName);
                            busyIndicator.ProgressItem.SetText(progress2Title);
                            busyIndicator.ProgressItem.Percentage = 80;
                            // Comm DTMs go in at the topology root, so the attributes and parent
                            // module ID stay null.
                            runtimeFrameTopologyNode = NetworkTopology.RuntimeFrameTopology.AddDTM(dtmNodeID, attributes, parentModuleID);
                        }
                        finally
                        {
                            // If AddDTM throws or returns null, the DTM just added to the project
                            // is removed again, so no project entry is left without a topology
                            // node.
                            if (runtimeFrameTopologyNode == null)
                            {
                                NetworkTopology.FdtProject.RuntimeFrameProject.DTMs.RemoveDTM(dtmNodeID, true);
                            }
                        }

                        busyIndicator.ProgressItem.SetComplete();

                        // The list item and topology node are both non-null here, so the private
                        // overload always creates, attaches and saves the wrapper node.
                        return AddCommDtm(runtimeFrameListItem, runtimeFrameTopologyNode);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Every error, including the limit check and a failed rollback, reaches the caller
                // as FdtException.
                throw new FdtException(Resources.CouldNotAddCommDtm, ex);
            }

            return null;
        }

        /// <summary>
        /// Imports the DTM.
        /// </summary>        
        /// <param name="name">The name.</param>
        /// <param name="dtmNode">The DtmNode.</param>
        /// <returns>Newly added DTM.</returns>
        public IFdtNetworkTopologyNodeDtmComm ImportDtm(string name, global::Fdt.Frame.ImportExport.DtmNode dtmNode)
        {
            try
            {
                using (var busyIndicator = Host.UserInterface.CreateBusyIndicator())
                {
                    var title = new TranslatableString("ImportingDtm_", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName, new string[] { name });
                    busyIndicator.ProgressItem = new ProgressItem(Host.ProgressHandler, this, title, 100);

                    // Import uses the same limit check, progress steps and rollback as AddCommDtm;
                    // only the project call differs.
                    NetworkTopology.CheckForCommDtmLimit(true);

                    busyIndicator.ProgressItem.SetText(title);
                    busyIndicator.ProgressItem.Percentage = 10;

                    var runtimeFrameListItem = NetworkTopology.FdtProject.RuntimeFrameProject.DTMs.ImportDTM(dtmNode);
                    if (runtimeFrameListItem != null)
                    {
                        var dtmNodeID = runtimeFrameListItem.DTMID;

                        // no attributes in module proxies
                        string attributes = null;
                        string parentModuleID = null;
                        OEMFDTContainer.Runtime.IDTMTopologyNode runtimeFrameTopologyNode = null;

                        try
                        {
                            var progress2Title = new TranslatableString("InsertingDtmToTopology", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName);
                            busyIndicator.ProgressItem.SetText(progress2Title);
                            busyIndicator.ProgressItem.Percentage = 80;
                            runtimeFrameTopologyNode = NetworkTopology.RuntimeFrameTopology.AddDTM(dtmNodeID, attributes, parentModuleID);
                        }
                        finally
                        {
                            if (runtimeFrameTopologyNode == null)
                            {
                                // This rollback removes the imported DTM when it could not be
                                // placed in the topology.
                                NetworkTopology.FdtProject.RuntimeFrameProject.DTMs.RemoveDTM(dtmNodeID, true);
                            }
                        }

                        busyIndicator.ProgressItem.SetComplete();

                        return AddCommDtm(runtimeFrameListItem, runtimeFrameTopologyNode);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new FdtException(Resources.CouldNotAddCommDtm, ex);
            }

            return null;
        }
        #endregion
        #region ProtectedMethods
    
        /// <summary>
        /// Prepare a node before deleting it
        /// </summary>
        /// <param name="force">Force Shutdown.</param>
        /// <returns>A value indicating whether the node can be deleted.</returns>
        public override bool PrepareForShutdown(bool force)
        {
            // Each child is prepared and then removed whatever its own PrepareForShutdown returns;
            // only the base result decides the return value.
            foreach (var dtmComm in CommDtms)
            {
                dtmComm.PrepareForShutdown(force);
                NetworkTopology.RemoveNode(dtmComm);                
            }

            if (!base.PrepareForShutdown(force))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the CommandProvider for the node.
        /// This is called whenever a dynamic state of the node changes that affects the CommandProvider.
        /// </summary>
        public override void UpdateCommandProvider()
        {
            base.UpdateCommandProvider();

            // Both registered commands share this identifier, so add and add-with-go-online are
            // enabled or disabled together.
            var isCommDtmLimitNotReached = !NetworkTopology.CommDtmLimitReached;
            var addNodeCommands = FindCommands("AddNode_094D8A56-A997-44AC-9490-005208860469");
            foreach (var addNodeCommand in addNodeCommands)
            {
                addNodeCommand.Enabled = isCommDtmLimitNotReached;
            }
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        /// <param name="disposing">True - dispose managed objects.</param>
        protected override void Dispose(bool disposing)
        {
            // Always call base
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the children.
        /// </summary>
        protected override void InitializeChildren()
        {
            try
            {
                try
                {
                    // add associated DTMs as children
                    // NOTE: we can't use FdtContainerProject.Dtms, because that does not contain snapshots                 
                    foreach (var node in NetworkTopology.RuntimeFrameTopology.RootNodes)
                    {
                        var dtmNode = node as OEMFDTContainer.Runtime.IDTMTopologyNode;
                        if (dtmNode != null)
                        {
                            var dtm = NetworkTopology.FdtProject.RuntimeFrameProject.DTMs[dtmNode.NodeID];
                            if (dtm != null)
                            {
                                // The existence check keeps a second initialization from adding a
                                // duplicate wrapper for the same DTM.
                                if (!NetworkTopology.DtmNodeExists(dtm.DTMID))
                                {
                                    AddCommDtm(dtm, dtmNode);
                                }
                            }
                        }
                    }
                }
                catch (NullReferenceException)
                {
                    // Ignore this exception
                    // Seems to occure for a not completly initialized underlying FDT3 object and logging this error doesn't seem like a good idea
                }
            }
            finally
            {
                // Always call base method
                base.InitializeChildren();
            }
        }

        #endregion
        #region PrivateMethods

        /// <summary>
        /// Adds a new CommDtm as CommandItem.
        /// </summary>
        /// <param name="commandItem">The command item.</param>
        /// <returns>
        /// The result
        /// </returns>
        private ICommandResult AddCommDtm(ICommandItemBase commandItem)
        {
            try
            {
                // Only BaseException is shown to the user here; other exception types pass through
                // to the command caller.
                var dtm = AddCommDtm();

                return new CommandResult(dtm != null, dtm);
            }
            catch (BaseException ex)
            {
                var message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotAddDtm, ex);
                Host.UserInterface.DisplayMessage(message, Resources.AddDtm, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Adds a new CommDtm as CommandItem and opens the GUI.
        /// </summary>
        /// <param name="commandItem">The command item.</param>
        /// <returns>
        /// The result
        /// </returns>
        private ICommandResult OpenCommDtmGoOnline(ICommandItemBase commandItem)
        {
            try
            {
                var dtm = AddCommDtm();
                if (dtm != null)
                {
                    // Going online and opening the GUI happen only after the node is added and
                    // saved, and only when the user did not cancel.
                    dtm.GoOnline(global::Fdt.Dtm.ConnectMode.ConnectOnDetect);
                    dtm.OpenGui();
                }
                return new CommandResult(dtm != null, dtm);
            }
            catch (BaseException ex)
            {
                var message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotAddDtm, ex);
                Host.UserInterface.DisplayMessage(message, Resources.AddDtm, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Adds a new communication DTM node to the device tree
        /// </summary>
        /// <param name="runtimeFrameDtmListItem">Runtime Frame DTM List Item.</param>
        /// <param name="runtimeFrameDtmTopologyNode">Runtime Frame DTM Topology Node.</param>
        /// <returns>
        /// The new DTM node
        /// </returns>
        private IFdtNetworkTopologyNodeDtmComm AddCommDtm(OEMFDTContainer.Runtime.IDTMListItem runtimeFrameDtmListItem, OEMFDTContainer.Runtime.IDTMTopologyNode runtimeFrameDtmTopologyNode)
        {
            if ((runtimeFrameDtmListItem != null) && (runtimeFrameDtmTopologyNode != null))
            {
                // Both arguments must be non-null; otherwise nothing is created and null is
                // returned.
                var commDtm = Host.WrapperFactory.CreateFdtNetworkTopologyNodeDtmComm(runtimeFrameDtmListItem, runtimeFrameDtmTopologyNode);
                AddNodeAsChild(commDtm);
                // The node is attached before it is saved, so a failed save leaves it in the tree.
                commDtm.SaveDtm();

                return commDtm;
            }

            return null;
        }

        private void FillCommandProvider()
        {
            // The two commands share one identifier on purpose so FindCommands matches both; they
            // differ only by order, 100 and 150.
            AddCommand("AddNode_094D8A56-A997-44AC-9490-005208860469", 100, new TranslatableString("AddNodeCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName), new TranslatableString("AddNodeCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName), AddCommDtm);
            AddCommand("AddNode_094D8A56-A997-44AC-9490-005208860469", 150, new TranslatableString("OpenCommDTMGoOnline", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName), new TranslatableString("OpenCommDTMGoOnline", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName), OpenCommDtmGoOnline);
        }

        #endregion
    }
}
