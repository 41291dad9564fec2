using System;
using System.Reflection;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Interfaces;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.UI;
using log4net;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// This action handles the upload of device data from device to engineering system.
    /// Upload Device data from the scanned device
    /// This is CLS compliant 
    /// </summary>
    [System.CLSCompliant(false)]
    public class ScanResultItemActionUploadDtmData : ScanResultItemAction
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Creates a new instance of class ScanResultItemActionUploadDtmData
        /// </summary>
        /// <param name="host">The host where the scan result item is registered</param>
        /// <param name="scanResultItem">The registered scan result item</param>
        public ScanResultItemActionUploadDtmData(IFdtContainerHost host, IScanResultItem scanResultItem)
            : base(host, scanResultItem)
        {
        }

        /// <summary>
        /// Get the text which represents this action
        /// </summary>
        public override string Text
        {
            get
            {
                return Resources.ScanResultItemActionUploadDtmDataText;
            }
        }

        /// <summary>
        /// Perform the action
        /// </summary>
        public override void PerformAction()
        {
            string message;

            try
            {
                // With no registered device there is nothing to read from, so the action ends
                // without a message.
                if (ScanResultItem.ExistingDevice != null)
                {
                    ScanResultItem.ExistingDevice.Upload();
                }
            }
            catch (FdtException excFdt)
            {
                // FDT failures are shown to the user and logged, then swallowed. The caller sees
                // the action as finished either way.
                message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotReadDataFromDevice, excFdt);
                Host.UserInterface.DisplayMessage(message, Text, MessageButton.OK, MessageType.Error);
                Logger.Error(Resources.FailedToReadDataFromDevice, excFdt);
            }
            catch (NullReferenceException excNull)
            {
                // A null reference during the upload is handled exactly like an FDT failure and is
                // not rethrown.
                message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotReadDataFromDevice, excNull);
                Host.UserInterface.DisplayMessage(message, Text, MessageButton.OK, MessageType.Error);
                Logger.Error(Resources.FailedToReadDataFromDevice, excNull);
            }
        }
    }
}
