using System;
using System.Collections.ObjectModel;
using System.Threading;

namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The user interface of the application: messages, questions and waiting without blocking it.
    /// </summary>
    public interface IUIHost
    {
        /// <summary>
        /// Shows a message with an OK button.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="caption">The caption.</param>
        ResultMessage DisplayMessage(string text, string caption);

        /// <summary>
        /// Shows a message and waits for the answer.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="buttons">The buttons.</param>
        /// <param name="messageType">The icon.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <returns>The answer.</returns>
        ResultMessage DisplayMessage(string text, string caption, MessageButton buttons, MessageType messageType, DefaultMessageButton defaultButton);

        /// <summary>
        /// Asks the user to choose one communication unit.
        /// </summary>
        /// <param name="title">The title of the question.</param>
        /// <param name="communicationUnits">The units to choose from.</param>
        /// <param name="buttons">The buttons offered.</param>
        /// <param name="defaultButton">The preselected button.</param>
        /// <returns>The button the user chose and the chosen unit.</returns>
        SelectSingleCommunicationUnitResult SelectSingleCommunicationUnit(string title, ReadOnlyCollection<ICommunicationUnit> communicationUnits, MessageButton buttons, DefaultMessageButton defaultButton);

        /// <summary>
        /// Keeps the user interface responsive while a condition holds, at most for a time.
        /// </summary>
        /// <param name="condition">The condition to wait on.</param>
        /// <param name="timeout">The longest time to wait.</param>
        /// <returns>True if the condition ended before the time ran out.</returns>
        bool WaitWhileTrueAndDoEvents(Func<bool> condition, TimeSpan timeout);

        /// <summary>
        /// Shows a message without a default button.
        /// </summary>
        ResultMessage DisplayMessage(string message, string caption, MessageButton buttons, MessageType messageType);

        /// <summary>
        /// Shows that the application is busy until the returned indicator is disposed.
        /// </summary>
        /// <returns>The indicator; its progress item is set by the caller.</returns>
        IBusyIndicator CreateBusyIndicator();

        /// <summary>
        /// Lets the user interface handle what is waiting.
        /// </summary>
        void DoEvents();

        /// <summary>
        /// Waits for a handle to be set while the user interface goes on.
        /// </summary>
        /// <param name="waitHandle">The handle.</param>
        /// <param name="timeout">The longest wait.</param>
        /// <returns>True when the handle was set, false on timeout.</returns>
        bool WaitForEventAndDoEvents(WaitHandle waitHandle, TimeSpan timeout);
    }
}
