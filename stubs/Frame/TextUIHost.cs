// Stand-in for the application's user interface (the LANLAVAN.BRAMENO.UI.IUIHost that a WPF frame
// sets on its host): text mode for the console frame. Message boxes print their text and buttons
// to standard output and read the choice from standard input; the waits wait; the busy indicator
// prints its progress. Compiled into the frame.
namespace LANLAVAN.BRAMENO.Frame
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using LANLAVAN.BRAMENO.UI;

    /// <summary>
    /// The application's user interface in text mode.
    /// </summary>
    public class TextUIHost : IUIHost
    {
        private readonly object consoleLock = new object();

        /// <inheritdoc/>
        public ResultMessage DisplayMessage(string text, string caption)
        {
            return this.DisplayMessage(text, caption, MessageButton.OK, MessageType.Informational, DefaultMessageButton.First);
        }

        /// <inheritdoc/>
        public ResultMessage DisplayMessage(string message, string caption, MessageButton buttons, MessageType messageType)
        {
            return this.DisplayMessage(message, caption, buttons, messageType, DefaultMessageButton.First);
        }

        /// <inheritdoc/>
        public ResultMessage DisplayMessage(string text, string caption, MessageButton buttons, MessageType messageType, DefaultMessageButton defaultButton)
        {
            // The button set becomes an ordered list of answers. A set not in the switch gives an
            // empty list, so the message is only printed and Nothing is returned without reading
            // input.
            var answers = Answers(buttons);
            var defaultIndex = DefaultIndex(defaultButton, answers);
            lock (this.consoleLock)
            {
                Console.Out.WriteLine("[{0}] {1}: {2}", messageType, caption, text);
                if (answers.Count == 0)
                {
                    return ResultMessage.Nothing;
                }

                // With a single button no line is read, and that button's answer is returned at
                // once.
                if (answers.Count == 1)
                {
                    return answers[0];
                }

                for (var i = 0; i < answers.Count; i++)
                {
                    Console.Out.WriteLine("  {0}{1}) {2}", i == defaultIndex ? "*" : " ", i + 1, answers[i]);
                }

                Console.Out.WriteLine("  Number or name (empty takes *):");
                var line = Console.In.ReadLine();
                var answer = line == null ? string.Empty : line.Trim();
                int number;
                if (int.TryParse(answer, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= 1 && number <= answers.Count)
                {
                    return answers[number - 1];
                }

                // A name counts only when the trimmed input is the prefix of exactly one answer,
                // ignoring case. For example, "y" with YesNo gives Yes. An empty, unmatched or
                // ambiguous line falls back to the default button.
                var named = answers.Where(a => answer.Length > 0 && a.ToString().StartsWith(answer, StringComparison.OrdinalIgnoreCase)).ToList();
                return named.Count == 1 ? named[0] : answers[defaultIndex];
            }
        }

        /// <inheritdoc/>
        public SelectSingleCommunicationUnitResult SelectSingleCommunicationUnit(string title, ReadOnlyCollection<ICommunicationUnit> communicationUnits, MessageButton buttons, DefaultMessageButton defaultButton)
        {
            lock (this.consoleLock)
            {
                Console.Out.WriteLine(title);
                for (var i = 0; i < communicationUnits.Count; i++)
                {
                    Console.Out.WriteLine("   {0}) {1}", i + 1, communicationUnits[i]);
                }

                Console.Out.WriteLine("  Number (0 cancels):");
                var line = Console.In.ReadLine();
                int number;
                if (line != null && int.TryParse(line.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= 1 && number <= communicationUnits.Count)
                {
                    return new SelectSingleCommunicationUnitResult(ResultMessage.OK, communicationUnits[number - 1]);
                }

                return new SelectSingleCommunicationUnitResult(ResultMessage.Cancel, null);
            }
        }

        /// <inheritdoc/>
        public bool WaitWhileTrueAndDoEvents(Func<bool> condition, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            // The condition is polled every 20 ms on the calling thread, and nothing else runs in
            // between. The result is false once the timeout passes while the condition still
            // holds.
            while (condition())
            {
                if (DateTime.UtcNow >= end)
                {
                    return false;
                }

                Thread.Sleep(20);
            }

            return true;
        }

        /// <inheritdoc/>
        public bool WaitForEventAndDoEvents(WaitHandle waitHandle, TimeSpan timeout)
        {
            return waitHandle.WaitOne(timeout);
        }

        /// <inheritdoc/>
        public void DoEvents()
        {
            // Only gives up the rest of the thread's time slice.
            Thread.Sleep(0);
        }

        /// <inheritdoc/>
        public IBusyIndicator CreateBusyIndicator()
        {
            return new TextBusyIndicator();
        }

        private static List<ResultMessage> Answers(MessageButton buttons)
        {
            switch (buttons)
            {
                case MessageButton.OK: return new List<ResultMessage> { ResultMessage.OK };
                case MessageButton.OkCancel: return new List<ResultMessage> { ResultMessage.OK, ResultMessage.Cancel };
                case MessageButton.AbortRetryIgnore: return new List<ResultMessage> { ResultMessage.Abort, ResultMessage.Retry, ResultMessage.Ignore };
                case MessageButton.YesNoCancel: return new List<ResultMessage> { ResultMessage.Yes, ResultMessage.No, ResultMessage.Cancel };
                case MessageButton.YesNo: return new List<ResultMessage> { ResultMessage.Yes, ResultMessage.No };
                case MessageButton.RetryCancel: return new List<ResultMessage> { ResultMessage.Retry, ResultMessage.Cancel };
                default: return new List<ResultMessage>();
            }
        }

        private static int DefaultIndex(DefaultMessageButton defaultButton, List<ResultMessage> answers)
        {
            switch (defaultButton)
            {
                // Defaults are kept inside the list. Button2 with only OK gives 0, and Button3
                // with YesNo gives 1. A named button that is not in the list gives 0, because
                // IndexOf returns -1.
                case DefaultMessageButton.Button2: return Math.Min(1, answers.Count - 1);
                case DefaultMessageButton.Button3: return Math.Max(0, Math.Min(2, answers.Count - 1));
                case DefaultMessageButton.OK: return Math.Max(0, answers.IndexOf(ResultMessage.OK));
                case DefaultMessageButton.Cancel: return Math.Max(0, answers.IndexOf(ResultMessage.Cancel));
                case DefaultMessageButton.Yes: return Math.Max(0, answers.IndexOf(ResultMessage.Yes));
                case DefaultMessageButton.No: return Math.Max(0, answers.IndexOf(ResultMessage.No));
                case DefaultMessageButton.Abort: return Math.Max(0, answers.IndexOf(ResultMessage.Abort));
                case DefaultMessageButton.Retry: return Math.Max(0, answers.IndexOf(ResultMessage.Retry));
                case DefaultMessageButton.Ignore: return Math.Max(0, answers.IndexOf(ResultMessage.Ignore));
                default: return 0;
            }
        }

        /// <summary>
        /// Prints the progress it is given, until disposed.
        /// </summary>
        private sealed class TextBusyIndicator : IBusyIndicator
        {
            private IProgressItem progressItem;

            public IProgressItem ProgressItem
            {
                get
                {
                    return this.progressItem;
                }

                set
                {
                    if (this.progressItem != null)
                    {
                        this.progressItem.Changed -= this.ProgressChanged;
                    }

                    this.progressItem = value;
                    if (value != null)
                    {
                        Console.Out.WriteLine("[busy] {0}", value.Text);
                        value.Changed += this.ProgressChanged;
                    }
                }
            }

            public void Dispose()
            {
                this.ProgressItem = null;
            }

            private void ProgressChanged(object sender, EventArgs e)
            {
                var item = this.progressItem;
                if (item != null)
                {
                    Console.Out.WriteLine("[busy] {0} {1}%", item.Text, item.Percentage);
                }
            }
        }
    }
}
