/*
 * Adds a scanned device to the project through the shared scan result item. It first checks the
 * communication channel's DTM limit. It then creates a DTM from the selected matching device type,
 * copies the physical identifications to it and saves it. After a pause it applies the bus
 * address, communication parameters and tag. A failed limit check is only logged and ends the
 * action, failed address or parameter settings are logged at debug and skipped, and any other
 * FdtException is shown to the user and logged.
 */
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.UI;
using log4net;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// Scan result item action controller class to add a device to the project.
    /// </summary>
    [CLSCompliant(false)]
    public class ScanResultItemActionAddToProject : ScanResultItemAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanResultItemActionAddToProject"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="scanResultItem">The scan result item.</param>
        public ScanResultItemActionAddToProject(IFdtContainerHost host, IScanResultItem scanResultItem) : base(host, scanResultItem)
        {
        }

        /// <summary>
        /// Gets the button text.
        /// </summary>
        /// <value>
        /// The button text.
        /// </value>
        public override string Text
        {
            get { return LANLAVAN.BRAMENO.Fdt.Properties.Resources.ScanResultItemActionAddToProjectText; }
        }

        /// <summary>
        /// Performs the action.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Is OK here.")]
        public override void PerformAction()
        {
            try
            {
                // If this check throws, the action stops before any DTM is created.
                this.ScanResultItem.CommChannel.NetworkTopology.CheckForDeviceDtmLimit(true);
            }
            catch (FdtException fdtException)
            {
                // Only logged, with no message to the user.
                Logger.Error(Resources.FailedToAddDtm, fdtException);
                return;
            }
            catch (NullReferenceException exception)
            {
                Logger.Error(Resources.FailedToAddDtm, exception);
                return;
            }

            // An FdtException from any step below stops the remaining steps but keeps whatever DTM
            // was already added and saved.
            try
            {
                // The new node is stored on the scan result item so that later steps, and other
                // code reading NewDevice, use it.
                this.ScanResultItem.NewDevice = this.ScanResultItem.CommChannel.AddDtm(this.ScanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo);
                this.ScanResultItem.NewDevice.UpdatePhysicalDeviceIdentificationSet(this.ScanResultItem.PhysicalDeviceIdentifications);
                // Saved before the address, parameters and tag are set.
                this.ScanResultItem.NewDevice.SaveDtm();

                // Waiting after saving devices
                this.Host.UserInterface.WaitWhileTrueAndDoEvents(() => true, TimeSpan.FromSeconds(3));

                // A null or empty address skips this step.
                if (!string.IsNullOrEmpty(this.ScanResultItem.Address))
                {
                    try
                    {
                        // BusProtocolId is the value of the IdBusProtocolId identification, or an
                        // empty string when there is none.
                        this.ScanResultItem.NewDevice.SetProtocolSpecificBusAddress(this.ScanResultItem.BusProtocolId, this.ScanResultItem.Address);
                    }
                    catch (System.Exception exception)
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(Resources.CouldNotSetTheDtmAddress, exception);
                        }
                    }
                }

                // Sets ip address and port
                try
                {
                    // The scan result item itself is passed, so the new node can read the IP
                    // address and port the scan found.
                    this.ScanResultItem.NewDevice.SetProtocolSpecificCommParameters(this.ScanResultItem);
                }
                catch (System.Exception exception)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug(Resources.CouldNotSetTheIpAddressAndPort, exception);
                    }
                }

                // The DTM's default tag is only replaced when the scan supplied one.
                if (!string.IsNullOrEmpty(this.ScanResultItem.DeviceTag))
                {
                    this.ScanResultItem.NewDevice.Tag = this.ScanResultItem.DeviceTag;
                }
            }
            catch (FdtException exception)
            {
                string text = ExceptionHelper.BuildExceptionMessage(LANLAVAN.BRAMENO.Fdt.Properties.Resources.CouldNotAddDtm, exception);

                // Shown as an error dialog with only an OK button, then also logged.
                Host.UserInterface.DisplayMessage(text, LANLAVAN.BRAMENO.Fdt.Properties.Resources.AddDtm, MessageButton.OK, MessageType.Error);
                Logger.Error(Resources.FailedToAddDtm, exception);
            }
        }

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
