using System;
namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The user interface of the host: shows messages and asks the user.
    /// </summary>
    public interface IUIHost
    {
        /// <summary>
        /// Shows a message and waits for the user's answer.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="buttons">The buttons offered.</param>
        /// <param name="messageType">The kind of message.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <returns>The button the user chose.</returns>
        ResultMessage DisplayMessage(string message, string caption, MessageButton buttons, MessageType messageType, DefaultMessageButton defaultButton);

        /// <summary>
        /// Shows a message with an OK button.
        /// </summary>
        ResultMessage DisplayMessage(string message, string caption);

        /// <summary>
        /// Shows a message without a default button.
        /// </summary>
        ResultMessage DisplayMessage(string message, string caption, MessageButton buttons, MessageType messageType);

        /// <summary>
        /// Waits, keeping the user interface alive, while the condition holds, at most the given time.
        /// </summary>
        bool WaitWhileTrueAndDoEvents(Func<bool> condition, TimeSpan timeout);
    }
}
