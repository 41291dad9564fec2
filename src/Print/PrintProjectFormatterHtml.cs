/*
 * Builds an HTML report for a print project on a background worker and hands the finished text to
 * the host's user interface. Start sets the status to Working and runs DoWork on the worker;
 * DoWork locks the application, calls Print, stores the result in the output field and unlocks
 * again. RunWorkerCompleted then sets the final status and, on success with non-empty output,
 * passes the output to ProcessPrintOutput. Print writes the html wrapper around the overridable
 * header, body and footer steps, and CreateBody runs a header, body and footer step for every
 * print node. Section content comes from XSLT files in the project's print path, and every step
 * polls ProgressItem.IsCanceled so a canceled run yields an empty string instead of partial HTML.
 */
namespace LANLAVAN.BRAMENO.Fdt.Print
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using System.Xml.Xsl;
    using LANLAVAN.BRAMENO.EventArguments;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.FileHandling;
    using LANLAVAN.BRAMENO.Helpers;
    using LANLAVAN.BRAMENO.Tasks;
    using LANLAVAN.BRAMENO.UI;
    using global::Fdt.Dtm.Reporting;

    /// <summary>
    /// This PrintProjectFormatter returns a HTML formatted string for later output.
    /// </summary>
    [CLSCompliant(false)]
    public class PrintProjectFormatterHtml : TaskItem, IPrintProjectFormatter
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintProjectFormatterHtml" /> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="printProject">The print project.</param>
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "OK here.")]
        public PrintProjectFormatterHtml(IFdtContainerHost host, IPrintProject printProject)
            : base(host != null ? host.TaskHandler : null, new TranslatableString("PrintTask", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), new TranslatableString("CreatingReport", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), 100)
        {
            this.printProject = printProject;
            this.host = host;
            // The worker allows cancellation so that Cancel can call CancelAsync, but the printing
            // code itself reads ProgressItem.IsCanceled and never the worker's
            // CancellationPending.
            this.backgroundWorker = new BackgroundWorker()
                {
                    WorkerSupportsCancellation = true
                };
            // Both handlers are removed again in Dispose before the worker is disposed.
            this.backgroundWorker.DoWork += this.DoWork;
            this.backgroundWorker.RunWorkerCompleted += this.RunWorkerCompleted;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets the host.
        /// </summary>
        /// <value>
        /// The host.
        /// </value>
        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        /// <summary>
        /// Gets the output.
        /// </summary>
        /// <value>
        /// The output.
        /// </value>
        public string Output
        {
            // Stays null until DoWork has run; it is written on the worker thread and read in
            // RunWorkerCompleted.
            get { return this.output; }
        }

        /// <summary>
        /// Gets the print project.
        /// </summary>
        /// <value>
        /// The print project.
        /// </value>
        public IPrintProject PrintProject
        {
            get { return this.printProject; }
        }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        /// <returns>true.</returns>
        public override bool Cancel()
        {
            // The progress item is marked first because Print, CreateBody and CreateNodeBody poll
            // ProgressItem.IsCanceled between steps; CancelAsync alone would not stop them.
            this.ProgressItem.SetCanceled();
            this.backgroundWorker.CancelAsync();
            // Waits while IsRunning is true, that is until RunWorkerCompleted moves Status away
            // from Working, for at most one hour; true is returned whether or not the wait ended
            // in time.
            this.Host.UserInterface.WaitWhileTrueAndDoEvents(this.IsRunning, TimeSpan.FromHours(1));
            return true;
        }

        /// <summary>
        /// Prints this instance.
        /// </summary>
        /// <returns>the print output string.</returns>
        public string Print()
        {
            // A run canceled before it began produces no HTML at all.
            if (this.ProgressItem.IsCanceled)
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();
            TranslatableString progressText = new TranslatableString("CreatingDocument", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
            // Overall progress runs 5 for the document, 10 for the header, 20 to 85 inside
            // CreateBody and 90 for the footer.
            this.ReportProgress(progressText, 5);
            if (this.ProgressItem.IsCanceled)
            {
                return string.Empty;
            }

            // The opening tags and the utf-8 meta declaration are written before any section so
            // that every section lands inside the body element.
            result.AppendLine("<html>");
            result.AppendLine("<META http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">");
            result.AppendLine("<body style=\"font-family: Arial;font-size:11pt\">");
            if (this.ProgressItem.IsCanceled)
            {
                return string.Empty;
            }

            progressText = new TranslatableString("CreatingHeader", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
            this.ReportProgress(progressText, 10);
            // CreatePrintHeader, CreateBody and CreatePrintFooter are virtual, so a derived
            // formatter can replace any section while keeping this frame and its cancellation
            // checks.
            this.CreatePrintHeader(result);
            if (this.ProgressItem.IsCanceled)
            {
                return string.Empty;
            }

            progressText = new TranslatableString("CreatingBody", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
            this.ReportProgress(progressText, 20);
            this.CreateBody(result);
            if (this.ProgressItem.IsCanceled)
            {
                return string.Empty;
            }

            progressText = new TranslatableString("CreatingFooter", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
            this.ReportProgress(progressText, 90);
            this.CreatePrintFooter(result);
            if (this.ProgressItem.IsCanceled)
            {
                return string.Empty;
            }

            result.AppendLine("</body>");
            result.AppendLine("</html>");
            // Each cancellation check discards the whole builder; DoWork then sets e.Cancel from
            // the same flag, so an empty result always comes with a canceled worker.
            if (this.ProgressItem.IsCanceled)
            {
                return string.Empty;
            }

            return result.ToString();
        }

        /// <summary>
        /// Starts this instance asynchronous.
        /// </summary>
        public override void Start()
        {
            // Status is set before the worker starts so IsRunning is already true when Start
            // returns; RunWorkerCompleted later sets Canceled, Failed or Success. Calling Start
            // again while the worker is still busy makes RunWorkerAsync throw
            // InvalidOperationException.
            this.Status = AsyncOperationStatus.Working;
            this.backgroundWorker.RunWorkerAsync();
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Transforms the in memory.
        /// </summary>
        /// <param name="transform">The transform.</param>
        /// <param name="input">The input.</param>
        /// <param name="xsltArgs">The xslt arguments.</param>
        /// <returns>the transformed string.</returns>
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "OK here.")]
        protected static string TransformInMemory(XslCompiledTransform transform, string input, XsltArgumentList xsltArgs)
        {
            // Only the transform is checked here; input and xsltArgs are handed on as they are.
            if (transform == null)
            {
                throw new ArgumentNullException("transform");
            }

            StringBuilder builder = new StringBuilder();

            using (XmlReader reader = XmlReader.Create(new StringReader(input)))
            {
                // Fragment conformance lets the result hold several top-level elements or plain
                // text, which the HTML pieces appended to the page need, rather than one document
                // element.
                XmlWriterSettings settings = new XmlWriterSettings
                    {
                        ConformanceLevel = ConformanceLevel.Fragment
                    };

                XmlWriter writer = XmlWriter.Create(builder, settings);
                // The writer writes straight into builder, whose text becomes the return value.
                transform.Transform(reader, xsltArgs, writer);

                return builder.ToString();
            }
        }

        /// <summary>
        /// Transforms the in memory.
        /// </summary>
        /// <param name="transform">The transform.</param>
        /// <param name="input">The input.</param>
        /// <param name="xsltArgs">The xslt arguments.</param>
        /// <returns>the transformed string.</returns>
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "OK here.")]
        protected static string TransformInMemory(string transform, string input, XsltArgumentList xsltArgs)
        {
            // The stylesheet text is compiled anew on every call, so each TransformIt call loads
            // and compiles its file again.
            XslCompiledTransform compiledTransform = new XslCompiledTransform();
            compiledTransform.Load(XmlReader.Create(new StringReader(transform)));
            return TransformInMemory(compiledTransform, input, xsltArgs);
        }

        /// <summary>
        /// Creates the body.
        /// </summary>
        /// <param name="htmlBuilder">The HTML builder.</param>
        protected virtual void CreateBody(StringBuilder htmlBuilder)
        {
            // The body fills progress 25 to 85: 25 for the body header, 30 to 80 for the nodes and
            // 85 for the body footer.
            TranslatableString progressText = new TranslatableString("CreatingBodyHeader", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
            this.ReportProgress(progressText, 25);
            this.CreateBodyHeader(htmlBuilder);
            if (this.ProgressItem.IsCanceled)
            {
                return;
            }

            ReadOnlyCollection<IPrintNode> printNodes = this.printProject.PrintNodes;
            int currentNode = 0;
            // The 50 points for all nodes are split into three steps per node. With 5 nodes each
            // node gets 10 and each step 3.333, so the reported values run 30, 33, 37, 40 and end
            // at 80. With no nodes the division gives infinity without throwing, and the loop
            // never reads it.
            double progressForNodeLoop = 50d / printNodes.Count;
            double progressForNodeHeaderBodyFooter = progressForNodeLoop / 3d;
            double progress = Math.Round(30d + (currentNode * progressForNodeHeaderBodyFooter), 0);
            // The loop variable is PrintNode, so each IPrintNode is cast; an element of any other
            // implementation throws InvalidCastException.
            foreach (PrintNode printNode in printNodes)
            {
                if (this.ProgressItem.IsCanceled)
                {
                    return;
                }

                progressText = new TranslatableString("CreatingHeaderForNode_", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName, printNode.Node.Tag);
                this.ReportProgress(progressText, (int)progress);

                this.CreateNodeHeader(htmlBuilder, printNode);
                // currentNode counts finished steps, three per node, not nodes, which keeps
                // progress rising evenly across header, body and footer.
                currentNode++;
                progress = Math.Round(30d + (currentNode * progressForNodeHeaderBodyFooter), 0);
                if (this.ProgressItem.IsCanceled)
                {
                    return;
                }

                progressText = new TranslatableString("CreatingBodyForNode_", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName, printNode.Node.Tag);
                this.ReportProgress(progressText, (int)progress);

                // The body step receives its start value and width so that CreateNodeBody can
                // divide that share among the node's reports.
                this.CreateNodeBody(htmlBuilder, printNode, progress, progressForNodeHeaderBodyFooter);
                currentNode++;
                progress = Math.Round(30d + (currentNode * progressForNodeHeaderBodyFooter), 0);
                if (this.ProgressItem.IsCanceled)
                {
                    return;
                }

                progressText = new TranslatableString("CreatingFooterForNode_", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName, printNode.Node.Tag);
                this.ReportProgress(progressText, (int)progress);

                this.CreateNodeFooter(htmlBuilder, printNode);
                currentNode++;
                progress = Math.Round(30d + (currentNode * progressForNodeHeaderBodyFooter), 0);
            }

            if (this.ProgressItem.IsCanceled)
            {
                return;
            }

            progressText = new TranslatableString("CreatingBodyFooter", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
            this.ReportProgress(progressText, 85);
            this.CreateBodyFooter(htmlBuilder);
        }

        /// <summary>
        /// Creates the body footer.
        /// </summary>
        /// <param name="htmlBuilder">The HTML builder.</param>
        protected virtual void CreateBodyFooter(StringBuilder htmlBuilder)
        {
        }

        /// <summary>
        /// Creates the body header.
        /// </summary>
        /// <param name="htmlBuilder">The HTML builder.</param>
        protected virtual void CreateBodyHeader(StringBuilder htmlBuilder)
        {
        }

        /// <summary>
        /// Creates the node body.
        /// </summary>
        /// <param name="htmlBuilder">The htmlBuilder.</param>
        /// <param name="printNode">The node.</param>
        /// <param name="startProgress">The start progress.</param>
        /// <param name="progressForThisStep">The progress for this step.</param>
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling",
            Justification = "Refactor later.")]
        protected virtual void CreateNodeBody(StringBuilder htmlBuilder, IPrintNode printNode, double startProgress, double progressForThisStep)
        {
            if (htmlBuilder == null)
            {
                throw new ArgumentNullException("htmlBuilder");
            }

            if (printNode == null)
            {
                throw new ArgumentNullException("printNode");
            }

            // A node without a report list adds nothing to the body and does not open the
            // selection dialog.
            if (printNode.Node.DtmProxy.AvailableReports == null || printNode.Node.DtmProxy.AvailableReports.AvailableReports == null)
            {
                return;
            }

            // Loaded once per node; when the file is missing or empty, reports are fetched without
            // a transformation and their files are used as they are.
            string transformation = this.LoadPrintFile("CopyTransformation.xsl");

            var allReports = printNode.Node.DtmProxy.AvailableReports.AvailableReports;
            int max = allReports.Count;
            int current = 0;
            ReadOnlyCollection<ReportItem> allReportItems = new ReadOnlyCollection<ReportItem>(allReports);
            // The full report list is passed for both list arguments of the dialog, and the
            // reports the user picks are the ones printed.
            SelectMultipleReportsResult reportResult = this.host.FdtUserInterface.SelectReports(Resources.SelectReports, printNode, allReportItems, allReportItems, MessageButton.OKCancel, DefaultMessageButton.Button1);
            if (reportResult.ResultMessage == ResultMessage.Cancel)
            {
                // Canceling the dialog cancels the whole print job, and CreateBody stops at its
                // next check after this method returns.
                this.ProgressItem.SetCanceled();
            }
            else
            {
                foreach (ReportItem reportItem in reportResult.SelectedItems)
                {
                    if (this.ProgressItem.IsCanceled)
                    {
                        return;
                    }

                    // max is the count of all reports, not of the selected ones. With
                    // startProgress 33, width 3.333 and 4 reports the values are 33, 34, 35 and
                    // 36, since 35.5 rounds to the even 36.
                    double progress = Math.Round(startProgress + (current * progressForThisStep / max), 0);
                    TranslatableString progressText = new TranslatableString("CreatingReport_", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName, reportItem.Label);
                    this.ReportProgress(progressText, (int)progress);
                    // Each report gets its own fresh temporary folder, which the finally block
                    // deletes recursively even after an exception or an early return.
                    System.IO.DirectoryInfo printPath = printNode.PrintProject.CreateNewTempPrintPath();
                    var uri = new Uri(printPath.FullName);
                    try
                    {
                        // Items that are not ExecutableReport produce no output but still get a
                        // temporary folder and still advance current.
                        var executableReport = reportItem as ExecutableReport;
                        bool willBeTransformed = false;
                        if (this.ProgressItem.IsCanceled)
                        {
                            return;
                        }

                        if (executableReport != null)
                        {
                            // GetReport is given the folder uri, and the files found in printPath
                            // are then read as the report's output.
                            if (string.IsNullOrEmpty(transformation))
                            {
                                printNode.Node.GetReport(executableReport.ReportId, uri);
                            }
                            else
                            {
                                printNode.Node.GetReport(executableReport.ReportId, uri, transformation);
                                willBeTransformed = true;
                            }

                            if (this.ProgressItem.IsCanceled)
                            {
                                return;
                            }

                            // Every file in the report folder becomes one section of the page, in
                            // the order GetFiles returns them.
                            foreach (var fileInfo in printPath.GetFiles())
                            {
                                FileStream fs = FileHandler.OpenFile(fileInfo.FullName, FileMode.Open, FileAccess.Read);
                                // Disposing the StreamReader also closes the FileStream it wraps,
                                // including when continue leaves the block.
                                using (StreamReader sr = new StreamReader(fs))
                                {
                                    XsltArgumentList xsltArgs = new XsltArgumentList();
                                    var filePart = sr.ReadToEnd();
                                    string transformedFilePart = filePart;
                                    if (willBeTransformed)
                                    {
                                        // When a transformation was requested, only files
                                        // containing "DocumentVariables" are passed through
                                        // NodeBody.xsl and used; all other files in the folder are
                                        // skipped.
                                        if (transformedFilePart.Contains("DocumentVariables"))
                                        {
                                            transformedFilePart = this.TransformIt(transformedFilePart, "NodeBody.xsl", xsltArgs);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }

                                    // A leading "<?...?>" declaration is stripped. For "<?xml
                                    // version="1.0"?><div/>", "?>" is found at 19, endCdata
                                    // becomes 20 (the '>'), and Substring(21) keeps "<div/>".
                                    // Without "?>", endCdata is 0 and nothing is cut; a
                                    // declaration with nothing after it is also kept.
                                    var startCdata = transformedFilePart.IndexOf("<?", StringComparison.Ordinal);
                                    var endCdata = transformedFilePart.IndexOf("?>", StringComparison.Ordinal) + 1;
                                    if (startCdata == 0 && endCdata > 0 && (endCdata + 1) < transformedFilePart.Length)
                                    {
                                        transformedFilePart = transformedFilePart.Substring(endCdata + 1);
                                    }

                                    // Every file is preceded by a colored heading bar with the
                                    // report's label and description, and page-break-before makes
                                    // each one start a new printed page.
                                    htmlBuilder.AppendFormat(
                                        CultureInfo.InvariantCulture,
                                        "<DIV style=\"padding:2px;page-break-before:always;background:#007ca9;font-weight:bold;font-family:Arial;font-size:13px;color:white\" align=\"left\">{0} {1}</DIV>",
                                        executableReport.Label,
                                        executableReport.Description);
                                    htmlBuilder.Append(transformedFilePart);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Incrementing current here keeps progress moving even for reports that
                        // failed or were skipped.
                        printPath.Delete(true);
                        current++;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the node footer.
        /// </summary>
        /// <param name="htmlBuilder">The HTML builder.</param>
        /// <param name="printNode">The node.</param>
        protected virtual void CreateNodeFooter(StringBuilder htmlBuilder, IPrintNode printNode)
        {
        }

        /// <summary>
        /// Creates the node header.
        /// </summary>
        /// <param name="htmlBuilder">The htmlBuilder.</param>
        /// <param name="printNode">The node.</param>
        protected virtual void CreateNodeHeader(StringBuilder htmlBuilder, PrintNode printNode)
        {
            if (htmlBuilder == null)
            {
                throw new ArgumentNullException("htmlBuilder");
            }

            if (printNode == null)
            {
                throw new ArgumentNullException("printNode");
            }

            string xml = printNode.Xml;
            XsltArgumentList xsltArgs = new XsltArgumentList();
            // Both parameters use the empty namespace URI, so the stylesheet declares them as
            // plain xsl:param names.
            xsltArgs.AddParam("OnlineState", string.Empty, printNode.Node.IsOnline ? Resources.Online : Resources.Offline);
            xsltArgs.AddParam("DeviceImage", string.Empty, printNode.Image);
            // The node's own XML is turned into the header section; an absent NodeHeader.xsl adds
            // an empty line.
            string result = this.TransformIt(xml, "NodeHeader.xsl", xsltArgs);
            htmlBuilder.AppendLine(result);

            var deviceType = printNode.Node.AssignedDtmDeviceType;
            // A device-type section is added only when a device type is assigned and its
            // FdtVersion major is 1; other nodes get the node header alone.
            if (deviceType != null && deviceType.FdtVersion.Major == 1)
            {
                xml = deviceType.FdtXmlAsString;
                xsltArgs = new XsltArgumentList();
                xsltArgs.AddParam("Class", string.Empty, deviceType.ClassificationsAsString);
                xsltArgs.AddParam("DtmVersion", string.Empty, deviceType.Dtm.Version);
                result = this.TransformIt(xml, "NodeHeaderDeviceType.xsl", xsltArgs);
                htmlBuilder.AppendLine(result);
            }
        }

        /// <summary>
        /// Creates the print footer.
        /// </summary>
        /// <param name="htmlBuilder">The HTML builder.</param>
        protected virtual void CreatePrintFooter(StringBuilder htmlBuilder)
        {
        }

        /// <summary>
        /// Creates the print header.
        /// </summary>
        /// <param name="htmlBuilder">The HTML builder.</param>
        protected virtual void CreatePrintHeader(StringBuilder htmlBuilder)
        {
            if (htmlBuilder == null)
            {
                throw new ArgumentNullException("htmlBuilder");
            }

            string xml = this.printProject.Xml;
            // The project's XML is transformed without parameters; an absent Header.xsl leaves
            // only an empty line.
            var result = this.TransformIt(xml, "Header.xsl", null);

            htmlBuilder.AppendLine(result);
        }

        /// <summary>
        /// Disposes of resources.
        /// </summary>
        /// <param name="disposing">
        /// If true, this method is being called from IDisposable's Dispose.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Setting the field to null after disposing makes a second call skip the worker
            // cleanup.
            base.Dispose(disposing);

            if (this.backgroundWorker != null)
            {
                this.backgroundWorker.DoWork -= this.DoWork;
                this.backgroundWorker.RunWorkerCompleted -= this.RunWorkerCompleted;
                this.backgroundWorker.Dispose();
                this.backgroundWorker = null;
            }
        }

        /// <summary>
        /// Loads the content of a file from the print path.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>the content of the file, or an empty string if it is not found.</returns>
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "OK here.")]
        protected string LoadPrintFile(string fileName)
        {
            // Files are looked up only in the project's PrintPath; a missing folder or file
            // returns an empty string, which callers read as "no stylesheet".
            if (this.printProject.PrintPath.Exists)
            {
                // fileName is used as a GetFiles search pattern, so a wildcard would match several
                // files and only the first is read.
                var file = this.printProject.PrintPath.GetFiles(fileName);
                if (file.Length > 0)
                {
                    FileStream fs = new FileStream(file[0].FullName, FileMode.Open, FileAccess.Read);
                    using (StreamReader reader = new StreamReader(fs))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Transforms the specified XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="xsltFile">The XSLT file.</param>
        /// <param name="xsltArgs">The xslt arguments.</param>
        /// <returns>the resulting XML.</returns>
        protected string TransformIt(string xml, string xsltFile, XsltArgumentList xsltArgs)
        {
            string content = this.LoadPrintFile(xsltFile);
            // A missing or empty stylesheet yields an empty string, so that section is left out
            // instead of raising an error.
            if (!string.IsNullOrEmpty(content))
            {
                var result = TransformInMemory(content, xml, xsltArgs);
                return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// Handles the DoWork event of the backgroundWorker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs" /> instance containing the event data.</param>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // The application stays locked for the whole print, and the finally block releases it
            // even when Print throws; such an exception reaches RunWorkerCompleted as e.Error.
            System.Guid guid = this.Host.FdtUserInterface.LockApplication(null);
            try
            {
                this.output = this.Print();
                // Marking the event as canceled makes RunWorkerCompleted see Cancelled, so the
                // canceled branch runs and no output is processed.
                e.Cancel = this.ProgressItem.IsCanceled;
            }
            finally
            {
                this.Host.FdtUserInterface.UnlockApplication(guid);
            }
        }

        /// <summary>
        /// Determines whether the print task is running.
        /// </summary>
        /// <returns>
        /// <c>true</c> if print task is running; otherwise, <c>false</c>.
        /// </returns>
        private bool IsRunning()
        {
            // Used by Cancel as the condition of its wait loop.
            return this.Status == AsyncOperationStatus.Working;
        }

        /// <summary>
        /// Reports the progress.
        /// </summary>
        /// <param name="text">The current progress text.</param>
        /// <param name="percentage">The progress in percent.</param>
        private void ReportProgress(ITranslatableString text, int percentage)
        {
            // Progress is reported only while a progress item exists; otherwise the call does
            // nothing.
            if (this.ProgressItem != null)
            {
                this.ProgressItem.SetText(text);
                this.ProgressItem.Percentage = percentage;
            }
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the backgroundWorker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        /// The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs" /> instance containing the event data.
        /// </param>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancellation is checked before errors, so a canceled run ends as Canceled with no
            // error information.
            if (e.Cancelled)
            {
                // the backgroundWorker is not this ProgressItem:
                // if the background worker is canceled then this ProgressItem should be canceled as well
                // but the other way round (progress item is canceled) is not necessary:
                // this could only be resulting from the fact that this progress item was canceled
                // and that cannot go wrong.
                if (this.ProgressItem.IsProgressActive)
                {
                    this.ProgressItem.SetCanceled();
                }

                this.Status = AsyncOperationStatus.Canceled;
                this.ErrorInformation = null;
                return;
            }

            if (e.Error != null)
            {
                // The progress item is canceled only while it is still active, so one that has
                // already ended is left unchanged.
                if (this.ProgressItem.IsProgressActive)
                {
                    this.ProgressItem.SetCanceled();
                }

                this.Status = AsyncOperationStatus.Failed;
                this.ErrorInformation = e.Error;
                return;
            }

            if (this.ProgressItem.IsProgressActive)
            {
                this.ProgressItem.SetComplete();
            }

            this.Status = AsyncOperationStatus.Success;
            this.ErrorInformation = null;

            // Print read output here in main thread
            if (!string.IsNullOrEmpty(this.output))
            {
                // Output is handed over only on success and only when Print produced text.
                this.Host.FdtUserInterface.ProcessPrintOutput(this.output);
            }
        }

        #endregion Methods

        #region Fields

        /// <summary>
        /// The background worker
        /// </summary>
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// The host
        /// </summary>
        private readonly IFdtContainerHost host;

        /// <summary>
        /// The output
        /// </summary>
        private string output;

        /// <summary>
        /// The print project
        /// </summary>
        private readonly IPrintProject printProject;

        #endregion Fields
    }
}
