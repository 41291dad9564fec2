using System;
using System.Globalization;
using System.Reflection;
using Fdt.Dtm.Functions;
using Fdt.Frame.Ui;
using log4net;
using OEMFDTContainer.Runtime.Callbacks;
using LANLAVAN.BRAMENO.Fdt.UI;
using LANLAVAN.BRAMENO.Helpers;
using Fdt.Dtm.Ui;
using LANLAVAN.BRAMENO.UI;
using DTMDialog = OEMFDTContainer.Runtime.Callbacks.DTMDialog;
using LANLAVAN.BRAMENO.Fdt.Properties;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
	/// <summary>
	/// Represents the graphical user interface environment provided by the FDT container.
	/// </summary>
	[CLSCompliant(false)]
	public class EnvironmentGui : IEnvironmentGui
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private readonly IFdtContainerHost host;

		/// <summary>
		/// Initializes a new instance of the <see cref="EnvironmentGui"/> class.
		/// </summary>
		/// <param name="host">The <see cref="IFdtContainerHost"/> creating this instance.</param>
		public EnvironmentGui(IFdtContainerHost host)
		{
			this.host = host;
		}

		/// <summary>
		/// Gets the <see cref="IFdtContainerHost"/> creating this instance.
		/// </summary>
		/// <value>The host.</value>
		public IFdtContainerHost Host
		{
			get { return host; }
		}

		#region IEnvironmentGui Members

		/// <summary>
		/// Allows the <see cref="IFdtContainer"/> to get the caption of the DTM Window that was opened.
		/// </summary>
		/// <param name="dtmId">Dtm unique identifier</param>
		/// <param name="defaultCaption">Default window caption.</param>
		/// <param name="defaultCaptionIsApplicationId">true if <paramref name="defaultCaption"/>
		/// is an id of the application object that resource file has to be used in order to get
		/// display name as caption. false if <paramref name="defaultCaption"/> has already entity
		/// of a caption that must be used for window.</param>
		/// <returns>Window caption.</returns>
		public string GetWindowCaption(string dtmId, string defaultCaption, bool defaultCaptionIsApplicationId)
		{
			// Captions pass through unchanged; dtmId and defaultCaptionIsApplicationId are not
			// used.
			return defaultCaption;
		}

		/// <summary>
		/// Notifies the <see cref="IFdtContainer"/> that the DTM could not close an
		/// <see cref="UiFunction"/>.
		/// </summary>
		/// <param name="dtmId">DTM that created an opened window.</param>
		/// <param name="uiFunction">The <see cref="UiFunction"/> that cannot be closed.</param>
		/// <param name="dtmTag">An optional application defined string that can be set by the DTM
		/// when a FDT Ui function is set to transient.
		/// Can be used to identify the function that the DTM cannot close.</param>
		/// <param name="unexpectedError">True if this error isn't expected behaviour of the DTM.</param>
		/// <returns>
		/// True if the UiFunction has to be closed anyway. False to leave the opened window open.
		/// </returns>
		/// <exception cref="ArgumentNullException">If <paramref name="uiFunction"/> is <See langword="null"/></exception>
		public bool NotifyUiFunctionFailedToClose(string dtmId, UiFunction uiFunction, string dtmTag, bool unexpectedError)
		{
			if (uiFunction == null)
			{
				throw new ArgumentNullException("uiFunction");
			}

			// The message is formatted only when error logging is enabled, avoiding the formatting
			// cost otherwise.
			if (Logger.IsErrorEnabled)
			{
				string message = string.Format(CultureInfo.CurrentUICulture,
					Resources.ClosingUserInterfaceFaileddtmID_FunctionId_DtmTag_UnexpectedError_,
					dtmId, uiFunction.FunctionId, dtmTag, unexpectedError);
				Logger.Error(message);
			}

			// The window is always reported as to be closed anyway, whatever the DTM reported.
			return true;
		}

		/// <summary>
		/// Allows the <see cref="IFdtContainer"/> to open a window with a dialog containing an information, a warning, or
		/// an error message; a prompt for information; or user options.
		/// </summary>
		/// <param name="dtmId">DTM that created a modal dialog.</param>
		/// <param name="caption">Dialog caption.</param>
		/// <param name="captionIsApplicationId">true if <paramref name="caption"/> is an id of
		/// the application object that resource file has to be used in order to get
		/// display name as caption. false if <paramref name="caption"/> has already entity
		/// of a caption that must be used for dialog window.</param>
		/// <param name="sizable">true if the dialog is sizable, false if not.</param>
		/// <param name="callback">Dialog Callback interface.</param>
		/// <returns>A reference to the IEnvironmentDialog interface.</returns>
		public IEnvironmentDialog OpenDialog(string dtmId, string caption,
			bool captionIsApplicationId, bool sizable, IEnvironmentWindowCallback callback)
		{
			return Host.FdtUserInterface.OpenDialog(dtmId, caption, captionIsApplicationId, sizable, callback);
		}

		/// <summary>
		/// Allows the <see cref="IFdtContainer"/> to open a window containing a GUI from a DTM.
		/// </summary>
		/// <param name="dtmId">DTM that created an opened window.</param>
		/// <param name="caption">Window caption. </param>
		/// <param name="functionId">Function identifier of the opened window.</param>
		/// <param name="isDefaultOfflineWindow">true if the window is the default offline window of the DTM.</param>
		/// <param name="isDefaultOnlineWindow">true if the window is the default online window of the DTM.</param>
		/// <param name="captionIsApplicationId">true if <paramref name="caption"/> is an id of the application object that resource file has to be used in order to get
		/// display name as caption. false if <paramref name="caption"/> has already entity
		/// of a caption that must be used for window</param>
		/// <param name="sizable">true if it is a sizable window.</param>
		/// <param name="callback">Opened window Callback interface.</param>
		/// <returns>A reference to the IEnvironmentWindow interface.</returns>
		public IEnvironmentWindow OpenWindow(string dtmId, string caption, string functionId,
			bool isDefaultOfflineWindow, bool isDefaultOnlineWindow, bool captionIsApplicationId,
			bool sizable, IEnvironmentWindowCallback callback)
		{
			// Only application-id captions are translated; a null caption or a literal caption is
			// passed through unchanged.
			if (captionIsApplicationId && caption != null)
			{
				string finalCaption = caption;
				// A leading fdt prefix in any casing is stripped before forming the resource key,
				// so "FdtOnline" becomes the key "OnlineText".
				if (finalCaption.StartsWith("fdt", StringComparison.OrdinalIgnoreCase))
				{
					finalCaption = finalCaption.Substring(3, caption.Length - 3);
				}

				// The key is looked up in this assembly's Resources, so every application id used
				// here needs a matching name ending in Text.
				TranslatableString translatableString = new TranslatableString(
					finalCaption + "Text",
					"LANLAVAN.BRAMENO.Fdt.Properties.Resources",
					Assembly.GetExecutingAssembly().FullName);

				// The translated text is passed as a literal caption, so the receiving side does
				// not resolve it as an application id again.
				return Host.FdtUserInterface.OpenWindow(dtmId, translatableString.ToString(),
					functionId, isDefaultOfflineWindow, isDefaultOnlineWindow, false,
					sizable, callback);
			}
			return Host.FdtUserInterface.OpenWindow(dtmId, caption, functionId, isDefaultOfflineWindow, isDefaultOnlineWindow,
				captionIsApplicationId, sizable, callback);
		}

		/// <summary>
		/// Shows the specified message box.
		/// </summary>
		/// <param name="dtmId">Identifies the DTM issuing the message.</param>
		/// <param name="text">Specifies the text to display. </param>
		/// <param name="caption">Specifies the title bar caption to display.</param>
		/// <param name="buttons">Specifies the buttons to display.</param>
		/// <param name="icon">Specifies the icon to display.</param>
		/// <param name="defaultButton">Specifies the default button.</param>
		/// <param name="helpFile">Specifies the path to a Windows Help file to display if multiple
		/// buttons are specified and the user clicks the Help button</param>
		/// <param name="helpContext">Specifies a numeric help context id for the Help topic in
		/// the Windows Help file.</param>
		/// <returns>A <see cref="DTMDialog.ResultMessageEnum"/> value that indicates
		/// the result of the message box.</returns>
		public DTMDialog.ResultMessageEnum ShowDialog(string dtmId, string text, string caption, DTMDialog.MessageButtonsEnum buttons,
			DTMDialog.MessageTypeEnum icon, DTMDialog.DefaultMessageButtonsEnum defaultButton, string helpFile, string helpContext)
		{
			// Conversions run before anything is shown, so an unmapped enum value throws
			// ArgumentOutOfRangeException and no message box appears.
			MessageButton messageButtonsEnum = ConvertToMessageButtonsEnum(buttons);
			MessageType messageTypeEnum = ConvertToMessageTypeEnum(icon);
			DefaultMessageButton defaultMessageButtonsEnum = ConvertToDefaultMessageButtonsEnum(defaultButton);
			string finalText = text;
			if (text != null)
			{
				// A literal backslash-n sequence in the DTM text is turned into a real line break,
				// so "a\\nb" shows on two lines.
				finalText = text.Replace("\\n", System.Environment.NewLine);
			}
			// dtmId, helpFile and helpContext are not passed on; the message box has no help
			// support.
			ResultMessage resultMessageEnum = Host.UserInterface.DisplayMessage(finalText, caption, messageButtonsEnum, messageTypeEnum, defaultMessageButtonsEnum);
			return ConvertToResultMessageEnum(resultMessageEnum);
		}

		/// <summary>
		/// Allows the <see cref="IFdtContainer"/> to open a ProgressBar.
		/// </summary>
		/// <param name="dtmId">The DTM id.</param>
		/// <param name="caption">The caption.</param>
		/// <param name="cancelCallback">The cancel callback.</param>
		/// <returns>An <see cref="IProgressUi"/> to deal with the progress related functionality or <see langword="null"/> on error.</returns>
		public IProgressUi ShowProgress(string dtmId, string caption, CancelEventHandler cancelCallback)
		{
			// A new progress provider is created per call; null is never returned by this method.
			return new DtmProgressProvider(Host, dtmId, caption, cancelCallback);
		}

		#endregion

		/// <summary>
		/// Maps DTM default-button values one to one; any value not listed throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static DefaultMessageButton ConvertToDefaultMessageButtonsEnum(DTMDialog.DefaultMessageButtonsEnum defaultButton)
		{
			switch (defaultButton)
			{
				case DTMDialog.DefaultMessageButtonsEnum.FirstButton:
					return DefaultMessageButton.FirstButton;
				case DTMDialog.DefaultMessageButtonsEnum.OK:
					return DefaultMessageButton.OK;
				case DTMDialog.DefaultMessageButtonsEnum.Cancel:
					return DefaultMessageButton.Cancel;
				case DTMDialog.DefaultMessageButtonsEnum.Yes:
					return DefaultMessageButton.Yes;
				case DTMDialog.DefaultMessageButtonsEnum.No:
					return DefaultMessageButton.No;
				case DTMDialog.DefaultMessageButtonsEnum.Abort:
					return DefaultMessageButton.Abort;
				case DTMDialog.DefaultMessageButtonsEnum.Retry:
					return DefaultMessageButton.Retry;
				case DTMDialog.DefaultMessageButtonsEnum.Ignore:
					return DefaultMessageButton.Ignore;
				default:
					throw new ArgumentOutOfRangeException("defaultButton");
			}
		}

		private static MessageButton ConvertToMessageButtonsEnum(DTMDialog.MessageButtonsEnum buttons)
		{
			switch (buttons)
			{
				case DTMDialog.MessageButtonsEnum.OK:
					return MessageButton.Ok;

				case DTMDialog.MessageButtonsEnum.OKCancel:
					return MessageButton.OkCancel;

				case DTMDialog.MessageButtonsEnum.AbortRetryIgnore:
					return MessageButton.AbortRetryIgnore;

				case DTMDialog.MessageButtonsEnum.YesNoCancel:
					return MessageButton.YesNoCancel;

				case DTMDialog.MessageButtonsEnum.YesNo:
					return MessageButton.YesNo;

				case DTMDialog.MessageButtonsEnum.RetryCancel:
					return MessageButton.RetryCancel;
				default:
					throw new ArgumentOutOfRangeException("buttons");
			}
		}

		/// <summary>
		/// Only four icon kinds are mapped; any other DTM icon value throws rather than falling
		/// back to no icon.
		/// </summary>
		private static MessageType ConvertToMessageTypeEnum(DTMDialog.MessageTypeEnum icon)
		{
			switch (icon)
			{
				case DTMDialog.MessageTypeEnum.NoIcon:
					return MessageType.NoIcon;

				case DTMDialog.MessageTypeEnum.Error:
					return MessageType.Error;

				case DTMDialog.MessageTypeEnum.Question:
					return MessageType.Question;

				case DTMDialog.MessageTypeEnum.Warning:
					return MessageType.Warning;
				default:
					throw new ArgumentOutOfRangeException("icon");
			}
		}

		/// <summary>
		/// Maps the container's result back to the DTM enum; a result outside the listed values
		/// throws, so new ResultMessage members need a case here.
		/// </summary>
		private static DTMDialog.ResultMessageEnum ConvertToResultMessageEnum(ResultMessage resultMessageEnum)
		{
			switch (resultMessageEnum)
			{
				case ResultMessage.Nothing:
					return DTMDialog.ResultMessageEnum.Nothing;

				case ResultMessage.Ok:
					return DTMDialog.ResultMessageEnum.OK;

				case ResultMessage.Cancel:
					return DTMDialog.ResultMessageEnum.Cancel;

				case ResultMessage.Abort:
					return DTMDialog.ResultMessageEnum.Abort;

				case ResultMessage.Retry:
					return DTMDialog.ResultMessageEnum.Retry;

				case ResultMessage.Ignore:
					return DTMDialog.ResultMessageEnum.Ignore;

				case ResultMessage.Yes:
					return DTMDialog.ResultMessageEnum.Yes;

				case ResultMessage.No:
					return DTMDialog.ResultMessageEnum.No;
				default:
					throw new ArgumentOutOfRangeException("resultMessageEnum");
			}
		}
	}
}
