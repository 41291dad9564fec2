namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Permissions;
    using System.Threading;

    using LANLAVAN.BRAMENO.Commands;
    using LANLAVAN.BRAMENO.Exception;
    using LANLAVAN.BRAMENO.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.EventArguments;
    using LANLAVAN.BRAMENO.Fdt.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.Fdt.Services;
    using LANLAVAN.BRAMENO.UI;

    using global::Fdt.Dtm;
    using global::Fdt.Dtm.Functions;
    using global::Fdt.Dtm.Services;

    using log4net;
    
    using MessageButton = LANLAVAN.BRAMENO.UI.MessageButton;

    /// <summary>
    /// Network topology node which makes the DTM data available.
    /// </summary>
    public partial class FdtNetworkTopologyNodeDtm : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeDtm
    {
        /// <summary>
        /// Called when DTM navigation has been performed.
        /// </summary>
        /// <param name="e">Instance containing the event data.</param>
        private void OnDtmNavigation(DtmNavigationEventArgs e)
        {
            // Taking a local copy before the null check means a handler removed on another thread
            // between the check and the call cannot cause a call on null.
            EventHandler<DtmNavigationEventArgs> eventCopy = this.dtmNavigation;
            if (eventCopy != null)
            {
                // The event is raised again with this node as the source, so subscribers see the
                // node and not the DTM proxy as the origin.
                eventCopy(this, new DtmNavigationEventArgs(this, e.DtmProxy));
            }
        }

        /// <summary>
        /// Called when DTM parameter has changed.
        /// </summary>
        /// <param name="e">Instance containing the event data.</param>
        private void OnDtmParameterChanged(DtmParameterChangedEventArgs e)
        {
            EventHandler<DtmParameterChangedEventArgs> eventCopy = this.dtmParameterChanged;
            if (eventCopy != null)
            {
                eventCopy(this, new DtmParameterChangedEventArgs(this, e.DtmProxy));
            }
        }

        /// <summary>
        /// Called when DTM print has been performed.
        /// </summary>
        /// <param name="e">Instance containing the event data.</param>
        private void OnDtmPrint(DtmPrintEventArgs e)
        {
            EventHandler<DtmPrintEventArgs> eventCopy = this.dtmPrint;
            if (eventCopy != null)
            {
                eventCopy(this, new DtmPrintEventArgs(this, e.DtmProxy, e.FunctionId));
            }
        }

        /// <summary>
        /// Called when progress of DTM has changed.
        /// </summary>
        /// <param name="dtmProgressEventArgs">The <see cref="LANLAVAN.BRAMENO.Fdt.EventArguments.DtmProgressEventArgs"/> instance containing the event data.</param>
        private void OnDtmProgress(DtmProgressEventArgs dtmProgressEventArgs)
        {
            if (Logger.IsDebugEnabled)
            {
                // The message is formatted only when debug logging is enabled, to avoid the cost
                // otherwise.
                var debugMessage = string.Format(CultureInfo.CurrentUICulture, Resources.ProgressOfDtm_HasChanged_Percentage, dtmProgressEventArgs.DtmProxy.DtmId, dtmProgressEventArgs.Progress);
                Logger.Debug(debugMessage);
            }

            EventHandler<DtmProgressEventArgs> eventCopy = this.dtmProgress;
            if (eventCopy != null)
            {
                eventCopy(this, new DtmProgressEventArgs(this, dtmProgressEventArgs.DtmProxy, dtmProgressEventArgs.Progress, dtmProgressEventArgs.Message, dtmProgressEventArgs.Show));
            }
        }

        /// <summary>
        /// Called when DTM state has changed.
        /// </summary>
        /// <param name="e">Instance containing the event data.</param>
        private void OnDtmStateChanged(DtmStateEventArgs e)
        {
            if (Logger.IsDebugEnabled)
            {
                var debugMessage = string.Format(CultureInfo.CurrentUICulture, Resources.StateOfDtmNetworkTopologyNode_HasChangedTo_, e.DtmProxy.DtmId, e.NewDtmState);
                Logger.Debug(debugMessage);
            }

            // The online state is read once, so every toggle command gets the same checked value
            // even if the state changes during the loop.
            var isOnline = this.IsOnline;
            // This id has to match the id under which the toggle-online commands are registered,
            // or their check marks never follow the state.
            var toggleOnlineCommands = this.FindCommands("ToggleOnline_ToggleOnline_117CA86E-EBBD-46FD-B650-7869D146CE34");
            foreach (var toggleOnlineCommand in toggleOnlineCommands)
            {
                toggleOnlineCommand.Checked = isOnline;
            }

            // Update commands when connection was established.
            if (e.NewDtmState != DtmState.Disconnected)
            {
                this.UpdateDtmCommands();
            }

            EventHandler<DtmStateEventArgs> eventCopy = this.dtmStateChanged;
            if (eventCopy != null)
            {
                eventCopy(this, new DtmStateEventArgs(this, e.DtmProxy, e.NewDtmState));
            }
        }

        /// <summary>
        /// Called when uploading the linked device specific information into the DTM has been finished.
        /// </summary>
        /// <param name="e">Instance containing the event data.</param>
        private void OnDtmUploadFinished(DtmUploadFinishedEventArgs e)
        {
            if (e.Success)
            {
                if (Logger.IsDebugEnabled)
                {
                    var debugMessage = string.Format(CultureInfo.CurrentUICulture, Resources.UploadOfDtm_HasBeenSuccessful, e.DtmProxy.DtmId);
                    Logger.Debug(debugMessage);
                }

                // The log uses the DTM id, while the user message uses the node name.
                NetworkTopology.FdtContainer.Host.UserInterface.DisplayMessage(string.Format(CultureInfo.CurrentUICulture, Resources.UploadOfDtm_HasBeenSuccessful, this.Name), Resources.Upload, MessageButton.OK, MessageType.Information);
            }
            else
            {
                if (Logger.IsWarnEnabled)
                {
                    var warnMessage = string.Format(CultureInfo.CurrentUICulture, Resources.UploadOfDtm_HasBeenUnsuccessful, e.DtmProxy.DtmId);
                    Logger.Warn(warnMessage);
                }

                NetworkTopology.FdtContainer.Host.UserInterface.DisplayMessage(string.Format(CultureInfo.CurrentUICulture, Resources.UploadOfDtm_HasBeenUnsuccessful, this.Name), Resources.Upload, MessageButton.OK, MessageType.Warning);
            }

            // The handlers are read before SaveDtm runs, so a subscriber added or removed during
            // the save does not change who gets this notification. Save subscribes its own handler
            // only for the span of its wait, so that handler must still be attached when this copy
            // is taken.
            var dtmUploadFinishedCopy = this.dtmUploadFinished;

            // Save DTM data
            SaveDtm();

            // Send finished to main thread waiting in save method due to AskForUploadBeforeSavingDtmData().
            if (dtmUploadFinishedCopy != null)
            {
                dtmUploadFinishedCopy(this, new DtmUploadFinishedEventArgs(this, e.DtmProxy, e.Success));
            }
        }

        /// <summary>
        /// Called when the progress item has changed.
        /// </summary>
        private void OnProgressItemChanged()
        {
            if (Logger.IsDebugEnabled)
            {
                var debugMessage = string.Format(CultureInfo.CurrentUICulture, Resources.TheProgressItemOfDtmNetworkTopologyNode_HasChanged, this.DtmId);
                Logger.Debug(debugMessage);
            }

            // Forward the event
            var eventCopy = this.progressItemChanged;
            if (eventCopy != null)
            {
                eventCopy(this, new EventArgs());
            }
        }

        /// <summary>
        /// Opens the document.
        /// </summary>
        /// <param name="commanditem">The <see cref="ICommandItemBase" /> instance containing the command data.</param>
        /// <returns>
        /// The result of the command.
        /// </returns>
        private ICommandResult OpenDocument(ICommandItemBase commanditem)
        {
            try
            {
                var result = false;
                // State that is not a DocumentFunction results in CommandResult(false) and no
                // message.
                var documentFunction = commanditem.State as DocumentFunction;
                if (documentFunction != null)
                {
                    result = OpenDocument(documentFunction.Document.PathOrUrl);
                }

                return new CommandResult(result);
            }
            catch (BaseException ex)
            {
                var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotOpenDocument, ex);
                Host.UserInterface.DisplayMessage(exceptionMessage, Resources.OpenDocument, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Opens the GUI of the DTM.
        /// </summary>
        /// <param name="commandItem">The <see cref="ICommandItemBase" /> instance containing the command data.</param>
        /// <returns>
        /// The result of the command.
        /// </returns>
        private ICommandResult OpenDtm(ICommandItemBase commandItem)
        {
            try
            {
                var result = this.OpenGui();
                return new CommandResult(result, this);
            }
            catch (BaseException ex)
            {
                var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotOpenDtmGui, ex);
                Host.UserInterface.DisplayMessage(exceptionMessage, Resources.OpenDtmGui, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Prints the DTM details.
        /// </summary>
        /// <param name="commandItem">The <see cref="ICommandItemBase" /> instance containing the command data.</param>
        /// <returns>
        /// The result of the command.
        /// </returns>
        private ICommandResult Print(ICommandItemBase commandItem)
        {
            try
            {
                return new CommandResult(true, this.Print());
            }
            catch (BaseException ex)
            {
                var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotPrintDtmInformation, ex);
                Host.UserInterface.DisplayMessage(exceptionMessage, Resources.PrintDtmInformation, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Uploads the device information.xml.
        /// </summary>
        /// <param name="commandItem">The <see cref="ICommandItemBase" /> instance containing the command data.</param>
        /// <returns>
        /// The result of the command.
        /// </returns>
        private ICommandResult UploadDocument(ICommandItemBase commandItem)
        {
            try
            {
                return new CommandResult(true, this.UploadDocument());
            }
            catch (BaseException ex)
            {
                var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotUploadTheDeviceInformationXml, ex);
                Host.UserInterface.DisplayMessage(exceptionMessage, Resources.PrintDtmInformation, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Removes the DTM.
        /// </summary>
        /// <param name="commandItem">The <see cref="ICommandItemBase" /> instance containing the command data.</param>
        /// <returns>
        /// The result of the command.
        /// </returns>
        private ICommandResult RemoveDtm(ICommandItemBase commandItem)
        {
            try
            {
                // The first removal attempt runs unforced. If it fails with a BaseException, the
                // user is asked whether to retry in forced mode.
                this.Remove(true, true, false);
                return new CommandResult(true, (object)null);
            }
            catch (BaseException ex)
            {
                var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.WouldYouLikeToRemoveTheDtmInForcedMode, ex);
                if (Host.UserInterface.DisplayMessage(exceptionMessage, Resources.RemoveDtm, MessageButton.YesNo, MessageType.Question) == ResultMessage.Yes)
                {
                    try
                    {
                        // In the forced retry, the first and third flags are reversed compared
                        // with the normal attempt.
                        this.Remove(false, true, true);
                        return new CommandResult(true, (object)null);
                    }
                    catch (BaseException ommitedException)
                    {
                        exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotRemoveDtmInForcedMode, ommitedException);
                        Host.UserInterface.DisplayMessage(exceptionMessage, Resources.RemoveDtm, MessageButton.OK, MessageType.Information);
                        return new CommandResult(null, ommitedException);
                    }
                }

                // Answering No returns the original exception as the command result.
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Handles the restore process as described for FDT 1.2 (method Restore performs all tasks).
        /// </summary>
        /// <exception cref="FdtException">If operation fails.</exception>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Uncommented above.")]
        private bool Restore()
        {
            try
            {
                // Disabling save and restore keeps the two operations from running at the same
                // time. The outer finally enables them again on every path.
                this.DisableSaveRestore();

                //// Get parameters for already loaded DTM or defaults
                var initialDirectory = this.DefaultDtmInstanceDataPath;

                //// Create FC dataset file filter
                var filter = this.CreateDtmFilterParameter();

                //// Create the FC DTM file compare service
                var fcDtmFileCompareServiceAgent = new FcDtmFileCompareServiceAgent();

                //// Show the dialog
                var fileDialogResult = this.Host.FdtUserInterface.DisplayFcDtmFileBrowserDialog(initialDirectory, filter, fcDtmFileCompareServiceAgent);
                try
                {
                    switch (fileDialogResult.ResultMessage)
                    {
                        case ResultMessage.Open:
                            //// If always show is set then skip question
                            if (this.AssignedDtmDeviceType != null && this.AssignedDtmDeviceType.AlwaysShowOfflineFunctions == "1")
                            {
                                return this.RestoreFile(fileDialogResult.FileInfo);
                            }

                            var question = string.Format(CultureInfo.CurrentUICulture, Resources.DoYouReallyWantToRestoreTheDtmDataSet_, fileDialogResult.FileInfo.Name);
                            // Button2 is the default, so pressing Enter does not confirm
                            // overwriting the DTM data.
                            var result = this.Host.UserInterface.DisplayMessage(question, Resources.RestoreDtmData, MessageButton.YesNo, MessageType.Question, DefaultMessageButton.Button2);
                            if (result == ResultMessage.Yes)
                            {
                                return this.RestoreFile(fileDialogResult.FileInfo);
                            }

                            return false;

                        // Choosing upload hands the whole flow to the host with the same directory
                        // and filter. The file picked in this dialog is not restored here.
                        case ResultMessage.UploadFromDevice:

                            // In case of upload after reading the file (manual selection in file select dialog) only the file is used for upload.
                            return this.Host.FdtUserInterface.HandleRestoreCommand(initialDirectory, filter, this);
                    }

                    // A cancelled dialog, or any other result, returns false without an error.
                    return false;
                }
                catch (Exception ex)
                {
                    throw new FdtException(Resources.CouldNotRestoreTheDtmDataset, ex);
                }
            }
            finally
            {
                this.EnableSaveRestore();
            }
        }

        /// <summary>
        /// Restores the DTM.
        /// </summary>
        /// <remarks>Using restore, setting parameters without device connection. The same as Upload but without device.</remarks>
        /// <param name="commandItem">The <see cref="LANLAVAN.BRAMENO.ICommandItemBase" /> instance containing the command data.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Uncommented above.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "commandItem", Justification = "Uncommented above.")]
        private ICommandResult Restore(ICommandItemBase commandItem)
        {
            try
            {
                return new CommandResult(this.Restore(), this);
            }
            catch (BaseException ex)
            {
                var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotRestoreDtm, ex);
                this.Host.UserInterface.DisplayMessage(exceptionMessage, Resources.RestoreDtm, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Restores the DTM with a given file.
        /// </summary>
        /// <param name="fileInfo">The file containing the DTM data.</param>
        private bool RestoreFile(FileInfo fileInfo)
        {
            using (this.Host.UserInterface.CreateBusyIndicator())
            {
                //// Show information that other things for the GUI are blocked
                var lockId = this.Host.FdtUserInterface.LockApplication(Resources.PleaseDoNotPressAnyButtonUntilRestoreHasBeenCompleted);
                try
                {
                    //// Wait a little bit of time to make sure that the MessageBox can be drawn before main thread is blocked due to restore
                    using (var autoResetEvent = new AutoResetEvent(false))
                    {
                        this.Host.UserInterface.WaitForEventAndDoEvents(autoResetEvent, TimeSpan.FromMilliseconds(50));
                    }

                    // A false result from the load falls through to return false, and the
                    // application is still unlocked.
                    if (this.Host.FdtProjectManager.LoadDtmDataSetFromFile(this, fileInfo))
                    {
                        //// STEP FDT1.2: When DtmDataSet access was successful the state becomes normal and UploadFinishedEvent is thrown
                        return true;
                    }
                }
                finally
                {
                    //// Back to normal - enable GUI again
                    this.Host.FdtUserInterface.UnlockApplication(lockId);
                }

                return false;
            }
        }

        /// <summary>
        /// Handles the save process as described for FDT 1.2 (method Save performs all tasks).
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Uncommented above.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        private bool Save()
        {
            try
            {
                this.DisableSaveRestore();

                //// STEP FDT1.2.1: Ask user whether to upload from device before saving (only for DTMs offering this support - here for all given to dialog must have this support, FDT1.2.2 is NOT used)
                var resultMessage = this.Host.FdtUserInterface.AskForUploadBeforeSavingDtmData(this);

                if (resultMessage == ResultMessage.Yes)
                {
                    //// STEP FDT1.2.3: Start upload process of DTM
                    this.FdtContainer.Host.UserInterface.DisplayMessage(Resources.UploadingDataFromDeviceInOrderToSaveDtmDataSet, Resources.SaveDtm, MessageButton.OK, MessageType.Information, DefaultMessageButton.Button4);

                    //// Upload
                    this.uploadBeforeSaveFinished.Reset();
                    this.uploadBeforeSaveSucess = false;
                    // The handler is attached before Upload is called, so a finished event raised
                    // quickly, even synchronously, is still caught. The finally block below always
                    // detaches it, so repeated saves never stack handlers.
                    this.DtmUploadFinished += this.DtmUploadBeforeSaveFinished;
                    try
                    {
                        try
                        {
                            //// Wait for finished (an upload that could not start sends no finished event)
                            if (this.Upload() && !this.Host.UserInterface.WaitForEventAndDoEvents(this.uploadBeforeSaveFinished, TimeSpan.FromMinutes(10)))
                            {
                                //// STEP FDT1.2.5: wait until DtmUploadFinished-event is sent by the DTM (Timeout to cancel save anyway)
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug(Resources.TimeoutDuringUploadBeforeSavingDtmData);
                                }

                                return false;
                            }

                            // The flag is only checked after the wait was signalled, so it holds
                            // the result of this upload and not a default value.
                            if (!this.uploadBeforeSaveSucess)
                            {
                                //// STEP FDT1.2.6: If upload was not successful ask whether to save anyway
                                var result = this.Host.FdtUserInterface.AskForSaveAnywayAlthoughUploadHasFailed();
                                if (result == ResultMessage.No)
                                {
                                    return false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.DataCanNotBeUploadedFromDevice, ex);
                            this.Host.UserInterface.DisplayMessage(exceptionMessage, Resources.SaveDeviceData, MessageButton.OK, MessageType.Information, DefaultMessageButton.Button4);

                            // Stop processing of Save if Upload failed
                            return false;
                        }
                    }
                    finally
                    {
                        this.DtmUploadFinished -= this.DtmUploadBeforeSaveFinished;
                    }
                }

                //// STEP FDT1.2.7: Normal save handling (standard FC DTM implementation) - Save to local file
                if (resultMessage == ResultMessage.Yes || resultMessage == ResultMessage.No)
                {
                    //// Finally save the DTM
                    this.SaveDtm();

                    //// Get parameters for already loaded DTM or defaults
                    var initialDirectory = this.DefaultDtmInstanceDataPath;
                    var fileName = this.DefaultDtmInstanceDataFileName;

                    //// Show the dialog
                    var fileDialogResult = this.Host.FdtUserInterface.DisplaySaveFileDialog(initialDirectory, fileName, ".dcdtm", "Dtm Data (.dcdtm)|*.dcdtm");
                    switch (fileDialogResult.ResultMessage)
                    {
                        case ResultMessage.Save:
                            var isSaved = this.Host.FdtProjectManager.WriteDtmDataSetToFile(this, fileDialogResult.FileInfo);
                            if (isSaved)
                            {
                                var message = string.Format(CultureInfo.CurrentUICulture, Resources.DtmDatasetHasBeenSaved, fileDialogResult.FileInfo.FullName);
                                this.FdtContainer.Host.UserInterface.DisplayMessage(message, Resources.SaveDtm, MessageButton.OK, MessageType.Information, DefaultMessageButton.Button4);
                            }
                            else
                            {
                                this.FdtContainer.Host.UserInterface.DisplayMessage(Resources.CouldNotSaveDtm, Resources.SaveDtm, MessageButton.OK, MessageType.Error);
                            }

                            //// Restore buttons needs to be updated because same method as for state change is used and state doe not change.
                            this.RefreshRestoreCommands();

                            return isSaved;
                        default:
                            return false;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new FdtException(Resources.CouldNotSaveDtm, ex);
            }
            finally
            {
                // Save and restore are enabled again on every path, including early returns and
                // exceptions, because they were disabled at the top.
                this.EnableSaveRestore();
            }
        }

        /// <summary>
        /// Saves the DTM data.
        /// </summary>
        /// <param name="commandItem">The <see cref="LANLAVAN.BRAMENO.ICommandItemBase" /> instance containing the command data.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "commandItem", Justification = "Uncommented above.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Uncommented above.")]
        private ICommandResult Save(ICommandItemBase commandItem)
        {
            try
            {
                return new CommandResult(this.Save(), this);
            }
            catch (BaseException ex)
            {
                var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotSaveDtm, ex);
                this.Host.UserInterface.DisplayMessage(exceptionMessage, Resources.SaveDtm, MessageButton.OK, MessageType.Error);
                return new CommandResult(null, ex);
            }
        }

        /// <summary>
        /// Selects the one channel to be used for the online connection.
        /// </summary>
        /// <returns>
        /// Selected channel, otherwise <c>null</c>.
        /// </returns>
        private IFdtNetworkTopologyNodeCommChannel SelectOneChannel()
        {
            // The channels are copied into a read-only collection, so the dialog cannot change the
            // node's channel list.
            SelectSingleCommChannelResult result = Host.FdtUserInterface.SelectSingleCommChannel(Resources.SelectChannel, new ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel>(this.CommChannels.ToArray()), MessageButton.OKCancel, DefaultMessageButton.Button4);
            if (result.ResultMessage == ResultMessage.OK)
            {
                return result.SelectedItem;
            }

            // Null stands for a cancelled selection, meaning anything other than OK.
            return null;
        }

        /// <summary>
        /// Toggles the online state of DTM.
        /// </summary>
        /// <param name="commandItem">The <see cref="LANLAVAN.BRAMENO.ICommandItemBase" /> instance containing the command data.</param>
        /// <returns>The result of the command</returns>
        private ICommandResult ToggleOnline(ICommandItemBase commandItem)
        {
            //// Toggle online state
            if (this.IsOnline)
            {
                try
                {
                    // An ordinary offline attempt comes first. Going offline forcibly only happens
                    // if the user confirms after it fails.
                    this.GoOffline(false);
                }
                catch (BaseException ex)
                {
                    var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotGoOfflineWouldYouLikeToForceGoingOffline, ex);
                    if (this.Host.UserInterface.DisplayMessage(exceptionMessage, Resources.ToggleOnlineCommandName, MessageButton.YesNo, MessageType.Question) == ResultMessage.Yes)
                    {
                        try
                        {
                            this.GoOffline(true);
                        }
                        catch (BaseException forceOfflineFailedException)
                        {
                            exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotGoOffline, forceOfflineFailedException);
                            Host.UserInterface.DisplayMessage(exceptionMessage, Resources.ToggleOnlineCommandName, MessageButton.OK, MessageType.Information);
                            return new CommandResult(null, forceOfflineFailedException);
                        }
                    }

                    return new CommandResult(null, ex);
                }
            }
            else
            {
                try
                {
                    // Hard coded to GatewayConnectDirect at the moment.
                    this.GoOnline(ConnectMode.GatewayConnectDirect);
                    if (this.IsOnline)
                    {
                        this.UpdateOnlineDeviceInformation();
                    }
                }
                catch (BaseException ex)
                {
                    var exceptionMessage = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotGoOnline, ex);
                    Host.UserInterface.DisplayMessage(exceptionMessage, Resources.ToggleOnlineCommandName, MessageButton.OK, MessageType.Information);
                    return new CommandResult(null, ex);
                }
            }

            // Success returns this node as the command value.
            return new CommandResult(true, this);
        }
    }
}
