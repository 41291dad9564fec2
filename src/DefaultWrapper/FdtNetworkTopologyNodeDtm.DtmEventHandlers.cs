using System;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;

using LANLAVAN.BRAMENO.Controls.Dialogs;
using LANLAVAN.BRAMENO.Fdt;
using LANLAVAN.BRAMENO.Fdt.EventArguments;
using LANLAVAN.BRAMENO.Fdt.Properties;
using global::Fdt.Dtm.Functions;
using global::Fdt.DtmWrapper;
using global::Fdt.DtmWrapper.Fdt;
using global::Fdt.DtmWrapper.Interfaces;
using global::Fdt.Exceptions;
using global::Fdt.Helper;
using global::Fdt.IASoft.Generic;
using global::Fdt.IASoft.Generic.EventArguments;
using global::Fdt.Memory.Generic.Data;
using global::Fdt.OEMFDTContainer.Wrapper;
using global::Fdt.OEMFDTContainer.Wrapper.Generic;
using LANLAVAN.BRAMENO.Exceptions;
using LANLAVAN.BRAMENO.IO;
using LANLAVAN.BRAMENO.I18N;
using LANLAVAN.BRAMENO.Helpers;

#if !DEBUG
using System.Runtime.CompilerServices;
#endif

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
	/// <summary>
	/// This class represents a device in the network topology.
	/// </summary>
	public partial class FdtNetworkTopologyNodeDtm : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeDtm
	{
		#region Methods

		#region Private Methods

		private void HandleDtmAuditTrailStart(object sender, DtmAuditTrailStartEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmAuditTrailStart(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmAuditTrailStartEventArgs>(HandleDtmAuditTrailStart));
		}

		private void HandleDtmAuditTrailEnd(object sender, DtmAuditTrailEndEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmAuditTrailEnd(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmAuditTrailEndEventArgs>(HandleDtmAuditTrailEnd));
		}

		private void HandleDtmAuditTrail(object sender, DtmAuditTrailEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmAuditTrail(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmAuditTrailEventArgs>(HandleDtmAuditTrail));
		}

		private void HandleDtmDeviceTypeInfoChanged(object sender, DtmDeviceTypeInfoChangedEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmDeviceTypeInfoChanged(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmDeviceTypeInfoChangedEventArgs>(HandleDtmDeviceTypeInfoChanged));
		}

		private void HandleDtmDeviceDataListChanged(object sender, DtmDeviceDataListChangedEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmDeviceDataListChanged(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmDeviceDataListChangedEventArgs>(HandleDtmDeviceDataListChanged));
		}

		private void HandleDtmInstanceDataListChanged(object sender, DtmInstanceDataListChangedEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmInstanceDataListChanged(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmInstanceDataListChangedEventArgs>(HandleDtmInstanceDataListChanged));
		}

		private void HandleDtmChannelFunctionChanged(object sender, DtmChannelFunctionChangedEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmChannelFunctionChanged(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmChannelFunctionChangedEventArgs>(HandleDtmChannelFunctionChanged));
		}

		private void HandleDtmUploadFinished(object sender, DtmUploadFinishedEventArgs e)
		{
			Host.FdtUserInterface.UnlockApplication(Guid.Parse(DtmProxy.DtmId));
			OnDtmUploadFinished(e);
		}

		private void HandleDtmDownloadFinished(object sender, DtmDownloadFinishedEventArgs e)
		{
			Host.FdtUserInterface.UnlockApplication(Guid.Parse(DtmProxy.DtmId));
			OnDtmDownloadFinished(e);
		}

		private void HandleDtmFunctionChanged(object sender, DtmFunctionChangedEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmFunctionChanged(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmFunctionChangedEventArgs>(HandleDtmFunctionChanged));
		}

		private void HandleDtmLockChanged(object sender, DtmLockChangedEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmLockChanged(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmLockChangedEventArgs>(HandleDtmLockChanged));
		}

		private void HandleDtmParameterChanged(object sender, DtmParameterChangedEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmParameterChanged(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmParameterChangedEventArgs>(HandleDtmParameterChanged));
		}

		private void HandleDtmStateChanged(object sender, DtmStateEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmStateChanged(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmStateEventArgs>(HandleDtmStateChanged));
		}

		private void HandleDtmChanged(object sender, DtmChangedEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmChanged(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmChangedEventArgs>(HandleDtmChanged));
		}

		private void HandleDtmError(object sender, DtmErrorEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmError(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmErrorEventArgs>(HandleDtmError));
		}

		private void HandleDtmNavigation(object sender, DtmNavigationEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmNavigation(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmNavigationEventArgs>(HandleDtmNavigation));
		}

		private void HandleDtmFunctionFinished(object sender, DtmFunctionFinishedEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
				OnDtmFunctionFinished(e);
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmFunctionFinishedEventArgs>(HandleDtmFunctionFinished));
		}

		private void HandleDtmProgress(object sender, DtmProgressEventArgs e)
		{
			var args = new global::Fdt.OEMFDTContainer.Runtime.ProgressEventArgs(global::Fdt.OEMFDTContainer.Runtime.ProgressEventArgs.ProgressType.ParameterProgress, e.Progress, e.Message, e.Show);
			progressEventReceiver.HandleProgressEvent(sender, args);
			OnDtmProgress(e);
		}

		private void HandleDtmPrint(object sender, DtmPrintEventArgs e)
		{
			// Dispatch to UI thread if necessary
			if (Dispatcher.CurrentDispatcher.CheckAccess())
			{
				try
				{
					Print();
					OnDtmPrint(e);
				}
				catch (BaseException baseEx)
				{
					string message = LANLAVAN.BRAMENO.Exception.ExceptionHelper.BuildExceptionMessage(Resources.CouldNotPrintDtmInformation, baseEx);
					if (Logger.IsErrorEnabled)
						Logger.Error(message, baseEx);
				}
			}
			else
				Dispatcher.CurrentDispatcher.Invoke(new Action<object, DtmPrintEventArgs>(HandleDtmPrint));
		}

		/// <summary>
		/// Enables the Save and Restore command.
		/// </summary>
		private void EnableSaveRestore()
		{
			foreach (global::LANLAVAN.BRAMENO.ICommandItem command in FindCommands("Save_1EB24620-A882-4459-BDFE-9A93639BB432"))
			{
				global::LANLAVAN.BRAMENO.ICommandItem fdtCommand = command;
				fdtCommand.Enabled = true;
			}
			// Restore Command
			foreach (global::LANLAVAN.BRAMENO.ICommandItem command in FindCommands("Restore_AA6E90EA-F146-4A75-817E-E3C3D0E984BF"))
			{
				global::LANLAVAN.BRAMENO.ICommandItem fdtCommand = command;
				fdtCommand.Enabled = true;
				
				foreach (global::LANLAVAN.BRAMENO.ICommandItem childCommand in fdtCommand.ChildCommands)
				{
					childCommand.Enabled = true;
				}				
			}
		}

		/// <summary>
		/// Executes the function for the command.
		/// </summary>
		/// <param name="commanditem">The commanditem.</param>
		private ICommandResult ExecuteFunction(global::LANLAVAN.BRAMENO.ICommandItemBase commanditem)
		{
			try
			{
				if (dtmProxy != null)
				{
					ExecuteFunction(commanditem.State as FunctionItem);
					return new global::LANLAVAN.BRAMENO.Commands.CommandResult(true);
				}
				return new global::LANLAVAN.BRAMENO.Commands.CommandResult(false);
			}
			catch (BaseException bex)
			{
				string detail = LANLAVAN.BRAMENO.Exception.ExceptionHelper.BuildExceptionMessage(Resources.CouldNotExecuteFunction, bex);
				Host.UserInterface.DisplayMessage(detail, Resources.ExecuteFunction, global::LANLAVAN.BRAMENO.UI.MessageButton.Ok, global::LANLAVAN.BRAMENO.UI.MessageType.None);
				return new global::LANLAVAN.BRAMENO.Commands.CommandResult(null, bex);
			}
		}

		/// <summary>
		/// Fills the command provider.
		/// </summary>
		private void FillCommandProvider()
		{
			AddCommand("RemoveNode_5F576A3E-AF9C-42F7-98F5-1B0F6AC39414", 110,
				new TranslatableString("RemoveNodeCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("RemoveNodeCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				RemoveDtm);

			AddCommand("OpenDtm_707F70F9-9335-417A-ACBD-527241195960", 600,
				new TranslatableString("OpenDtmCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("OpenDtmCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				OpenDtm);

			ICommandItem cmd = AddCommand("DtmFunctions_A85324C0-A7A4-4065-AA7B-E92055FD75B9", 601,
				new TranslatableString("DtmFunctionsCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("DtmFunctionsCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				OpenDtm);

			ICommandItem container = cmd.AddCommand("FrameFunctions_456BCAD1-BC34-4182-A8A4-113BE668428C", 610,
				new TranslatableString("FrameFunctionsCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("FrameFunctionsCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				OpenDtm);

			container.AddCommand("ToggleOnline_ToggleOnline_117CA86E-EBBD-46FD-B650-7869D146CE34", 300,
				new TranslatableString("ToggleOnlineCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("ToggleOnlineCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				ToggleOnline);

			container.AddCommand("Upload_4096141B-DEA7-472F-BC52-A06C391C3DF0", 400,
				new TranslatableString("UploadCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("UploadCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				Upload);

			container.AddCommand("Download_51D8A477-6A58-41FD-A3B1-E242A9B12F1E", 410,
				new TranslatableString("DownloadCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("DownloadCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				Download);

			container.AddCommand("Save_1EB24620-A882-4459-BDFE-9A93639BB432", 500,
				new TranslatableString("SaveCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("SaveCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				Save);

			ICommandItem restore = container.AddCommand("Restore_AA6E90EA-F146-4A75-817E-E3C3D0E984BF", 510,
				new TranslatableString("RestoreCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("RestoreCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				Restore);

			restore.AddCommand("RestoreBrowse_5ED677D1-3F6F-4620-B797-AA7FCA7F9B24", 1,
				new TranslatableString("RestoreBrowseCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("RestoreBrowseCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				Restore);

			ICommandItem cmdPrint = cmd.AddCommand("Print_F824281F-71A4-4CBB-940A-139B1CB1D6EE", 11000,
				new TranslatableString("PrintCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("PrintCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				Print);

			cmdPrint.AddCommand("PrintSubCommand_5289C8BA-B3A9-4487-B3B5-56B69E8D0BF5", 100,
				new TranslatableString("PrintSubCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("PrintCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				Print);

			cmdPrint.AddCommand("UploadDocument_7F3AC8D0-FEC5-468C-8F34-6CB68C5C297E", 200,
				new TranslatableString("UploadDocumentCommandName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				new TranslatableString("UploadDocumentCommandTooltip", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly().FullName),
				UploadDocument);
		}

		private void HandleProgressItemChanged(object sender, EventArgs e)
		{
			OnProgressItemChanged();
		}
		#endregion Private Methods

		#endregion Methods

		#region Private (Event) Methods

		private void OnDtmAuditTrailStart(DtmAuditTrailStartEventArgs e)
		{
			// Forward the event
			var handler = DtmAuditTrailStart;
			if (handler != null)
				handler(this, new DtmAuditTrailStartEventArgs(this, e.DtmProxy));
		}

		private void OnDtmAuditTrailEnd(DtmAuditTrailEndEventArgs e)
		{
			// Forward the event
			var handler = DtmAuditTrailEnd;
			if (handler != null)
				handler(this, new DtmAuditTrailEndEventArgs(this, e.DtmProxy));
		}

		private void OnDtmAuditTrail(DtmAuditTrailEventArgs e)
		{
			// Forward the event
			var handler = DtmAuditTrail;
			if (handler != null)
				handler(this, new DtmAuditTrailEventArgs(this, e.DtmProxy, e.XmlLogEntry));
		}

		private void OnDtmChanged(DtmChangedEventArgs e)
		{
			// Forward the event
			var handler = DtmChanged;
			if (handler != null)
				handler(this, new DtmChangedEventArgs(this, e.DtmProxy));
		}

		private void OnDtmDeviceTypeInfoChanged(DtmDeviceTypeInfoChangedEventArgs e)
		{
			// Forward the event
			var handler = DtmDeviceTypeInfoChanged;
			if (handler != null)
				handler(this, new DtmDeviceTypeInfoChangedEventArgs(this, e.DtmProxy));
		}

		private void OnDtmDeviceDataListChanged(DtmDeviceDataListChangedEventArgs e)
		{
			// Forward the event
			var handler = DtmDeviceDataListChanged;
			if (handler != null)
				handler(this, new DtmDeviceDataListChangedEventArgs(this, e.DtmProxy));
		}

		private void OnDtmInstanceDataListChanged(DtmInstanceDataListChangedEventArgs e)
		{
			// Forward the event
			var handler = DtmInstanceDataListChanged;
			if (handler != null)
				handler(this, new DtmInstanceDataListChangedEventArgs(this, e.DtmProxy));
		}

		private void OnDtmChannelFunctionChanged(DtmChannelFunctionChangedEventArgs e)
		{
			// Forward the event
			var handler = DtmChannelFunctionChanged;
			if (handler != null)
				handler(this, new DtmChannelFunctionChangedEventArgs(this, e.DtmProxy, e.ChannelPath));
		}

		private void OnDtmDownloadFinished(DtmDownloadFinishedEventArgs e)
		{
			if (e.Success)
			{
				if (Logger.IsDebugEnabled)
				{
					string message = string.Format(
						CultureInfo.CurrentUICulture, 
						Properties.Resources.DownloadOfDtm_HasBeenSuccessful,
						e.DtmProxy.DtmId);
					Logger.Debug(message);
				}
				NetworkTopology.FdtContainer.Host.UserInterface.DisplayMessage(string.Format(CultureInfo.CurrentUICulture, Resources.DownloadOfDtm_HasBeenSuccessful, Name), Resources.Download, global::LANLAVAN.BRAMENO.UI.MessageButton.Ok, global::LANLAVAN.BRAMENO.UI.MessageType.Information);
			}
			else
			{
				if (Logger.IsWarnEnabled)
				{
					string message = string.Format(CultureInfo.CurrentUICulture, Resources.DownloadOfDtm_HasBeenUnsuccessful, e.DtmProxy.DtmId);
					Logger.Warn(message);
				}
				NetworkTopology.FdtContainer.Host.UserInterface.DisplayMessage(string.Format(CultureInfo.CurrentUICulture, Resources.DownloadOfDtm_HasBeenUnsuccessful, Name), Resources.Download, global::LANLAVAN.BRAMENO.UI.MessageButton.Ok, global::LANLAVAN.BRAMENO.UI.MessageType.Exclamation);
			}
			// Forward the event
			var handler = DtmDownloadFinished;
			if (handler != null)
				handler(this, new DtmDownloadFinishedEventArgs(this, e.DtmProxy, e.Success));
		}

		private void OnDtmFunctionChanged(DtmFunctionChangedEventArgs args)
		{
			if (Logger.IsDebugEnabled)
			{
				string message = string.Format(CultureInfo.CurrentUICulture, Resources.FunctionsOfDtm_HaveChanged, args.DtmProxy.DtmId);
				Logger.Debug(message);
			}
			UpdateDtmCommands();
            
            // Forward the event
			var handler = DtmFunctionChanged;
			if (handler != null)
                handler(this, new DtmFunctionChangedEventArgs(this, args.DtmProxy));
            
		}

		private void OnDtmFunctionFinished(DtmFunctionFinishedEventArgs e)
		{
			// Forward the event
			var handler = DtmFunctionFinished;
			if (handler != null)
				handler(this, new DtmFunctionFinishedEventArgs(this, e.DtmProxy, e.FunctionId, e.Success, e.FunctionResult));
		}

		private void OnDtmError(DtmErrorEventArgs e)
		{
			// Forward the event
			var handler = DtmError;
			if (handler != null)
				handler(this, new DtmErrorEventArgs(this, e.DtmProxy, e.Message));
		}

		private void OnDtmLockChanged(DtmLockChangedEventArgs e)
		{
			// Forward the event
			var handler = DtmLockChanged;
			if (handler != null)
				handler(this, new DtmLockChangedEventArgs(this, e.DtmProxy, e.Locked, e.LockedByUser));
		}

		#endregion Private (Event) Methods
	}
}
