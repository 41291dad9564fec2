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
    /// This action handles the download of device data from engineering system to device.
    /// Download Device data to the scanned device
    /// This is CLS compliant 
    /// </summary>
    [System.CLSCompliant(false)]
    public class ScanResultItemActionDownloadDtmData : ScanResultItemAction
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Creates a new instance of class ScanResultItemActionDownloadDtmData
        /// </summary>
        /// <param name="host">The host where the scan result item is registered</param>
        /// <param name="scanResultItem">The registered scan result item</param>
        public ScanResultItemActionDownloadDtmData(IFdtContainerHost host, IScanResultItem scanResultItem)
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
                return Resources.ScanResultItemActionDownloadDtmDataText;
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
                // With no registered device there is nothing to write to, so the action ends
                // without a message.
                if (ScanResultItem.ExistingDevice != null)
                {
                    ScanResultItem.ExistingDevice.Download();
                }
            }
            catch (FdtException excFdt)
            {
                // FDT failures are shown to the user and logged, then swallowed. The caller sees
                // the action as finished either way.
                message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotWriteDataToDevice, excFdt);
                Host.UserInterface.DisplayMessage(message, Text, MessageButton.OK, MessageType.Error);
                Logger.Error(Resources.FailedToWriteDataToDevice, excFdt);
            }
            catch (NullReferenceException excNull)
            {
                // A null reference during the download gets the same message and log text as an
                // FDT failure. It is not rethrown either.
                message = ExceptionHelper.BuildExceptionMessage(Resources.CouldNotWriteDataToDevice, excNull);
                Host.UserInterface.DisplayMessage(message, Text, MessageButton.OK, MessageType.Error);
                Logger.Error(Resources.FailedToWriteDataToDevice, excNull);
            }
        }
    }
}
