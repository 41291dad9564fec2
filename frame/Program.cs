/*
 * Parses --name=value options, sets up log4net and a configuration folder, starts an FDT
 * container, then runs one command per line from standard input until "exit" or end of input. Each
 * line is split into words and dispatched by Execute. Every call goes through Run, so a failing
 * command prints its exception chain and the loop goes on. Nodes are addressed as n1, n2, … by
 * their place in a depth-first walk of the open project, and the walk is redone on every command,
 * so ids shift when the tree changes. Commands that yield tasks, such as scans and the connection
 * wizard, are waited on by polling their status.
 */
namespace LANLAVAN.BRAMENO.Frame
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using LANLAVAN.BRAMENO.EventArguments;
    using LANLAVAN.BRAMENO.Fdt;
    using LANLAVAN.BRAMENO.Fdt.AutoConnect;
    using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
    using LANLAVAN.BRAMENO.Fdt.UI.Wpf;
    using LANLAVAN.BRAMENO.Topology;
    using log4net;
    using log4net.Appender;
    using log4net.Core;
    using log4net.Layout;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// The console frame: starts the FDT container and runs one command per line from standard input.
    /// It stands in for the frame's main window (a tree of the project's nodes with their commands).
    /// </summary>
    public static class Program
    {
        /// <summary>The command of a channel node that scans the channel.</summary>
        private const string ChannelScan = "Scan";

        /// <summary>The answer when the user cancels closing the open project.</summary>
        private const string ProjectKeptOpen = "the open project stays open";

        /// <summary>
        /// Printed for any unknown command, and after a start that left no catalog.
        /// </summary>
        private const string Usage =
            "commands: catalog update | catalog | project new|open|save|close|delete|list [NAME] | limit comm|gateway|device N | tree | do NODE COMMAND | set NODE tag|address VALUE | connect | exit";

        /// <summary>
        /// Runs the frame; options are --name=value pairs, handed to the host as command-line values
        /// (--plant=FILE: plant file of the runtime, --config=DIR: configuration folder, --log=FILE: full log).
        /// </summary>
        /// <param name="args">The options.</param>
        /// <returns>0.</returns>
        public static int Main(string[] args)
        {
            // Keys ignore case, so --Log and --log name one option and the later one wins;
            // arguments without a leading "--" are dropped.
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var arg in args.Where(a => a.StartsWith("--", StringComparison.Ordinal)))
            {
                var separator = arg.IndexOf('=');
                // The key ends at the first '=': "--plant=a=b" gives key "plant", value "a=b";
                // "--verbose" gives key "verbose" with an empty value.
                values[separator < 0 ? arg.Substring(2) : arg.Substring(2, separator - 2)] = separator < 0 ? string.Empty : arg.Substring(separator + 1);
            }

            string logFile;
            // Logging is configured first so the container's start is already logged.
            ConfigureLogging(values.TryGetValue("log", out logFile) ? logFile : null);

            string configDirectory;
            // An empty "--config=" also falls back to the default folder.
            if (!values.TryGetValue("config", out configDirectory) || string.IsNullOrEmpty(configDirectory))
            {
                var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                // Without a user profile folder, the temp folder holds the configuration folder.
                configDirectory = Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, ".lanlavan-fdt-frame");
            }

            // A relative --config is resolved against the current directory, so the printed folder
            // and the Output folder are absolute.
            configDirectory = Path.GetFullPath(configDirectory);
            FdtUIHost.OutputDirectory = Path.Combine(configDirectory, "Output");

            using (var container = new FdtContainer())
            {
                var host = container.Host;
                host.ApplicationName = "Frame";
                host.Manufacturer = configDirectory;
                host.UserInterface = new TextUIHost();
                host.ProgressHandler = new TextProgressHandler();
                // Every parsed option, log and config included, is passed on to the host.
                foreach (var pair in values)
                {
                    host.SetCommandLineValue(pair.Key, pair.Value);
                }

                // Subscribed before Start, so devices reported during start are printed too.
                container.DeviceFound += (sender, e) => Console.Out.WriteLine("device found: {0} '{1}'", e.ScanResultItem.Address, e.ScanResultItem.DeviceTag);
                Console.Out.WriteLine("configuration folder: {0}", configDirectory);
                // A failing start is printed by Run and the command loop still runs; a null
                // catalog afterwards is taken as "not started".
                Run(container, () => container.Start());
                Console.Out.WriteLine(container.ActiveDtmCatalog != null ? "started" : "not started; " + Usage);
                if (container.ActiveDtmCatalog != null)
                {
                    // Only a started container gets the USB unit manager that Connect reads its
                    // units from.
                    host.CommunicationUnitManagerUsb = new PlantCommunicationUnitManager(container.RuntimeFrame);
                }

                string line;
                // Null from ReadLine (end of piped input) ends the loop like "exit".
                while ((line = Console.In.ReadLine()) != null)
                {
                    line = line.Trim();
                    // Blank lines and lines starting with '#' are skipped without echo, so scripts
                    // can hold comments.
                    if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    {
                        continue;
                    }

                    // The echo ties each block of output to the command that produced it when
                    // input is piped.
                    Console.Out.WriteLine("> {0}", line);
                    // Matched exactly after trimming, so "Exit" goes to Execute and prints the
                    // usage.
                    if (line == "exit")
                    {
                        break;
                    }

                    // The trimmed line is not empty, so the split leaves at least one word and
                    // Execute can read words[0].
                    Run(container, () => Execute(container, line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)));
                }

                // Dispose runs through Run so its error is printed; leaving the using block calls
                // Dispose a second time.
                Run(container, container.Dispose);
            }

            Console.Out.WriteLine("bye");
            return 0;
        }

        private static void ConfigureLogging(string logFile)
        {
            var layout = new PatternLayout("%date %-5level %logger - %message%newline");
            layout.ActivateOptions();
            // Only warnings and worse reach the console, on standard error, so standard output
            // holds just the command output.
            var console = new ConsoleAppender { Layout = layout, Threshold = Level.Warn, Target = ConsoleAppender.ConsoleError };
            console.ActivateOptions();
            var appenders = new List<IAppender> { console };
            if (!string.IsNullOrEmpty(logFile))
            {
                // The file, when given, receives every level and is appended to across runs.
                var file = new FileAppender { File = logFile, AppendToFile = true, Layout = layout, Threshold = Level.All };
                file.ActivateOptions();
                appenders.Add(file);
            }

            // Both appenders are attached to the repository of this assembly.
            log4net.Config.BasicConfigurator.Configure(LogManager.GetRepository(typeof(Program).Assembly), appenders.ToArray());
        }

        /// <summary>
        /// Runs an action and prints its error, with the inner errors; the frame goes on.
        /// </summary>
        private static void Run(FdtContainer container, Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                var messages = new List<string>();
                // Walks the inner exceptions outward-in, e.g. "error: InvalidOperationException:
                // outer <- IOException: inner".
                for (var e = exception; e != null; e = e.InnerException)
                {
                    messages.Add(e.GetType().Name + ": " + e.Message);
                }

                Console.Out.WriteLine("error: {0}", string.Join(" <- ", messages));
            }
        }

        private static void Execute(FdtContainer container, string[] words)
        {
            // Everything after the second word, joined by single spaces: "project new My  Plant"
            // gives "My Plant".
            var name = words.Length > 2 ? string.Join(" ", words.Skip(2)) : null;
            // The key is the first one or two words: "catalog" stays "catalog", "project new X"
            // becomes "project new", and "tree x" falls to default and prints the usage.
            switch (words[0] + (words.Length > 1 ? " " + words[1] : string.Empty))
            {
                case "catalog":
                    PrintCatalog(container);
                    break;
                case "catalog update":
                    UpdateCatalog(container);
                    break;
                case "project new":
                    // A null project means the user chose to keep the open project; the name
                    // argument is ignored by that message.
                    Console.Out.WriteLine(container.CreateProject(Required(name, "NAME")) == null ? ProjectKeptOpen : "project '{0}' created", name);
                    break;
                case "project open":
                    Console.Out.WriteLine(container.OpenProject(Required(name, "NAME"), DataAccessModeEnum.ReadWrite) == null ? ProjectKeptOpen : "project '{0}' open", name);
                    break;
                case "project save":
                    OpenProject(container).Save();
                    Console.Out.WriteLine("project saved");
                    break;
                case "project close":
                    // False means closing was canceled and the project stays open.
                    Console.Out.WriteLine(container.CloseProject() ? "project closed" : ProjectKeptOpen);
                    break;
                case "project delete":
                    Console.Out.WriteLine(container.DeleteProject(Required(name, "NAME")) ? "project '{0}' deleted" : ProjectKeptOpen, name);
                    break;
                case "project list":
                    foreach (var project in container.Host.FdtProjectManager.AvailableProjects)
                    {
                        Console.Out.WriteLine(project);
                    }

                    break;
                case "tree":
                    PrintTree(container);
                    break;
                case "limit comm":
                    // The invariant culture makes "1000" parse alike everywhere; "limit comm 5 6"
                    // gives "5 6", whose FormatException Run prints.
                    container.Host.FdtTopologyConfiguration.CommDtmLimit = long.Parse(Required(name, "N"), CultureInfo.InvariantCulture);
                    break;
                case "limit gateway":
                    container.Host.FdtTopologyConfiguration.GatewayDtmLimit = long.Parse(Required(name, "N"), CultureInfo.InvariantCulture);
                    break;
                case "limit device":
                    container.Host.FdtTopologyConfiguration.DeviceDtmLimit = long.Parse(Required(name, "N"), CultureInfo.InvariantCulture);
                    break;
                case "connect":
                    Connect(container);
                    break;
                default:
                    // "do" takes exactly a node and a command id, so neither may contain spaces.
                    if (words[0] == "do" && words.Length == 3)
                    {
                        Do(container, words[1], words[2]);
                        break;
                    }

                    // The value is one word; "set n2 tag A B" has five words and prints the usage.
                    if (words[0] == "set" && words.Length == 4 && (words[2] == "tag" || words[2] == "address"))
                    {
                        Set(container, words[1], words[2], words[3]);
                        break;
                    }

                    Console.Out.WriteLine(Usage);
                    break;
            }
        }

        /// <summary>
        /// Runs the connection wizard with the communication units of the host's unit managers and waits for it.
        /// </summary>
        private static void Connect(FdtContainer container)
        {
            // Units of both managers that are set are joined; this frame sets only the USB
            // manager, and only after a successful start.
            var units = new[] { container.Host.CommunicationUnitManagerUsb, container.Host.CommunicationUnitManagerEthernet }
                .Where(manager => manager != null)
                .SelectMany(manager => manager.CommunicationUnits)
                .ToList();
            using (var wizard = new ConnectionWizard(container, new ReadOnlyCollection<ICommunicationUnit>(units)))
            {
                wizard.Start();
                // Polled every 50 ms without a time limit, for as long as the wizard reports
                // Running.
                while (wizard.Status == AsyncOperationStatus.Running)
                {
                    Thread.Sleep(50);
                }

                Console.Out.WriteLine(
                    "connect: {0}{1}, project {2}",
                    wizard.Status,
                    wizard.ErrorInformation == null ? string.Empty : " (" + wizard.ErrorInformation.Message + ")",
                    wizard.ConnectionDocument.FdtProject == null ? "none" : wizard.ConnectionDocument.FdtProject.ProjectName);
            }
        }

        private static string Required(string value, string what)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException(what + " missing");
            }

            return value;
        }

        private static IFdtProject OpenProject(FdtContainer container)
        {
            if (container.ActiveProject == null)
            {
                throw new InvalidOperationException("no project open");
            }

            return container.ActiveProject;
        }

        private static IDtmCatalog Catalog(FdtContainer container)
        {
            if (container.ActiveDtmCatalog == null)
            {
                throw new InvalidOperationException("the container is not started");
            }

            return container.ActiveDtmCatalog;
        }

        private static void UpdateCatalog(FdtContainer container)
        {
            // SyncUpdate, Save and the counters event need the concrete DtmCatalog; any other
            // catalog type makes the cast throw, which Run prints.
            var catalog = (DtmCatalog)Catalog(container);

            // The catalog counts on its own after the update (zeroed, then counted): wait for the count
            // instead of running a second one beside it.
            var changes = 0;
            // The handler may run on another thread, hence Interlocked here and Volatile.Read in
            // the wait loop.
            EventHandler changed = (sender, e) => Interlocked.Increment(ref changes);
            // Subscribed before the update so no counter event raised during it is missed.
            catalog.DtmCatalogCountersChanged += changed;
            try
            {
                catalog.SyncUpdate();
                var until = DateTime.UtcNow.AddSeconds(30);
                // Waits for two counter events or 30 seconds; after a timeout the counters are
                // printed as they stand.
                while (Volatile.Read(ref changes) < 2 && DateTime.UtcNow < until)
                {
                    Thread.Sleep(20);
                }
            }
            finally
            {
                // Unsubscribed even when the update throws, so the local handler is not left on
                // the catalog.
                catalog.DtmCatalogCountersChanged -= changed;
            }

            catalog.Save();
            var counters = catalog.DtmCatalogCounters;
            Console.Out.WriteLine(
                "catalog updated: {0} device types; installed {1}, upgraded {2}, removed {3}, errors {4}, unsupported {5}",
                catalog.DtmDeviceTypes.Count, counters.Installed, counters.Upgraded, counters.Removed, counters.Error, counters.Unsupported);
        }

        private static void PrintCatalog(FdtContainer container)
        {
            // One line per device type; a type without a vendor gets an empty vendor field.
            foreach (var deviceType in Catalog(container).DtmDeviceTypes)
            {
                Console.Out.WriteLine(
                    "{0} | {1} | {2} | FDT {3} | {4}",
                    deviceType.Name, deviceType.Vendor == null ? string.Empty : deviceType.Vendor.Name, deviceType.Version, deviceType.FdtVersion, deviceType.DtmType);
            }
        }

        /// <summary>
        /// The nodes of the open project in tree order with their depth; the short id of a node is its place in this list (n1, n2, …).
        /// </summary>
        private static List<KeyValuePair<TreeNode, int>> Nodes(FdtContainer container)
        {
            var nodes = new List<KeyValuePair<TreeNode, int>>();
            // Needs a TreeTopology; roots that are not TreeNode are skipped by AddNodes.
            var topology = (TreeTopology)OpenProject(container).NetworkTopology;
            foreach (var root in topology.RootNodes)
            {
                AddNodes(root as TreeNode, 0, nodes);
            }

            return nodes;
        }

        private static void AddNodes(TreeNode node, int depth, List<KeyValuePair<TreeNode, int>> nodes)
        {
            // A child that is not a TreeNode is skipped together with its subtree.
            if (node == null)
            {
                return;
            }

            // Parents come before their children: root A with children B (child D) and C gives n1
            // A, n2 B, n3 D, n4 C, at depths 0, 1, 2, 1.
            nodes.Add(new KeyValuePair<TreeNode, int>(node, depth));
            foreach (var child in node.Children)
            {
                AddNodes(child as TreeNode, depth + 1, nodes);
            }
        }

        /// <summary>
        /// Flattens the command tree lazily, each command followed by all its descendants.
        /// </summary>
        private static IEnumerable<ICommandItem> AllCommands(IEnumerable<ICommandItem> commands)
        {
            foreach (var command in commands)
            {
                yield return command;
                foreach (var child in AllCommands(command.ChildCommands))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// The short id of a command: its id up to the first underscore.
        /// </summary>
        private static string ShortId(ICommandItemBase command)
        {
            // "Connect_Online" gives "Connect" and "Scan" stays "Scan"; several commands can share
            // one short id.
            var separator = command.Id.IndexOf('_');
            return separator < 0 ? command.Id : command.Id.Substring(0, separator);
        }

        private static void PrintTree(FdtContainer container)
        {
            var nodes = Nodes(container);
            for (var i = 0; i < nodes.Count; i++)
            {
                var node = nodes[i].Key;
                // The command provider is updated before Commands is read, as Do also does, so the
                // listing and Do work from the same commands.
                node.UpdateCommandProvider();
                // E.g. "  n2 Name [Connect Upload(off) Scan]": hidden commands are left out,
                // disabled ones get "(off)", and channel nodes also list Scan.
                Console.Out.WriteLine(
                    "{0}n{1} {2} [{3}]",
                    new string(' ', 2 * nodes[i].Value),
                    i + 1,
                    node.Name,
                    string.Join(" ", AllCommands(node.Commands).Where(c => !c.Hidden).Select(c => ShortId(c) + (c.Enabled ? string.Empty : "(off)")).Concat(node is FdtNetworkTopologyNodeCommChannel ? new[] { ChannelScan } : new string[0])));
                var dtmNode = node as FdtNetworkTopologyNodeDtm;
                // Only DTM nodes whose current identification is a PhysicalDeviceIdentification
                // get the second line.
                var identification = dtmNode == null ? null : dtmNode.CurrentPhysicalDeviceIdentification as PhysicalDeviceIdentification;
                if (identification != null)
                {
                    var match = dtmNode.MatchingAssignedDeviceType;
                    // A missing matching type or an incompatible one prints the mismatch note;
                    // each of the four items is shown only when present.
                    Console.Out.WriteLine(
                        "{0}  identified {1:yyyy-MM-dd HH:mm:ss}{2}: {3}",
                        new string(' ', 2 * nodes[i].Value),
                        identification.AcquiredDate,
                        match != null && match.IsCompatible ? string.Empty : " (does not match the DTM type)",
                        string.Join(", ", new[] { "IdManufacturer", "IdTypeID", "IdSerialNumber", "IdDeviceTag" }.Select(identification.GetIdentificationItem).Where(item => item != null).Select(item => item.Id + "=" + (item.DisplayValue ?? string.Empty).Trim())));
                }
            }
        }

        private static TreeNode Node(FdtContainer container, string nodeId)
        {
            var nodes = Nodes(container);
            int number;
            // "n3" and "N3" both pick the third node; "n0", a number past the last node, or an id
            // without the leading n is rejected.
            if (!nodeId.StartsWith("n", StringComparison.OrdinalIgnoreCase) || !int.TryParse(nodeId.Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out number) || number < 1 || number > nodes.Count)
            {
                throw new ArgumentException("no node " + nodeId + " (see tree)");
            }

            // Short ids start at 1, the list at 0.
            return nodes[number - 1].Key;
        }

        /// <summary>
        /// Sets the tag or the bus address of a DTM node through the node.
        /// </summary>
        private static void Set(FdtContainer container, string nodeId, string what, string value)
        {
            // Only DTM nodes have a tag and a bus address; other nodes are rejected.
            var node = Node(container, nodeId) as IFdtNetworkTopologyNodeDtm;
            if (node == null)
            {
                throw new ArgumentException("node " + nodeId + " is no DTM node");
            }

            // Execute lets only "tag" or "address" through, so anything else here is the address.
            if (what == "tag")
            {
                node.Tag = value;
            }
            else
            {
                node.BusAddress = value;
            }

            // Both values are read back from the node after the change.
            Console.Out.WriteLine("{0}: tag '{1}', address '{2}'", nodeId, node.Tag, node.BusAddress);
        }

        private static void Do(FdtContainer container, string nodeId, string commandId)
        {
            var node = Node(container, nodeId);
            node.UpdateCommandProvider();
            var channel = node as FdtNetworkTopologyNodeCommChannel;
            // Matches the full id or the short id ignoring case; with repeated ids the first in
            // depth-first order wins.
            var command = AllCommands(node.Commands).FirstOrDefault(c => string.Equals(c.Id, commandId, StringComparison.OrdinalIgnoreCase) || string.Equals(ShortId(c), commandId, StringComparison.OrdinalIgnoreCase));
            // The Scan fallback is used only when no command matched, so a node command whose id
            // or short id is Scan takes precedence.
            if (command == null && (channel == null || !string.Equals(commandId, ChannelScan, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("node " + nodeId + " has no command " + commandId);
            }

            // A disabled command is reported instead of run; CommandItem.Execute would only return
            // a failed result for it.
            if (command != null && !command.Enabled)
            {
                Console.Out.WriteLine("{0} is disabled", ShortId(command));
                return;
            }

            // A channel is scanned through its scan task, as the frame's channel menu does.
            var result = command != null ? command.Execute() : new LANLAVAN.BRAMENO.Commands.CommandResult(true, channel.CreateScanTask(false));
            // Only the scan task made here is started; a task returned by a command is only waited
            // on.
            var scanTask = command == null ? (ITaskItem)result.Result : null;
            if (scanTask != null)
            {
                scanTask.Start();
            }

            // A task (scan, print) locks the application until it has asked its questions and ended.
            ((FdtUIHost)container.Host.FdtUserInterface).WaitWhileLocked(TimeSpan.FromHours(1));
            var task = result == null ? null : result.Result as ITaskItem;
            if (task != null)
            {
                // A task still NotStarted after 10 seconds ends the wait so the loop cannot hang;
                // a Running task is waited on without limit.
                var notStartedUntil = DateTime.UtcNow.AddSeconds(10);
                while (task.Status == AsyncOperationStatus.Running || (task.Status == AsyncOperationStatus.NotStarted && DateTime.UtcNow < notStartedUntil))
                {
                    Thread.Sleep(50);
                }

                Console.Out.WriteLine("{0}: task {1}{2}", command == null ? ChannelScan : ShortId(command), task.Status, task.ErrorInformation == null ? string.Empty : " (" + task.ErrorInformation.Message + ")");
                return;
            }

            // A null result prints "done"; a CommandResult built from an exception has Success
            // false, so it prints "failed" with the message.
            Console.Out.WriteLine(
                "{0}: {1}{2}",
                ShortId(command),
                result == null ? "done" : (result.Success ? "ok" : "failed"),
                result == null || result.Exception == null ? string.Empty : " (" + result.Exception.Message + ")");
        }
    }
}
