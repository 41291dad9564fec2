using System.Collections.Generic;
using System.Collections.ObjectModel;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.Interfaces;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.UI;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// Add the selected device from the scanned network to the project and scan all devices in the network
    /// This is CLS compliant 
    /// </summary>
    [System.CLSCompliant(false)]
    public class ScanResultItemActionAddToProjectAndScan : ScanResultItemActionAddToProject
    {
        /// <summary>
        /// Creates a new instance of class ScanResultItemActionAddToProjectAndScan
        /// </summary>
        /// <param name="host">The host where the scan result item is registered</param>
        /// <param name="scanResultItem">The registered scan result item</param>
        public ScanResultItemActionAddToProjectAndScan(IFdtContainerHost host, IScanResultItem scanResultItem)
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
                return Resources.ScanResultItemActionAddToProjectAndScanText;
            }
        }

        /// <summary>
        /// Perform the action
        /// </summary>
        public override void PerformAction()
        {
            // The base action runs first, so its effect remains even when this method returns
            // early below.
            base.PerformAction();

            // A null NewDevice or a node of any other type ends the action after the base step.
            var fdtDevice = ScanResultItem.NewDevice as FdtNetworkTopologyNodeDtm;

            if (fdtDevice == null)
            {
                return;
            }

            // Only Comm and Gateway categories get a scan task. Every other category stops after
            // the base step.
            if ((fdtDevice.DtmTypeInfo.DtmType == global::Fdt.Dtm.DtmCategory.Comm) ||
                (fdtDevice.DtmTypeInfo.DtmType == global::Fdt.Dtm.DtmCategory.Gateway))
            {
                // The task is attached before the channel dialog. If the user cancels, an empty,
                // unstarted task stays linked to the result item.
                ScanResultItem.LinkedScanTask = new ScanTaskItem(Host, ScanResultItem.Silent);

                // The channels are copied first, so the read-only view does not follow later
                // changes to fdtDevice.CommChannels.
                List<IFdtNetworkTopologyNodeCommChannel> inputCommChannelsList = new List<IFdtNetworkTopologyNodeCommChannel>(fdtDevice.CommChannels);
                ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel> inputCommChannels = new ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel>(inputCommChannelsList);

                // In silent mode the dialog is skipped and every channel is scanned.
                if (!ScanResultItem.Silent)
                {
                    // Every channel is offered and preselected. Only OK narrows the set to the
                    // user's selection.
                    SelectMultipleCommChannelResult selectMultipleCommChannelResult = Host.FdtUserInterface.SelectCommChannels(Resources.SelectCommChannelsToScan, inputCommChannels, inputCommChannels, MessageButton.OKCancel, DefaultMessageButton.Button3);

                    if (selectMultipleCommChannelResult.ResultMessage == ResultMessage.OK)
                    {
                        inputCommChannels = selectMultipleCommChannelResult.SelectedItems;
                    }
                    else
                    {
                        return;
                    }
                }

                foreach (IFdtNetworkTopologyNodeCommChannel commChannel in inputCommChannels)
                {
                    ScanResultItem.LinkedScanTask.AddCommChannel(commChannel);
                }

                ScanResultItem.LinkedScanTask.Start();
            }
        }
    }
}
