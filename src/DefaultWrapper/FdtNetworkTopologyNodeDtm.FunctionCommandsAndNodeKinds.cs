/*
 * Keeps the commands of a DTM topology node in step with the function list its runtime DTM
 * reports, and supplies command handlers for communication and device DTM nodes. UpdateDtmCommands
 * walks the DTM's function items and finds or adds one command per executable function or function
 * group under a separator. It then passes the whole list again to
 * UpdateDtmFunctionsInCommandProvider, under an additional-functions group. That method first
 * prunes stale commands through RemoveUnusedCommands, then finds or adds a command per item and
 * descends into groups, so a repeated call refreshes existing commands in place. Each command
 * keeps its function item in State, which is what later marks it for pruning.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;

	using log4net;

	using LANLAVAN.BRAMENO.Commands;
	using LANLAVAN.BRAMENO.Delegates;
	using LANLAVAN.BRAMENO.Exceptions;
	using LANLAVAN.BRAMENO.Exception;
	using LANLAVAN.BRAMENO.Fdt.Exceptions;
	using LANLAVAN.BRAMENO.Fdt.Properties;
	using LANLAVAN.BRAMENO.Helpers;
	using LANLAVAN.BRAMENO.UI;

	using global::Fdt;
	using global::Fdt.Dtm;
	using global::Fdt.Dtm.Functions;

	using OEMFDTContainer.Runtime;

	/// <summary>
	/// The <see cref="FdtNetworkTopologyNodeDtm"/> class
	/// </summary>
	public partial class FdtNetworkTopologyNodeDtm : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeDtm
	{
		/// <summary>
		/// log4net logger named after the declaring type, looked up once when the type is
		/// initialized.
		/// </summary>
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		protected delegate void UpdateOnlineDeviceInformationDel();

		/// <summary>
		/// Rebuilds the DTM function commands below the parent command found by the id below. It
		/// does nothing when that parent, the proxy, its runtime proxy or its function collection
		/// is missing, or when the DTM reports no functions.
		/// </summary>
		private void UpdateDtmCommands()
		{
			// Any failure, including one from the recursive update, is rethrown as a BaseException
			// that carries the resource message and the original exception.
			try
			{

					// Find Dtm functions parent command
					var dtmFunctionsCommand = this.FindCommand("DtmFunctions_A85324C0-A7A4-4065-AA7B-E92055FD75B9");
					if ((dtmFunctionsCommand != null) && (this.dtmProxy != null) && (this.dtmProxy.RuntimeDtmProxy != null) && (this.dtmProxy.RuntimeDtmProxy.DTMFunctions != null))
					{
						// Add commands for Dtm functions
						var index = DtmFunctionsIndexOffset;
						// The index starts at DtmFunctionsIndexOffset and is raised before each
						// command. With an offset of 10 and two qualifying items, the separator
						// gets 10, the items 11 and 12, and the additional-functions group 13.
						var dtmFunctions = this.dtmProxy.RuntimeDtmProxy.DTMFunctions.FunctionItems;

					if ((dtmFunctions != null) && (dtmFunctions.Count > 0))
					{
						// Dtm Functions Separator
						ICommandItem commandItemDtmFunctionsSeparator = this.FindCommand("DtmFunctionsSeparator_3B0BFA3D-D193-4537-9C1F-709D2654ABD0") ?? dtmFunctionsCommand.AddCommand("DtmFunctionsSeparator_3B0BFA3D-D193-4537-9C1F-709D2654ABD0", index, new TranslatableString("DtmFunctionsCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), new TranslatableString("DtmFunctionsCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), null);

						// Items that are neither an executable function nor a function group, or
						// that carry an ApplicationId, get no command at this level and do not
						// advance the index.
						foreach (FunctionItem dtmFunction in dtmFunctions)
						{
							var executableFunction = dtmFunction as ExecutableFunction;
							if ((executableFunction != null) && (executableFunction.ApplicationId == null))
							{
								index++;
								// Executable commands are keyed by the invariant-culture text of
								// FunctionId, the same key RemoveUnusedCommands builds, so a later
								// refresh finds the existing command.
								var commandId = executableFunction.FunctionId.ToString(CultureInfo.InvariantCulture);
								string label;
								TranslatableString commandItemText, commandItemTooltip;
								if (string.IsNullOrEmpty(executableFunction.Label) && executableFunction.ApplicationId != null)
								{
									label = executableFunction.ApplicationId.Value.ToString();
									commandItemText = new TranslatableString(label + "Text", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
									commandItemTooltip = new TranslatableString(label + "Description", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
								}
								else
								{
									// Text and tooltip come straight from the function's Label and
									// Descriptor, with no resource name or assembly given.
									commandItemText = new TranslatableString(executableFunction.Label, null, null);
									commandItemTooltip = new TranslatableString(executableFunction.Descriptor, null, null);
								}

								// This finds the command or adds it; the properties below are
								// reassigned on every run, so an existing command follows the
								// DTM's current enabled, hidden and order state.
								var commandItem = commandItemDtmFunctionsSeparator.FindCommand(commandId) ?? commandItemDtmFunctionsSeparator.AddCommand(commandId, index, commandItemText, commandItemTooltip, this.ExecuteFunction);
								commandItem.Enabled = executableFunction.Enabled;
								commandItem.Hidden = executableFunction.Hidden;
								commandItem.SortIndex = index;
								// State holds the function item itself, and RemoveUnusedCommands
								// only prunes commands whose State is a FunctionItem.
								commandItem.State = dtmFunction;
							}

							var group = dtmFunction as FunctionGroup;
							if ((group != null) && ((group.ApplicationId == null)))
							{
								index++;
								string functionName;
								TranslatableString commandItemText, commandItemTooltip;
								if (string.IsNullOrEmpty(group.Label) && group.ApplicationId != null)
								{
									functionName = group.ApplicationId.Value.ToString();
									commandItemText = new TranslatableString(functionName + "Text", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
									commandItemTooltip = new TranslatableString(functionName + "Description", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
								}
								else
								{
									commandItemText = new TranslatableString(group.Label, null, null);
									commandItemTooltip = new TranslatableString(group.Descriptor, null, null);
								}

								// Groups are keyed by their Label, so two groups with the same
								// label at this level share one command.
								var commandItem = commandItemDtmFunctionsSeparator.FindCommand(group.Label) ?? commandItemDtmFunctionsSeparator.AddCommand(group.Label, index, commandItemText, commandItemTooltip, this.ExecuteFunction);
								var commandProvider = commandItem;
								// Fills the group's own command with its children, recursively,
								// through the same find-or-add pass that fills the
								// additional-functions group.
								this.UpdateDtmFunctionsInCommandProvider(commandProvider, group.FunctionItems);
								commandItem.Enabled = group.Enabled;
								commandItem.Hidden = group.Hidden;
								commandItem.SortIndex = index;
								commandItem.State = dtmFunction;
							}
						}

						index++;
						
						// Additional functions group
						ICommandItem additionalFunctionsGroupItem = this.FindCommand("AdditionalFunctions_28934B57-B7A9-4495-A44C-9225118A431C") ?? dtmFunctionsCommand.AddCommand("AdditionalFunctions_28934B57-B7A9-4495-A44C-9225118A431C", index, new TranslatableString("AdditionalFunctionsCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), new TranslatableString("AdditionalFunctionsCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), null);
						// The full function list is mirrored a second time here, now including
						// document functions, so an executable function can appear both under the
						// separator and inside this group.
						this.UpdateDtmFunctionsInCommandProvider(additionalFunctionsGroupItem, this.dtmProxy.RuntimeDtmProxy.DTMFunctions.FunctionItems);

						// This selects the children that are not hidden, whatever the variable
						// name says; when every child is hidden or there are none, the group is
						// disabled.
						var enabledCommands = additionalFunctionsGroupItem.Commands.Where(command => !command.Hidden);
						if (!enabledCommands.Any())
						{
							additionalFunctionsGroupItem.Enabled = false;
						}
					}
				}
			}
			catch (Exception e)
			{
				throw new BaseException(Resources.UnableToUpdateDtmCommands, e);
			}
		}

		/// <summary>
		/// Reconciles one provider's commands with a function list. Stale commands are removed
		/// first, then each qualifying item is found or added in list order, and groups recurse
		/// into their own command. A null provider or list does nothing. The list is cast to
		/// List&lt;FunctionItem&gt;, so any other enumerable type throws InvalidCastException.
		/// </summary>
		private void UpdateDtmFunctionsInCommandProvider(ICommandProvider commandProvider, IEnumerable<FunctionItem> dtmFunctions)
		{
			if ((commandProvider != null) && (dtmFunctions != null))
			{
				this.RemoveUnusedCommands(commandProvider, (List<FunctionItem>)dtmFunctions);
				// Example: for [executable id 7, document at path P, group "G"], the commands get
				// ids "7", P and "G" with sort indices 1, 2 and 3. An executable with an
				// ApplicationId placed between them is skipped and takes no index.
				var index = 0;
				foreach (var dtmFunction in dtmFunctions)
				{
					var executableFunction = dtmFunction as ExecutableFunction;
					var documentFunction = dtmFunction as DocumentFunction;
					var group = dtmFunction as FunctionGroup;
					if (executableFunction != null)
					{
						// Executables with an ApplicationId get no command here, although
						// RemoveUnusedCommands still counts their id as used.
						if (executableFunction.ApplicationId == null)
						{
							index++;
							var functionName = executableFunction.FunctionId.ToString(CultureInfo.InvariantCulture);
							var commandItem = commandProvider.FindCommand(functionName) ?? commandProvider.AddCommand(functionName, index, new TranslatableString(executableFunction.Label, null, null), new TranslatableString(executableFunction.Descriptor, null, null), this.ExecuteFunction);
							commandItem.Enabled = executableFunction.Enabled;
							commandItem.Hidden = executableFunction.Hidden;
							commandItem.SortIndex = index;
							commandItem.State = dtmFunction;
						}
					}
					else if (documentFunction != null)
					{
						index++;
						// Document commands are keyed by the text of the document's PathOrUrl and
						// run OpenDocument instead of ExecuteFunction.
						var functionName = documentFunction.Document.PathOrUrl.ToString();
						var commandItem = commandProvider.FindCommand(functionName) ?? commandProvider.AddCommand(functionName, index, new TranslatableString(documentFunction.Label, null, null), new TranslatableString(documentFunction.Descriptor, null, null), this.OpenDocument);
						commandItem.Enabled = documentFunction.Enabled;
						commandItem.Hidden = documentFunction.Hidden;
						commandItem.SortIndex = index;
						commandItem.State = dtmFunction;
					}
					else if ((group != null) && (group.ApplicationId == null))
					{
						index++;
						// Nested group commands use the label as id and text and get a null
						// handler, unlike the top-level group commands in UpdateDtmCommands, which
						// get ExecuteFunction.
						var commandItem = commandProvider.FindCommand(group.Label) ?? commandProvider.AddCommand(group.Label, index, new TranslatableString(group.Label, null, null), new TranslatableString(group.Descriptor, null, null), null);
						ICommandProvider commandProvider2 = commandItem;
						this.UpdateDtmFunctionsInCommandProvider(commandProvider2, group.FunctionItems);
						commandItem.Enabled = group.Enabled;
						commandItem.Hidden = group.Hidden;
						commandItem.SortIndex = index;
						commandItem.State = dtmFunction;
					}
				}
			}
		}

		/// <summary>
		/// Removes the commands of a command provider whose DTM function is no longer in the function list.
		/// </summary>
		private void RemoveUnusedCommands(ICommandProvider commandProvider, List<FunctionItem> dtmFunctions)
		{
			// A command carries its function in State; it stays when a function of the list still
			// has its id (function id, document path or group label, as UpdateDtmFunctionsInCommandProvider
			// gives them).
			var usedIds = new List<string>();
			// Ids are collected for every non-null item, including executables with an
			// ApplicationId; an item that is neither executable nor document contributes its
			// Label.
			foreach (var dtmFunction in dtmFunctions)
			{
				var executableFunction = dtmFunction as ExecutableFunction;
				var documentFunction = dtmFunction as DocumentFunction;
				if (executableFunction != null)
					usedIds.Add(executableFunction.FunctionId.ToString(CultureInfo.InvariantCulture));
				else if (documentFunction != null)
					usedIds.Add(documentFunction.Document.PathOrUrl.ToString());
				else if (dtmFunction != null)
					usedIds.Add(dtmFunction.Label);
			}

			// Commands without a FunctionItem in State are left alone; for the rest, the Id is
			// compared with the collected ids using ordinal, case-sensitive string equality.
			foreach (var command in commandProvider.Commands.Where(command => command.State is FunctionItem && !usedIds.Contains(command.Id)))
			{
				commandProvider.RemoveCommand(command);
			}
		}

		/// <summary>
		/// Command handler around the parameterless Upload, whose result becomes the command result
		/// with this node as data. A BaseException is shown as an information message and returned
		/// as a result with a null value and the exception; other exceptions propagate.
		/// </summary>
		private ICommandResult Upload(ICommandItemBase commandItem)
		{
			try
			{
				return new CommandResult(this.Upload(), this);
			}
			catch (BaseException exception)
			{
				string message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotUploadData, exception);
				this.Host.UserInterface.DisplayMessage(message, Resources.UploadCommandName, MessageButton.OK, MessageType.Info);
				return new CommandResult(null, exception);
			}
		}
	}

	/// <summary>
	/// The <see cref="FdtNetworkTopologyNodeDtmComm"/> class
	/// </summary>
	[CLSCompliant(false)]
	public class FdtNetworkTopologyNodeDtmComm : FdtNetworkTopologyNodeDtm, IFdtNetworkTopologyNodeDtmComm
	{
		/// <summary>
		/// Registers the node's fixed commands right after the base constructor runs, so they exist
		/// once construction ends.
		/// </summary>
		public FdtNetworkTopologyNodeDtmComm(
			IFdtContainerHost host,
			string name,
			IDTMListItem runtimeFrameDtmListItem,
			IDTMTopologyNode runtimeFrameDtmTopologyNode)
			: base(host, name, runtimeFrameDtmListItem, runtimeFrameDtmTopologyNode)
		{
			this.FillCommandProvider();
		}

		public IFdtNetworkTopologyNodeHostPC HostPC
		{
			get
			{
				// Null when there is no parent or the parent is not a host PC node.
				return this.Parent as IFdtNetworkTopologyNodeHostPC;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}


		/// <summary>
		/// Handler for add-and-restore: the result is true with the node as data when AddAndRestore
		/// yields a node, and false with null otherwise. An FdtException becomes an information
		/// message plus a result carrying the exception.
		/// </summary>
		private ICommandResult AddAndRestore(ICommandItemBase commanditem)
		{
			try
			{
				var node = this.AddAndRestore();
				return new CommandResult(node != null, node);
			}
			catch (FdtException exception)
			{
				var message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotAddAndRestoreDtm, exception);
				this.Host.UserInterface.DisplayMessage(message, Resources.AddAndRestoreDtm, MessageButton.OK, MessageType.Info);
				return new CommandResult(null, exception);
			}
		}

		/// <summary>
		/// Same pattern as AddAndRestore, around AddDtm, with its own resource messages.
		/// </summary>
		private ICommandResult AddDtm(ICommandItemBase commandItem)
		{
			try
			{
				var node = this.AddDtm();
				return new CommandResult(node != null, node);
			}
			catch (FdtException exception)
			{
				var message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotAddDtm, exception);
				this.Host.UserInterface.DisplayMessage(message, Resources.AddDtm, MessageButton.OK, MessageType.Info);
				return new CommandResult(null, exception);
			}
		}

		/// <summary>
		/// Adds a DTM and, if one is created, closes the GUI of the host PC's first communication
		/// DTM, then takes the new node online with parameter download and opens its GUI. An
		/// FdtException from GoOnline or OpenGui is also reported with the could-not-add message,
		/// even though the node already exists.
		/// </summary>
		private ICommandResult AddDtmAndGoOnline(ICommandItemBase commandItem)
		{
			try
			{
				var node = this.AddDtm();
				if (node != null)
				{
					var topology = this.HostPC;
					// Without a host PC parent, or with no communication DTMs, the close step is
					// skipped and the new node still goes online.
					if(topology != null && topology.CommDtms.Count() != 0)
					{
						var comm =  topology.CommDtms.First();
						if (comm != null)
						{
							comm.CloseGui();
					    }
					}
					node.GoOnline(ConnectMode.ConnectAndDownloadParameters);
					node.OpenGui();
				}

				return new CommandResult(node != null, node);
			}
			catch (FdtException exception)
			{
				var message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotAddDtm, exception);
				this.Host.UserInterface.DisplayMessage(message, Resources.AddDtm, MessageButton.OK, MessageType.Info);
				return new CommandResult(null, exception);
			}
		}

		/// <summary>
		/// Registers four commands with sort indices 100, 200, 520 and 530, whose texts and
		/// tooltips are resource keys in this assembly; their handlers are AddDtm, Scan,
		/// AddAndRestore and AddDtmAndGoOnline.
		/// </summary>
		private void FillCommandProvider()
		{
			this.AddCommand("AddNode_094D8A56-A997-44AC-9490-005208860469", 100, new TranslatableString("AddNodeCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), new TranslatableString("AddNodeCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), this.AddDtm);
			this.AddCommand("Scan_826D26BC-4128-4748-9423-D240F3F73F05", 200, new TranslatableString("ScanCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), new TranslatableString("ScanCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), this.Scan);

			this.AddCommand("AddAndRestore_68C17BB0-DCDB-4219-9150-7706D04067DE", 520, new TranslatableString("AddAndRestoreCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), new TranslatableString("AddAndRestoreCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), this.AddAndRestore);
			this.AddCommand("AddNode_094D8A56-A997-44AC-9490-005208860469", 530, new TranslatableString("AddAndGoOnline", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), new TranslatableString("AddAndRestoreCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), this.AddDtmAndGoOnline);
		}

		
		/// <summary>
		/// Creates a scan task with false as its argument and starts it at once, returning a
		/// successful result that carries the task.
		/// </summary>
		private ICommandResult Scan(ICommandItemBase commanditem)
		{
			IScanTaskItem scanTask = this.CreateScanTask(false);
			if (scanTask != null)
			{
				scanTask.Start();
				return new CommandResult(true, scanTask);
			}

			// When no task is created, the result is null rather than a CommandResult, so callers
			// must handle null.
			return null;
		}
	}

	/// <summary>
	/// The <see cref="FdtNetworkTopologyNodeDtmDevice"/> class
	/// </summary>
	[CLSCompliant(false)]
	public class FdtNetworkTopologyNodeDtmDevice : FdtNetworkTopologyNodeDtm, IFdtNetworkTopologyNodeDtmDevice
	{
		/// <summary>
		/// Device nodes register no commands of their own during construction; only the base
		/// constructor runs.
		/// </summary>
		public FdtNetworkTopologyNodeDtmDevice(
			IFdtContainerHost host,
			string name,
			IDTMListItem runtimeFrameDtmListItem,
			IDTMTopologyNode runtimeFrameDtmTopologyNode)
			: base(host, name, runtimeFrameDtmListItem, runtimeFrameDtmTopologyNode)
		{
			
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
