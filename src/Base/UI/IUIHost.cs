using System;
using System.Collections.ObjectModel;

namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The user interface of the application: messages, questions and waiting without blocking it.
    /// </summary>
    public interface IUIHost
    {
        /// <summary>
        /// Shows a message and returns the button the user chose.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="buttons">The buttons offered.</param>
        /// <param name="messageType">The kind of message.</param>
        /// <param name="defaultButton">The preselected button.</param>
        /// <returns>The button the user chose.</returns>
        ResultMessage DisplayMessage(string message, string caption, MessageButton buttons, MessageType messageType, DefaultMessageButton defaultButton);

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
    }
}
