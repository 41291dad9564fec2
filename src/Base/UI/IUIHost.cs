namespace LANLAVAN.BRAMENO.UI
{
    using System;
    using System.Threading;

    /// <summary>
    /// The user interface of an application as a module uses it.
    /// </summary>
    public interface IUIHost
    {
        /// <summary>
        /// Shows a message with an OK button.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="caption">The caption.</param>
        void DisplayMessage(string text, string caption);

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
        /// Shows a message with buttons and asks for the answer; the first button is the default.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="buttons">The buttons.</param>
        /// <param name="messageType">The kind of message.</param>
        /// <returns>The answer.</returns>
        ResultMessage DisplayMessage(string text, string caption, MessageButton buttons, MessageType messageType);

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

        /// <summary>
        /// Waits while a condition holds, while the user interface goes on.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="timeout">The longest wait.</param>
        void WaitWhileTrueAndDoEvents(Func<bool> condition, TimeSpan timeout);
    }
}
