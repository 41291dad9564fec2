// Stand-in for the frame's WPF user interface LANLAVAN.BRAMENO.Fdt.UI.Wpf.FdtUIHost (DTM windows and
// dialogs, the container's questions, print output), which does not run here. Text mode: each
// question prints its choices to standard output and reads the answer line from standard input; print
// output goes to a file whose path is printed; DTM windows and dialogs are reported as printed lines.
// Compiled into the main assembly, since FdtContainerHost creates it by this name.
namespace LANLAVAN.BRAMENO.Fdt.UI.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using LANLAVAN.BRAMENO.Fdt.Scanning;
    using LANLAVAN.BRAMENO.UI;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// The container's user interface in text mode.
    /// </summary>
    [CLSCompliant(false)]
    public class FdtUIHost : IFdtUIHost
    {
        private readonly IFdtContainerHost host;

        /// <summary>
        /// Holds the ids of open locks, shared as a monitor by LockApplication, UnlockApplication
        /// and WaitWhileLocked. Adding the same id twice leaves one entry, so one unlock releases
        /// it.
        /// </summary>
        private readonly HashSet<Guid> locks = new HashSet<Guid>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtUIHost"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        public FdtUIHost(IFdtContainerHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Gets or sets the folder print output is written to; the temp folder when not set.
        /// </summary>
        public static string OutputDirectory { get; set; }

        /// <inheritdoc/>
        public ResultMessage AskForDownloadAfterRestoreDtmData(IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm)
        {
            return AskYesNo(string.Format(CultureInfo.InvariantCulture, "Download the restored data set of '{0}' to the device?", fdtNetworkTopologyNodeDtm.Name));
        }

        /// <inheritdoc/>
        public ResultMessage AskForSaveAnywayAlthoughUploadHasFailed()
        {
            return AskYesNo("The upload failed. Save the data set anyway?");
        }

        /// <inheritdoc/>
        public ResultMessage AskForUploadBeforeSavingDtmData(IFdtNetworkTopologyNodeDtm dtmNode)
        {
            return AskYesNo(string.Format(CultureInfo.InvariantCulture, "Upload the data of '{0}' from the device before saving?", dtmNode.Name));
        }

        /// <inheritdoc/>
        public IEnvironmentDialog OpenDialog(string dtmId, string caption, bool captionIsApplicationId, bool sizable, IEnvironmentWindowCallback callback)
        {
            Console.Out.WriteLine("[dialog opened] DTM {0}: {1}", dtmId, caption);
            return new TextWindow();
        }

        /// <inheritdoc/>
        public IEnvironmentWindow OpenWindow(string dtmId, string caption, string functionId, bool isDefaultOfflineWindow, bool isDefaultOnlineWindow, bool captionIsApplicationId, bool sizable, IEnvironmentWindowCallback callback)
        {
            Console.Out.WriteLine("[window opened] DTM {0}: {1} (function {2})", dtmId, caption, functionId);
            return new TextWindow();
        }

        /// <inheritdoc/>
        public void OpenDtmHost(IFdtNetworkTopologyNodeDtm dtmNode)
        {
            Console.Out.WriteLine("[DTM host opened] {0}", dtmNode.Name);
        }

        /// <inheritdoc/>
        public void CloseDtmHost(IFdtNetworkTopologyNodeDtm dtmNode)
        {
            Console.Out.WriteLine("[DTM host closed] {0}", dtmNode.Name);
        }

        /// <inheritdoc/>
        public SelectSingleDtmDeviceTypeResult SelectSingleDtmDeviceType(string title, ReadOnlyCollection<IDtmDeviceTypeInfo> dtmDeviceTypes, MessageButton buttons, DefaultMessageButton defaultButton = DefaultMessageButton.Default)
        {
            var index = AskIndex(title, dtmDeviceTypes.Select(t => string.Format(CultureInfo.InvariantCulture, "{0} ({1}, {2})", t.Name, t.Vendor == null ? string.Empty : t.Vendor.Name, t.Version)).ToList());
            // AskIndex returns -1 on cancel, and that maps to Cancel with no device type.
            return index < 0 ? new SelectSingleDtmDeviceTypeResult(ResultMessage.Cancel, null) : new SelectSingleDtmDeviceTypeResult(ResultMessage.OK, dtmDeviceTypes[index]);
        }

        /// <inheritdoc/>
        public SelectMultipleReportsResult SelectReports(string title, IPrintNode printNode, ReadOnlyCollection<global::Fdt.Dtm.Reporting.ReportItem> allReports, ReadOnlyCollection<global::Fdt.Dtm.Reporting.ReportItem> preselectedReports, MessageButton buttons, DefaultMessageButton defaultButton)
        {
            var chosen = AskIndices(title, allReports.Select(r => r.Label).ToList(), allReports.Select(preselectedReports.Contains).ToList());
            return chosen == null ? new SelectMultipleReportsResult(ResultMessage.Cancel, null) : new SelectMultipleReportsResult(ResultMessage.OK, chosen.Select(i => allReports[i]).ToList());
        }

        /// <inheritdoc/>
        public SelectMultipleCommChannelResult SelectCommChannels(string text, ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel> commChannels, ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel> preselectedCommChannels, MessageButton buttons, DefaultMessageButton defaultButton)
        {
            var chosen = AskIndices(text, commChannels.Select(c => c.Name).ToList(), commChannels.Select(preselectedCommChannels.Contains).ToList());
            return chosen == null ? new SelectMultipleCommChannelResult(ResultMessage.Cancel, null) : new SelectMultipleCommChannelResult(ResultMessage.OK, new ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel>(chosen.Select(i => commChannels[i]).ToList()));
        }

        /// <inheritdoc/>
        public SelectSingleCommChannelResult SelectSingleCommChannel(string text, ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel> commChannels, MessageButton buttons, DefaultMessageButton defaultButton)
        {
            var index = AskIndex(text, commChannels.Select(c => c.Name).ToList());
            return index < 0 ? new SelectSingleCommChannelResult(ResultMessage.Cancel, null) : new SelectSingleCommChannelResult(ResultMessage.OK, commChannels[index]);
        }

        /// <inheritdoc/>
        public void ProcessScanResult(IScanTaskItem scanTaskItem)
        {
            var scanTask = scanTaskItem as ScanTaskItem;
            if (scanTask == null)
            {
                return;
            }

            Console.Out.WriteLine("Scan result: {0} device(s)", scanTask.ScanResultItems.Count);
            foreach (var item in scanTask.ScanResultItems)
            {
                var resultItem = item as ScanResultItem;
                var state = resultItem == null ? null : resultItem.State as ScanResultItemState;
                Console.Out.WriteLine("  {0} '{1}' on {2}: {3}", item.Address, item.DeviceTag, item.CommChannel == null ? string.Empty : item.CommChannel.Name, state == null ? string.Empty : state.Text);
                // Items without a ScanResultItemState, silent items and items without actions are
                // only printed. For the others, a cancelled question keeps the action already
                // selected.
                if (state == null || item.Silent || state.AvailableActions.Count == 0)
                {
                    continue;
                }

                var actions = state.AvailableActions;
                var index = AskIndex("Action for " + item.Address, actions.Select(a => a.Text).ToList(), actions.IndexOf(state.SelectedAction));
                if (index >= 0)
                {
                    state.SelectedAction = actions[index];
                }
            }

            // The selected actions run after every item has been handled, even when no question
            // was asked.
            scanTask.PerformAllActions();
        }

        /// <inheritdoc/>
        public Guid LockApplication(string message)
        {
            return this.LockApplication(message, Guid.NewGuid());
        }

        /// <inheritdoc/>
        public Guid LockApplication(string text, Guid lockId)
        {
            if (!string.IsNullOrEmpty(text))
            {
                Console.Out.WriteLine("[busy] {0}", text);
            }

            lock (this.locks)
            {
                this.locks.Add(lockId);
            }

            return lockId;
        }

        /// <inheritdoc/>
        public void UnlockApplication(Guid lockId)
        {
            lock (this.locks)
            {
                this.locks.Remove(lockId);
                System.Threading.Monitor.PulseAll(this.locks);
            }
        }

        /// <summary>
        /// Waits until the application is no longer locked (by a running task), at most for a time;
        /// the frame reads its next command only then.
        /// </summary>
        /// <param name="timeout">The longest wait.</param>
        /// <returns>True when unlocked.</returns>
        public bool WaitWhileLocked(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            lock (this.locks)
            {
                while (this.locks.Count > 0)
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                    {
                        return false;
                    }

                    // Monitor.Wait releases the set while waiting and wakes on PulseAll from
                    // UnlockApplication. The time left is recomputed on each pass, so the whole
                    // wait stays within the timeout.
                    System.Threading.Monitor.Wait(this.locks, left);
                }
            }

            return true;
        }

        /// <inheritdoc/>
        public void ProcessPrintOutput(string html)
        {
            var directory = OutputDirectory ?? Path.Combine(Path.GetTempPath(), "fdt-output");
            Directory.CreateDirectory(directory);
            var path = Path.Combine(directory, "print-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + ".html");
            File.WriteAllText(path, html);
            Console.Out.WriteLine("Print output written to {0}", path);
        }

        /// <inheritdoc/>
        public FileDialogResult DisplayFcDtmFileBrowserDialog(DirectoryInfo initialDirectory, FcDtmFilterParameter filterParameter, IFcDtmFileCompareService fileCompareService)
        {
            var files = initialDirectory != null && initialDirectory.Exists
                ? initialDirectory.GetFiles("*.dcdtm").Where(f => fileCompareService == null || fileCompareService.FileMatchesDtm(filterParameter, f.FullName)).ToList()
                : new List<FileInfo>();
            var choices = files.Select(f => f.Name).ToList();
            // The extra last choice has the index files.Count. Picking it gives UploadFromDevice,
            // and any lower index gives the file at that position.
            choices.Add("Upload from the device");
            var index = AskIndex("Data set to restore (from " + (initialDirectory == null ? "-" : initialDirectory.FullName) + ")", choices);
            if (index < 0)
            {
                return new FileDialogResult(ResultMessage.Cancel, null);
            }

            return index == files.Count ? new FileDialogResult(ResultMessage.UploadFromDevice, null) : new FileDialogResult(ResultMessage.Open, files[index]);
        }

        /// <inheritdoc/>
        public FileDialogResult DisplaySaveFileDialog(DirectoryInfo initialDirectory, string fileName, string defaultExtension, string filter)
        {
            var proposed = Path.Combine(initialDirectory == null ? Directory.GetCurrentDirectory() : initialDirectory.FullName, fileName ?? string.Empty);
            Console.Out.WriteLine("Save to file [{0}] ({1}; '-' cancels):", proposed, filter);
            var answer = ReadAnswer();
            if (answer == "-")
            {
                return new FileDialogResult(ResultMessage.Cancel, null);
            }

            // Both an empty line and the end of input take the proposed path. An extension is
            // appended only when the path has none, so "data" with ".dcdtm" gives "data.dcdtm".
            var path = string.IsNullOrEmpty(answer) ? proposed : answer;
            if (string.IsNullOrEmpty(Path.GetExtension(path)))
            {
                path += defaultExtension;
            }

            return new FileDialogResult(ResultMessage.Save, new FileInfo(path));
        }

        /// <inheritdoc/>
        public bool HandleRestoreCommand(DirectoryInfo initialDirectory, FcDtmFilterParameter filterParameter, IFdtNetworkTopologyNodeDtm dtmNode)
        {
            var result = this.DisplayFcDtmFileBrowserDialog(initialDirectory, filterParameter, new LANLAVAN.BRAMENO.Fdt.Services.FcDtmFileCompareServiceAgent());
            // A data set is loaded only when a file was chosen. Cancel and UploadFromDevice both
            // return false without loading.
            return result.ResultMessage == ResultMessage.Open && this.host.FdtProjectManager.LoadDtmDataSetFromFile(dtmNode, result.FileInfo);
        }

        /// <summary>
        /// Reads one answer line; null at the end of the input.
        /// </summary>
        private static string ReadAnswer()
        {
            var line = Console.In.ReadLine();
            return line == null ? null : line.Trim();
        }

        private static ResultMessage AskYesNo(string question)
        {
            Console.Out.WriteLine("{0} [y/n]", question);
            var answer = ReadAnswer();
            // Any answer starting with "y" counts as Yes. Any other text, an empty line or the end
            // of input gives No.
            return answer != null && answer.StartsWith("y", StringComparison.OrdinalIgnoreCase) ? ResultMessage.Yes : ResultMessage.No;
        }

        /// <summary>
        /// Prints numbered choices and reads one number; -1 when canceled (0, empty without a default, or end of input).
        /// </summary>
        private static int AskIndex(string question, IList<string> choices, int defaultIndex = -1)
        {
            Console.Out.WriteLine(question);
            for (var i = 0; i < choices.Count; i++)
            {
                Console.Out.WriteLine("  {0}{1}) {2}", i == defaultIndex ? "*" : " ", i + 1, choices[i]);
            }

            Console.Out.WriteLine("  Number (0 cancels{0}):", defaultIndex >= 0 ? ", empty takes *" : string.Empty);
            var answer = ReadAnswer();
            if (string.IsNullOrEmpty(answer))
            {
                // An empty line takes the default index, which is -1 (a cancel) when there is
                // none. The end of input always cancels.
                return answer == null ? -1 : defaultIndex;
            }

            int number;
            return int.TryParse(answer, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= 1 && number <= choices.Count ? number - 1 : -1;
        }

        /// <summary>
        /// Prints numbered choices and reads numbers separated by blanks or commas; empty keeps the preselection (*), '-' cancels.
        /// </summary>
        private static List<int> AskIndices(string question, IList<string> choices, IList<bool> preselected)
        {
            Console.Out.WriteLine(question);
            for (var i = 0; i < choices.Count; i++)
            {
                Console.Out.WriteLine("  {0}{1}) {2}", preselected[i] ? "*" : " ", i + 1, choices[i]);
            }

            Console.Out.WriteLine("  Numbers (empty takes *, '-' cancels):");
            var answer = ReadAnswer();
            if (answer == null || answer == "-")
            {
                return null;
            }

            if (answer.Length == 0)
            {
                return Enumerable.Range(0, choices.Count).Where(i => preselected[i]).ToList();
            }

            var chosen = new List<int>();
            foreach (var part in answer.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int number;
                // Non-numeric and out-of-range numbers are skipped, and repeats are kept once, in
                // input order. With three choices, "2,2 9" gives [1]. A line with no valid number
                // gives an empty selection, not a cancel.
                if (int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= 1 && number <= choices.Count && !chosen.Contains(number - 1))
                {
                    chosen.Add(number - 1);
                }
            }

            return chosen;
        }

        /// <summary>
        /// A DTM window or dialog shown as a printed line.
        /// </summary>
        private sealed class TextWindow : IEnvironmentWindow, IEnvironmentDialog
        {
        }
    }
}
