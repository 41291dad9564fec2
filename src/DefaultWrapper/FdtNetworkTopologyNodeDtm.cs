/*
 * Represents one DTM node in an FDT network topology and exposes the DTM events that subscribers
 * can observe. The constructor sets up synchronization objects and the command provider, then
 * wires a progress receiver to the container host's progress handler. It stores the runtime
 * frame's list item and topology node, then refreshes the restore commands. The proxy and
 * type-info fields are assigned after construction.
 */
using LANLAVAN.BRAMENO.Fdt.Progress;
using System.Diagnostics.CodeAnalysis;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
   using System;
   using System.Reflection;
   using System.Threading;
   using LANLAVAN.BRAMENO.Delegates;
   using LANLAVAN.BRAMENO.Fdt.DataHolders;
   using LANLAVAN.BRAMENO.Fdt.EventArguments;
   using LANLAVAN.BRAMENO.Fdt.Extensions;
   using LANLAVAN.BRAMENO.Fdt.Interfaces;
   using LANLAVAN.BRAMENO.Helpers;
   using LANLAVAN.BRAMENO.ReportErrors;
   using Fdt.Interfaces.DataHolders;
   using OEMFDTContainer.Runtime;

   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "OK here.")]
   [CLSCompliant(false)]
   public partial class FdtNetworkTopologyNodeDtm : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeDtm
   {
      private const int DtmFunctionsIndexOffset = 10000;
      private readonly AutoResetEvent uploadBeforeSaveFinished;
      private readonly object dtmProxyLock;
      private readonly FdtContainerProgressEventReceiver progressEventReceiver;
      private readonly IDTMListItem runtimeFrameDtmListItem;
      private readonly IDTMTopologyNode runtimeFrameDtmTopologyNode;
      private IDtmProxy dtmProxy;
      private IDtmTypeInfoProvider dtmTypeInfo;
      private bool uploadBeforeSaveSucess;

      #region constructors

      public FdtNetworkTopologyNodeDtm(IFdtContainerHost host, string name, IDTMListItem runtimeFrameDtmListItem, IDTMTopologyNode runtimeFrameDtmTopologyNode)
        : base(host, name)
      {
         // Starts unsignaled, so a wait blocks until Set is called; an AutoResetEvent returns to
         // unsignaled after releasing one waiter, so each signal lets one thread through.
         this.uploadBeforeSaveFinished = new AutoResetEvent(false);
         this.dtmProxyLock = new object();

         // Runs before the progress receiver and the runtime-frame references are assigned, so
         // those fields are still null at this point.
         this.FillCommandProvider();

         // The starting message is given as a resource key, a resource name and this assembly's
         // full name.
         TranslatableString startingMessage = new TranslatableString("StartingProgress", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
         // Host is usable here because the base constructor has already run; the receiver reports
         // through the host's progress handler on behalf of this node.
         this.progressEventReceiver = new FdtContainerProgressEventReceiver(this.Host.ProgressHandler, this, startingMessage, 100);
         // Cancellation requested through the receiver is routed to CancelOperation.
         this.progressEventReceiver.SetCancelDelegate(new CancelProc(this.CancelOperation));
         this.progressEventReceiver.ProgressItemChanged += this.HandleProgressItemChanged;

         this.runtimeFrameDtmListItem = runtimeFrameDtmListItem;
         this.runtimeFrameDtmTopologyNode = runtimeFrameDtmTopologyNode;

         // Runs last, after both runtime-frame references are stored.
         this.RefreshRestoreCommands();
      }

      #endregion

      #region events

      /// <summary>
      /// These are field-like events, so each stays null until a handler subscribes.
      /// </summary>
      public event EventHandler<DtmAuditTrailEventArgs> DtmAuditTrail;

      public event EventHandler<DtmAuditTrailEndEventArgs> DtmAuditTrailEnd;

      public event EventHandler<DtmAuditTrailStartEventArgs> DtmAuditTrailStart;

      public event EventHandler<DtmChangedEventArgs> DtmChanged;

      public event EventHandler<DtmChannelFunctionChangedEventArgs> DtmChannelFunctionChanged;

      public event EventHandler<DtmDeviceDataListChangedEventArgs> DtmDeviceDataListChanged;

      public event EventHandler<DtmDeviceTypeInfoChangedEventArgs> DtmDeviceTypeInfoChanged;

      public event EventHandler<DtmDownloadFinishedEventArgs> DtmDownloadFinished;

      public event EventHandler<DtmErrorEventArgs> DtmError;

      public event EventHandler<DtmFunctionChangedEventArgs> DtmFunctionChanged;

      public event EventHandler<DtmFunctionFinishedEventArgs> DtmFunctionFinished;

      public event EventHandler<DtmInstanceDataListChangedEventArgs> DtmInstanceDataListChanged;

      public event EventHandler<DtmLockChangedEventArgs> DtmLockChanged;

      #endregion
   }
}
