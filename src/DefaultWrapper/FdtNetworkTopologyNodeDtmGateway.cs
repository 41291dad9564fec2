/*
 * Defines a gateway DTM tree node that registers three commands when it is built: add node, scan,
 * and add-and-restore. Each command handler calls an inherited operation and wraps what it returns
 * in a CommandResult. Only add-and-restore catches FdtException and reports it in an error dialog.
 * Scan starts a background task and returns at once, so its result does not reflect how the scan
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using LANLAVAN.BRAMENO.Delegates;
using LANLAVAN.BRAMENO.Commands;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.UI;

using log4net;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// This type defines a gateway DTM node in the FDT plugin.
    /// </summary>
    [CLSCompliant(false)]
    public class FdtNetworkTopologyNodeDtmGateway : FdtNetworkTopologyNodeDtm, IFdtNetworkTopologyNodeDtmGateway
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FdtNetworkTopologyNodeDtmGateway"/> class.
        /// Call base class.
        /// </summary>
        /// <param name="host">Default Host.</param>
        /// <param name="name">Name of the node to show in navigation tree.</param> 
        /// <param name="runtimeFrameDtmListItem">Runtime Frame DTM List Item.</param>
        /// <param name="runtimeFrameDtmTopologyNode">Runtime Frame DTM Topology Node.</param>
        public FdtNetworkTopologyNodeDtmGateway(IFdtContainerHost host, string name, OEMFDTContainer.Runtime.IDTMListItem runtimeFrameDtmListItem, OEMFDTContainer.Runtime.IDTMTopologyNode runtimeFrameDtmTopologyNode)
            : base(host, name, runtimeFrameDtmListItem, runtimeFrameDtmTopologyNode)
        {
            // Commands are registered right after the base constructor runs, so the node offers
            // them as soon as it exists.
            FillCommandProvider();
        }

        #region overrides

        /// <summary>
        /// Dispose object
        /// </summary>
        /// <param name="disposing">True - dispose managed objects.</param>
        protected override void Dispose(bool disposing)
        {
            // Always call base
            base.Dispose(disposing);
        }

        #endregion        

        #region ControlCommands

        private ICommandResult AddAndRestore(ICommandItemBase commanditem)
        {
            try
            {
                // The command item argument is ignored; the parameterless inherited operation does
                // the work.
                var dtm = AddAndRestore();

                // A null DTM, when nothing was added, gives a result with success false rather
                // than an error.
                return new CommandResult(dtm != null, dtm);
            }
            catch (FdtException ex)
            {
                // Only FdtException is handled here. It is shown to the user and then returned
                // inside the result instead of being rethrown.
                var message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotAddAndRestoreDtm, ex);
                Host.UserInterface.DisplayMessage(message, Resources.AddAndRestoreDtm, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        private ICommandResult AddDtm(ICommandItemBase commandItem)
        {
            // Unlike AddAndRestore, exceptions from AddDtm are not caught here and reach whoever
            // runs the command.
            var dtm = AddDtm();

            return new CommandResult(dtm != null, dtm);
        }

        #endregion
        #region ProtectedMethods

        private void FillCommandProvider()
        {
            // Each call passes a command id, a number (100, 200 and 520 here), name and tooltip
            // resource keys from this assembly, and the handler to run.
            AddCommand("AddNode_094D8A56-A997-44AC-9490-005208860469", 100, new TranslatableString("AddNodeCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName), new TranslatableString("AddNodeCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName), AddDtm);
            AddCommand("Scan_826D26BC-4128-4748-9423-D240F3F73F05", 200, new TranslatableString("ScanCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName), new TranslatableString("ScanCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName), Scan);
            AddCommand("AddAndRestore_68C17BB0-DCDB-4219-9150-7706D04067DE", 520, new TranslatableString("AddAndRestoreCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName), new TranslatableString("AddAndRestoreCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName), AddAndRestore);
        }

        private ICommandResult Scan(ICommandItemBase commanditem)
        {
            var scanTask = CreateScanTask(false);
            // The task is started without being awaited, so the handler returns while the scan is
            // still running.
            scanTask.Start();

            // Success is true as soon as the scan starts, and callers must inspect the returned
            // task to learn the outcome.
            return new CommandResult(true, scanTask);
        }

        #endregion
    }
}
