/*
 * Runs a scan of one communication channel and turns the answers into scan result items.
 * SendScanRequestOnChannel sends one scan request per supported protocol. Each request goes
 * through a protocol handler's proprietary scan handler or the channel's runtime proxy.
 * ScanFinishedCallback stores the answer as either FDT 1.2-style identifications or an FDT 2.0
 * result, then signals ScanResponseArrived. ReadIdentificationFromDevices reads more data for each
 * 1.2-style identification, and FillScanResult matches the answers against the channel's child
 * DTMs to decide each item's state. One progress item spans the calls: 0–20 while scanning, 20–70
 * while reading and 70–100 while filling.
 */
#define CODE_ANALYSIS

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
  using LANLAVAN.BRAMENO.Helpers;
  using LANLAVAN.BRAMENO.Fdt.Protocols;
  using LANLAVAN.BRAMENO.Fdt.Properties;
  using LANLAVAN.BRAMENO.Progress;
  using Jigfdt.Fdt100;
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Globalization;
  using System.Linq;
  using System.Threading;

  using System.Diagnostics.CodeAnalysis;
  using LANLAVAN.BRAMENO.Exception;

  /// <summary>
  /// The class implements IReportError, so ReadIdentificationFromDevices can pass itself to
  /// protocol handlers as their error sink.
  /// </summary>
  [CLSCompliant(false)]
  [SuppressMessage(
      "Microsoft.Maintainability",
      "CA1506:AvoidExcessiveClassCoupling",
      Justification = "Refactor later.")]
  public class ScanTaskItemChannel : IScanTaskItemChannel, IProgressProvider, IReportError, IDisposable
  {
    #region static and constant data

    /// <summary>
    /// One logger is shared by all instances. Every message this class writes goes out at debug
    /// level and only when debug logging is enabled.
    /// </summary>
    private static readonly log4net.ILog Logger =
      log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    #region instance data

    private readonly IFdtNetworkTopologyNodeCommChannel commChannel;

    private readonly IFdtContainerHost host;

    /// <summary>
    /// Passed unchanged into every ScanRequest sent through the runtime proxy. It is not used on
    /// the proprietary subtopology path.
    /// </summary>
    private readonly global::Fdt.Communication.ScanMode scanMode;

    private bool disposed;

    /// <summary>
    /// Set only by Cancel and never cleared again.
    /// </summary>
    private bool isCanceled;

    /// <summary>
    /// True from the moment a request is sent until ScanFinishedCallback runs. On the subtopology
    /// path it takes whatever ScanRequest returns.
    /// </summary>
    private bool isScanResponsePending;

    /// <summary>
    /// Set only when the finished callback's sender is a ProprietaryScanHandlerData. A later
    /// callback without such a sender leaves the earlier value in place.
    /// </summary>
    private ProprietaryScanHandlerData proprietaryScanResult;

    private IScanResult scanResult;

    private IProgressItem progressItem;

    /// <summary>
    /// Stays null until ScanFinishedCallback finds FDT 1.2 or proprietary data. Once set, both
    /// ReadIdentificationFromDevices and FillScanResult take their 1.2 branch, even when ScanResult
    /// is an FDT 2.0 result.
    /// </summary>
    private Collection<IScanIdentificationInfo> scanIdentifications;

    /// <summary>
    /// Created unsignaled. It is reset before each protocol's request and set by
    /// ScanFinishedCallback or Cancel. Being auto-reset, each Set releases a single waiter.
    /// </summary>
    private AutoResetEvent scanResponseArrived;

    private bool silent;

    #endregion

    #region constructor/destructor

    /// <summary>
    /// Both references are checked before any field is assigned, so a failed construction creates
    /// no progress item. The silent flag is not used here; it is handed to every scan result item
    /// built later.
    /// </summary>
    public ScanTaskItemChannel(IFdtContainerHost host, IFdtNetworkTopologyNodeCommChannel commChannel, global::Fdt.Communication.ScanMode scanMode, bool silent)
    {
      if (commChannel == null)
      {
        throw new ArgumentNullException("commChannel");
      }

      if (host == null)
      {
        throw new ArgumentNullException("host");
      }

      this.host = host;

      this.commChannel = commChannel;

      this.scanMode = scanMode;

      this.ScanResponseArrived = new AutoResetEvent(false);

      var translatableString = new TranslatableString(
          "StartingScanOnChannel_",
          Resources.ResourceManager.BaseName,
          System.Reflection.Assembly.GetExecutingAssembly().FullName,
          commChannel.Name);

      // Registers the progress item with the host's progress handler, with this instance as its
      // provider. Dispose is what cancels and releases it.
      this.ProgressItem = new ProgressItem(host.ProgressHandler, this, translatableString, 100, 0);

      this.Silent = silent;
    }

    /// <summary>
    /// The finalizer path passes false, so the progress item, a managed object, is left alone.
    /// </summary>
    ~ScanTaskItemChannel()
    {
      this.Dispose(false);
    }

    #endregion

    #region public properties

    public IFdtNetworkTopologyNodeCommChannel CommChannel
    {
      get { return this.commChannel; }
    }

    public IFdtContainerHost Host
    {
      get { return this.host; }
    }

    public bool IsCanceled
    {
      get { return this.isCanceled; }
    }

    public bool IsScanResponsePending
    {
      get { return this.isScanResponsePending; }
    }

    public IProgressItem ProgressItem
    {
      get { return this.progressItem; }
      private set { this.progressItem = value; }
    }

    public IProprietaryScanHandlerData ProprietaryScanResult
    {
      get { return this.proprietaryScanResult; }
    }

    public Collection<IScanIdentificationInfo> ScanIdentifications
    {
      get { return this.scanIdentifications; }
      private set { this.scanIdentifications = value; }
    }

    public global::Fdt.Communication.ScanMode ScanMode
    {
      get { return this.scanMode; }
    }

    public AutoResetEvent ScanResponseArrived
    {
      get { return this.scanResponseArrived; }
      private set { this.scanResponseArrived = value; }
    }

    public IScanResult ScanResult
    {
      get { return this.scanResult; }
    }

    public bool Silent
    {
      get { return this.silent; }
      set { this.silent = value; }
    }

    #endregion

    #region explicit interface implementation

    #region IProgressProvider

    /// <summary>
    /// Hands back the channel object itself as the context.
    /// </summary>
    public object ProgressContext
    {
      get { return this; }
    }

    /// <summary>
    /// A new TranslatableString is built on every read, so it always uses the current channel name.
    /// </summary>
    public ITranslatableString ProgressTitle
    {
      get
      {
        return new TranslatableString(
            "ScanOnChannel_Title",
            Resources.ResourceManager.BaseName,
            System.Reflection.Assembly.GetExecutingAssembly().FullName,
            this.commChannel.Name);
      }
    }

    #endregion

    #endregion

    #region public methods

    /// <summary>
    /// When a response is still pending, it waits a fixed 100 ms before marking the scan canceled.
    /// It then signals ScanResponseArrived, so a thread waiting for an answer wakes up even if none
    /// comes. It does not stop the request.
    /// </summary>
    public void Cancel()
    {
      if (this.IsScanResponsePending)
      {
        Thread.Sleep(100); // give the device some time to return the response
      }

      this.isCanceled = true;

      this.ScanResponseArrived.Set();
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "OK here.")]
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1502:AvoidExcessiveComplexity",
        Justification = "Refactor later.")]
    [SuppressMessage(
        "Microsoft.Reliability",
        "CA2000:Dispose objects before losing scope",
        Justification = "OK here.")]
    public void FillScanResult(Collection<IScanResultItem> collection)
    {
      if (collection == null)
      {
        throw new ArgumentNullException("collection");
      }
      // Null when the channel's container is not the concrete FdtContainer. In that case items are
      // still collected, but no OnDeviceFound notification is raised.
      var fdtContainer = this.CommChannel.FdtContainer as FdtContainer;

      // Distinguish the response based on the concrete type. An Fdt1.2 device
      // can also answer with valid Fdt1.2 or 2.0 data (the latter without
      // Hart 7 address, but with other Fdt2.0 data, e.g. the PDTag).
      // An Fdt2.0 device cannot respond with Fdt1.2 data.
      var fdt2ScanResult = this.ScanResult as IFdt2ScanResult;

      // ScanIdentifications is checked first, so 1.2-style or proprietary data wins over an FDT
      // 2.0 result. If neither kind of result is present, nothing is added and only the final 100%
      // step runs.
      if (this.ScanIdentifications != null)
      {
        //
        // Fdt1.2 data, or could also be response from an Fdt1.2 device with Fdt2.0 data.
        //

        var count = (double)this.ScanIdentifications.Count;
        // Counts are kept as doubles so the percentage division below is not integer division. An
        // empty list never runs the loop, so count is never a divisor when it is zero.
        var cur = (double)0;

        // A copy of the channel's children. Matched DTMs are removed from the copy, and whatever
        // is left becomes an unexpected device; the channel's own list is not changed.
        var remainingChildDtms =
            new List<IFdtNetworkTopologyNodeDtm>(this.CommChannel.ChildDtms);
        foreach (var scanIdentificationInfo in this.ScanIdentifications)
        {
          var translatableString = new TranslatableString(
              "ProcessingScanResultOfDevice_Of_Tag_OnChannel_",
              Resources.ResourceManager.BaseName,
              System.Reflection.Assembly.GetExecutingAssembly().FullName,
              (cur + 1).ToString(CultureInfo.InvariantCulture),
              count.ToString(CultureInfo.InvariantCulture),
              scanIdentificationInfo.IdDeviceTag.ToString(),
              this.commChannel.Name);

          this.ProgressItem.SetText(translatableString);
          // Maps the loop onto 70–100. With 4 devices: cur 0 gives 70, cur 1 gives 77.5, which
          // Math.Round takes to the even 78, and cur 3 gives 92.5, which rounds to 92. The value
          // 100 is only reached by the final step.
          this.ProgressItem.Percentage = (int)Math.Round(((cur * 30) / count) + 70, 0);

          // The protocol GUID is normalised through Guid.ToString, so the registry lookup uses the
          // same format as the address lookup below.
          var guid = new Guid(scanIdentificationInfo.ProtocolId.Value);
          var protocolHandler =
              this.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(
              guid.ToString());

          if (protocolHandler != null)
          {
            // The query is deferred, so it runs at FirstOrDefault against the list as it is now. A
            // child DTM already matched and removed for an earlier device cannot match again.
            // Addresses are compared as strings, ignoring case, after the handler has parsed the
            // scanned address.
            var matchingChildDtms =
                from childDtm in remainingChildDtms
                where
                    string.Compare(
                        childDtm.GetDeviceAddressAsString(guid),
                        protocolHandler.ParseBusAddress(scanIdentificationInfo.IdAddress.Value),
                        StringComparison.OrdinalIgnoreCase) == 0
                select childDtm;

            // If several children share the parsed address, only the first is paired; the others
            // may later be reported as unexpected.
            var existingChildDtm = matchingChildDtms.FirstOrDefault();

            var scanResultItem = new ScanResultItem12X(
                this.Host,
                this.commChannel,
                scanIdentificationInfo.IdAddress.Value,
                this.Silent,
                scanIdentificationInfo,
                existingChildDtm);

            // Candidate device types come from the active DTM catalog, matched against the item's
            // physical device identifications. The first candidate is preselected; with no
            // candidates, SelectedMatchingDeviceType stays null.
            scanResultItem.SetMatchingDeviceTypes(
                protocolHandler.GetListOfMatchingDtmDeviceTypes(
                scanResultItem.PhysicalDeviceIdentifications,
                this.Host.FdtContainer.ActiveDtmCatalog.DtmDeviceTypes));

            if (scanResultItem.MatchingDeviceTypes.Count > 0)
            {
              scanResultItem.SelectedMatchingDeviceType =
                  scanResultItem.MatchingDeviceTypes[0];
            }

            // State decision: with no paired DTM the device is new. Otherwise it is checked for a
            // differing type, then for matching serial numbers.
            if (existingChildDtm == null)
            {
              scanResultItem.State =
                  new ScanResultItemStateNewDeviceFound(this.Host, scanResultItem);
            }
            else
            {
              // Treated as different when nothing was preselected, or when name, version or vendor
              // name differ from the type assigned to the existing DTM. The || chain stops at the
              // null check, so the later accesses never run on a null selection.
              var areDeviceTypesDifferent =
                  scanResultItem.SelectedMatchingDeviceType == null ||
                  existingChildDtm.AssignedDtmDeviceType.Name !=
                      scanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo.Name ||
                  existingChildDtm.AssignedDtmDeviceType.Version !=
                      scanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo.Version ||
                  existingChildDtm.AssignedDtmDeviceType.Vendor.Name !=
                      scanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo.Vendor.Name;


              if (areDeviceTypesDifferent)
              {
                scanResultItem.State =
                    new ScanResultItemStateDeviceTypesDifferent(this.Host, scanResultItem);
              }
              else
              {
                var serialNumberIdentification = scanIdentificationInfo.SerialNumberIdentification;

                // With no serial number reference the result is SerialNumbersDifferent, not
                // identical. That is what happens when the existing DTM has no current physical
                // device identification.
                IDeviceIdentificationItem reference = null;
                // only do that when DTM is loaded
                if (existingChildDtm.CurrentPhysicalDeviceIdentification != null)
                {
                  reference = existingChildDtm.SerialNumberIdentification;
                }

                if (reference != null)
                {
                  // The scanned serial number is compared through Match against the reference's
                  // attribute item, not by plain value.
                  if (serialNumberIdentification.Match(reference.IdentAttributeItem))
                  {
                    scanResultItem.State = 
                        new ScanResultItemStateDeviceTypeAndSerialNumberIdentical(this.Host, scanResultItem);
                  }
                  else
                  {
                    scanResultItem.State =
                        new ScanResultItemStateSerialNumbersDifferent(this.Host, scanResultItem);
                  }
                }
                else
                {
                  scanResultItem.State =
                      new ScanResultItemStateSerialNumbersDifferent(this.Host, scanResultItem);
                }
              }

              // Removing the paired DTM keeps it out of later matches and out of the
              // unexpected-device pass below.
              remainingChildDtms.Remove(existingChildDtm);

              // update physical device identification set in case of existing child device, because
              // we could determine additional information, e.g. role, LRV, URV, etc.
              existingChildDtm.UpdatePhysicalDeviceIdentificationSet(scanResultItem.PhysicalDeviceIdentifications);
            }

            // add this item now to collection, because its status may change due to fetching additional data
            collection.Add(scanResultItem);

            // The item is already in the collection when the container is notified, so whatever
            // handles OnDeviceFound sees it there.
            if (fdtContainer != null)
            {
              fdtContainer.OnDeviceFound(scanResultItem);
            }
          } else
          {
          // A device whose protocol has no registered handler gets no item at all, only a debug
          // message. cur still advances, so the progress numbering stays aligned with the list.
          if (Logger.IsDebugEnabled)
            {
              var message =
                  string.Format(
                      CultureInfo.CurrentUICulture,
                      Resources.ProprietaryScanningIsNotSupportedForProtocol_,
                      scanIdentificationInfo.IdBusProtocol.Value);

              Logger.Debug(message);
            }

          } // if (protocolHandler != null)

          cur++;

        } // foreach (IScanIdentificationInfo scanIdentificationInfo in ScanIdentifications)

        // Every child DTM no device answered for is added as an unexpected device. It uses the
        // DTM's own bus address and no scan identification.
        foreach (var childDtm in remainingChildDtms)
        {
          var remainingDtm = childDtm;
          // Takes the protocol from the first required protocol of the DTM type, and indexes it
          // without a count check.
          var protocolId = remainingDtm.DtmTypeInfo.RequiredProtocols[0].ProtocolId;
          var scanResultItem = new ScanResultItem12X(
              this.Host,
              this.commChannel,
              remainingDtm.BusAddress,
              this.Silent,
              null,
              remainingDtm);

          var protocolHandler =
              this.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(
              protocolId.ToString());

          // Without a handler no device types are matched, but the item is still added as
          // unexpected.
          if (protocolHandler != null)
          {
            scanResultItem.SetMatchingDeviceTypes(
                protocolHandler.GetListOfMatchingDtmDeviceTypes(
                scanResultItem.PhysicalDeviceIdentifications,
                this.Host.FdtContainer.ActiveDtmCatalog.DtmDeviceTypes));

            if (scanResultItem.MatchingDeviceTypes.Count > 0)
            {
              scanResultItem.SelectedMatchingDeviceType =
                  scanResultItem.MatchingDeviceTypes[0];
            }
          }
          else
          {
          if (Logger.IsDebugEnabled)
            {
              var message =
                  string.Format(
                      CultureInfo.CurrentUICulture,
                      Resources.ProprietaryScanningIsNotSupportedForProtocol_,
                      protocolId.ToString());

              Logger.Debug(message);
            }

          } // if (protocolHandler != null)

          // The unexpected state is set whether or not a handler was found.
          scanResultItem.State = new ScanResultItemStateUnexpectedDevice(this.Host, scanResultItem);
          collection.Add(scanResultItem);
        } // foreach (IFdtNetworkTopologyNodeDtm childDtm in remainingChildDtms)

      } // if (ScanIdentifications != null)

      else if (fdt2ScanResult != null)
      {
        //
        // Fdt2.0 data only from device.
        //

        var count = (double)fdt2ScanResult.ScanInfos.Count;
        // The FDT 2.0 branch uses the same 70–100 mapping and the same matching and state logic as
        // the branch above. It differs in where it reads the address, tag and serial number.
        var cur = (double)0;

        var remainingChildDtms =
            new List<IFdtNetworkTopologyNodeDtm>(this.CommChannel.ChildDtms);
        foreach (var scanInfo in fdt2ScanResult.ScanInfos)
        {
          // An FDT 2.0 entry without a tag shows an empty string in the progress text.
          var translatableString = new TranslatableString(
              "ProcessingScanResultOfDevice_Of_Tag_OnChannel_",
              Resources.ResourceManager.BaseName,
              System.Reflection.Assembly.GetExecutingAssembly().FullName,
              (cur + 1).ToString(CultureInfo.InvariantCulture),
              count.ToString(CultureInfo.InvariantCulture),
              scanInfo.Tag == null ? string.Empty : scanInfo.Tag.Value,
              this.commChannel.Name);

          this.ProgressItem.SetText(translatableString);
          this.ProgressItem.Percentage = (int)Math.Round(((cur * 30) / count) + 70, 0);

          var protocolId = scanInfo.ProtocolId;
          var protocolHandler =
              this.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(
              protocolId.ToString());

          if (protocolHandler != null)
          {
            // A missing address is passed on as null, both to ParseBusAddress and to the new item.
            var address = scanInfo.Address == null ? null : scanInfo.Address.Address;

            var matchingChildDtms =
                from childDtm in remainingChildDtms
                where
                    string.Compare(
                        childDtm.GetDeviceAddressAsString(protocolId),
                        protocolHandler.ParseBusAddress(address),
                        StringComparison.OrdinalIgnoreCase) == 0
                select childDtm;

            var existingChildDtm = matchingChildDtms.FirstOrDefault();

            var scanResultItem = new ScanResultItem2(
                this.Host,
                this.commChannel,
                address,
                this.Silent,
                scanInfo,
                existingChildDtm);

            scanResultItem.SetMatchingDeviceTypes(
                protocolHandler.GetListOfMatchingDtmDeviceTypes(
                scanResultItem.PhysicalDeviceIdentifications,
                this.Host.FdtContainer.ActiveDtmCatalog.DtmDeviceTypes));

            if (scanResultItem.MatchingDeviceTypes.Count > 0)
            {
              scanResultItem.SelectedMatchingDeviceType =
                  scanResultItem.MatchingDeviceTypes[0];
            }

            if (existingChildDtm == null)
            {
              scanResultItem.State =
                  new ScanResultItemStateNewDeviceFound(this.Host, scanResultItem);
            }
            else
            {
              var areDeviceTypesDifferent =
                  scanResultItem.SelectedMatchingDeviceType == null ||
                  existingChildDtm.AssignedDtmDeviceType.Name !=
                      scanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo.Name ||
                  existingChildDtm.AssignedDtmDeviceType.Version !=
                      scanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo.Version ||
                  existingChildDtm.AssignedDtmDeviceType.Vendor.Name !=
                      scanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo.Vendor.Name;

              if (areDeviceTypesDifferent)
              {
                scanResultItem.State =
                    new ScanResultItemStateDeviceTypesDifferent(this.Host, scanResultItem);
              }
              else
              {
                // Here a scanned entry with no serial number also ends as SerialNumbersDifferent.
                // When both serial numbers are present they are compared by their Value.
                var serialNumber = scanInfo.SerialNumber;

                if (serialNumber != null)
                {
                  IDeviceIdentificationItem reference = null;

                  // only do that when DTM is loaded
                  if (existingChildDtm.CurrentPhysicalDeviceIdentification != null)
                  {
                    reference = existingChildDtm.SerialNumberIdentification;
                  }

                  if (reference != null)
                  {
                    // Plain equality of the two Value properties, unlike the Match call used for
                    // FDT 1.2 identifications.
                    if (reference.Value == serialNumber.Value)
                    {
                      scanResultItem.State =
                          new ScanResultItemStateDeviceTypeAndSerialNumberIdentical(this.Host, scanResultItem);
                    }
                    else
                    {
                      scanResultItem.State =
                          new ScanResultItemStateSerialNumbersDifferent(this.Host, scanResultItem);
                    }
                  }
                  else
                  {
                    scanResultItem.State =
                        new ScanResultItemStateSerialNumbersDifferent(this.Host, scanResultItem);
                  }
                }
                else
                {
                  scanResultItem.State =
                      new ScanResultItemStateSerialNumbersDifferent(this.Host, scanResultItem);
                }
              }

              // Same bookkeeping as in the 1.2 branch: the paired DTM leaves the remaining list
              // and receives the identifications gathered by the scan.
              remainingChildDtms.Remove(existingChildDtm);

              // update physical device identification set in case of existing child device, because
              // we could determine additional information, e.g. role, LRV, URV, etc.
              existingChildDtm.UpdatePhysicalDeviceIdentificationSet(scanResultItem.PhysicalDeviceIdentifications);
            }

            // add this item now to collection, because its status may change due to fetching additional data
            collection.Add(scanResultItem);

            if (fdtContainer != null)
            {
              fdtContainer.OnDeviceFound(scanResultItem);
            }
          } else
          {
          if (Logger.IsDebugEnabled)
            {
              var message =
                  string.Format(
                      CultureInfo.CurrentUICulture,
                      Resources.ProprietaryScanningIsNotSupportedForProtocol_,
                      scanInfo.ProtocolId);

              Logger.Debug(message);
            }

          } // if (protocolHandler != null)

          cur++;

        } // foreach (DeviceScanInfo scanInfo in ScanInfos)

        foreach (var childDtm in remainingChildDtms)
        {
          var remainingDtm = childDtm;
          var protocolId = remainingDtm.DtmTypeInfo.RequiredProtocols[0].ProtocolId;
          // Remaining DTMs are wrapped as ScanResultItem12X here too, with a null scan
          // identification, exactly as in the 1.2 branch.
          var scanResultItem = new ScanResultItem12X(
              this.Host,
              this.commChannel,
              remainingDtm.BusAddress,
              this.Silent,
              null,
              remainingDtm);

          var protocolHandler =
              this.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(
              protocolId.ToString());

          if (protocolHandler != null)
          {
            scanResultItem.SetMatchingDeviceTypes(
                protocolHandler.GetListOfMatchingDtmDeviceTypes(
                scanResultItem.PhysicalDeviceIdentifications,
                this.Host.FdtContainer.ActiveDtmCatalog.DtmDeviceTypes));

            if (scanResultItem.MatchingDeviceTypes.Count > 0)
            {
              scanResultItem.SelectedMatchingDeviceType =
                  scanResultItem.MatchingDeviceTypes[0];
            }
          }
          else
          {
          if (Logger.IsDebugEnabled)
            {
              var message =
                  string.Format(
                      CultureInfo.CurrentUICulture,
                      Resources.ProprietaryScanningIsNotSupportedForProtocol_,
                      protocolId.ToString());

              Logger.Debug(message);
            }

          } // if (protocolHandler != null)

          scanResultItem.State = new ScanResultItemStateUnexpectedDevice(this.Host, scanResultItem);
          collection.Add(scanResultItem);
        } // foreach (IFdtNetworkTopologyNodeDtm childDtm in remainingChildDtms)

      }
      else
      {
      if (Logger.IsDebugEnabled)
        {
          Logger.Debug(Resources.UnsupportedFdtVersion);
        }

      }

      {
        // Runs after whichever branch was taken, including the unsupported one, so the progress
        // always ends at 100.
        var translatableString = new TranslatableString(
            "ScanningOnChannel_HasBeenCompleted",
            Resources.ResourceManager.BaseName,
            System.Reflection.Assembly.GetExecutingAssembly().FullName,
            this.commChannel.Name);

        this.ProgressItem.SetText(translatableString);
        this.ProgressItem.Percentage = 100;
      }
    }

    /// <summary>
    /// Only 1.2-style or proprietary identifications are read here. For an FDT 2.0 result only a
    /// debug message is written, and progress is left where it was.
    /// </summary>
    public void ReadIdentificationFromDevices()
    {
      // Distinguish the response based on the concrete type. An Fdt1.2 device
      // can also answer with valid Fdt1.2 or 2.0 data (the latter without
      // Hart 7 address, but with other Fdt2.0 data, e.g. the PDTag).
      // An Fdt2.0 device cannot respond with Fdt1.2 data.
      var fdt2ScanResult = this.ScanResult as IFdt2ScanResult;

      // ScanIdentifications is checked before the FDT 2.0 result, in the same order FillScanResult
      // uses.
      if (this.ScanIdentifications != null)
      {
        var count = (double)this.ScanIdentifications.Count;
        var cur = (double)0;

        foreach (var scanIdentificationInfo in this.ScanIdentifications)
        {
          var translatableString = new TranslatableString(
              "ReadingFromDevice_Of_Tag_OnChannel_",
              Resources.ResourceManager.BaseName,
              System.Reflection.Assembly.GetExecutingAssembly().FullName,
              (cur + 1).ToString(CultureInfo.InvariantCulture),
              count.ToString(CultureInfo.InvariantCulture),
              scanIdentificationInfo.IdDeviceTag.ToString(),
              this.commChannel.Name);

          this.ProgressItem.SetText(translatableString);
          // Maps the loop onto 20–70. With 4 devices: cur 1 gives 32.5, which rounds to the even
          // 32, and cur 3 gives 57.5, which rounds to 58. The value 70 is only set by the
          // completion block below.
          this.ProgressItem.Percentage = (int)Math.Round(((cur * 50) / count) + 20, 0);

          // Unlike FillScanResult, this passes the identification's protocol id value straight to
          // the registry, without a Guid round trip.
          var protocolHandler =
              this.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(
              scanIdentificationInfo.ProtocolId.Value);

          if (protocolHandler != null)
          {
            try
            {
              // The handler fills more data into the identification itself, with this instance as
              // its error sink. The later FillScanResult run works on these updated objects.
              protocolHandler.UpdateScanIdentificationInfo(this.CommChannel, scanIdentificationInfo, this);
            }
            catch (System.Exception ex)
            {
              // A device that cannot be read is listed with what the scan found; the other devices are read on.
              this.ReportError(Resources.FailedToReadDataFromDevice, ex);
            }
          }
          else
          {
          if (Logger.IsDebugEnabled)
            {
              var message =
                  string.Format(
                      CultureInfo.CurrentUICulture,
                      Resources.ProprietaryScanningIsNotSupportedForProtocol_,
                      scanIdentificationInfo.IdBusProtocol.Value);

              Logger.Debug(message);
            }

          } // if (protocolHandler != null)

          cur++;

        } // foreach (IScanIdentificationInfo scanIdentificationInfo in ScanIdentifications)

        {
          var translatableString = new TranslatableString(
              "CollectionOfPhysicalDeviceInformationOnChannel_HasBeenCompleted",
              Resources.ResourceManager.BaseName,
              System.Reflection.Assembly.GetExecutingAssembly().FullName,
              this.commChannel.Name);

          this.ProgressItem.SetText(translatableString);
          this.ProgressItem.Percentage = 70;
        }

      } // if (ScanIdentifications != null)
      else if (fdt2ScanResult != null)
      {
      if (Logger.IsDebugEnabled)
        {
          Logger.Debug(Resources.Fdt2ScanningDoesNotReadActively);
        }

      }
      else
      {
      if (Logger.IsDebugEnabled)
        {
          Logger.Debug(Resources.UnsupportedFdtVersion);
        }

      }
    }

    #region IReportError

    /// <summary>
    /// This overload and the next only write to the debug log when it is enabled. Nothing is
    /// rethrown or stored, so an error never stops the scan or changes its results.
    /// </summary>
    public void ReportError(string description, Exception ex)
    {
      //
      // If there was an error, just report it to log4net as debug, because
      // the scan progress will continue to work and we would like to present
      // all found devices also in case of errors.
      //
      if (Logger.IsDebugEnabled)
      {
        // The text is built only when debug logging is on, so no message is formatted when it
        // would be thrown away.
        var message = ExceptionHelper.BuildExceptionMessage(description, ex);

        Logger.Debug(message);
      }
    }

    public void ReportError(string description)
    {
      //
      // If there was an error, just report it to log4net as debug, because
      // the scan progress will continue to work and we would like to present
      // all found devices also in case of errors.
      //
      if (Logger.IsDebugEnabled)
      {
        Logger.Debug(description);
      }
    }

    #endregion

    /// <summary>
    /// Sets progress to 0 and sends a request for each protocol the channel supports. It returns
    /// without waiting; answers come back through ScanFinishedCallback. A channel with no protocols
    /// jumps to 20 and sends nothing, so no callback runs and no signal comes from this path.
    /// </summary>
    public void SendScanRequestOnChannel()
    {
      var translatableString = new TranslatableString(
          "SendingScanRequestOnChannel_",
          Resources.ResourceManager.BaseName,
          System.Reflection.Assembly.GetExecutingAssembly().FullName,
          this.commChannel.Name);

      this.ProgressItem.SetText(translatableString);
      this.ProgressItem.Percentage = 0;

      if (this.CommChannel.SupportedProtocols.Count == 0)
      {
        this.ProgressItem.Percentage = 20;
      }
      else
      {

        //
        // Work-around:
        // We need to go online in order to get any reply from the underlying
        // communication layer, because the ACF gets its buffer of reply messages
        // cleared in GoOffline.
        //
        if (this.CommChannel.Dtm.IsOnline == false)
        {
          // Going online with the Scan connect mode happens once, before the loop, and only if the
          // DTM is offline.
          this.CommChannel.Dtm.GoOnline(global::Fdt.Dtm.ConnectMode.Scan);
        }

        foreach (var fdtBusCategory in this.CommChannel.SupportedProtocols)
        {
          // The shared event is reset before each protocol's request, so a signal left over from
          // an earlier protocol cannot release a waiter for this one.
          this.ScanResponseArrived.Reset();

          var protocolHandler =
              this.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(
              fdtBusCategory.ProtocolId.ToString());

          // Stays null when there is no handler for the protocol, or when the handler has no
          // proprietary scan handler. Either way the standard runtime scan below is used.
          IProprietaryScanHandler scanHandler = null;

          if (protocolHandler != null)
          {
            scanHandler = protocolHandler.ProprietaryScanHandler;
          }

          if (scanHandler != null)
          {
            var fdtChannel = this.CommChannel.FdtChannel as IFdtChannelSubTopology;
            // A fresh id for each request. It ties the HandleScanResponse registration to the
            // ScanRequest call that follows.
            var uniqueId = Guid.NewGuid().ToString();

            if (fdtChannel != null)
            {
              var dtm = this.CommChannel.Dtm;
              // On this path GoOnline is called every time, whatever the DTM's current state.
              dtm.GoOnline(global::Fdt.Dtm.ConnectMode.Scan);
              // The callbacks are registered with the proprietary handler before ScanRequest is
              // sent, so an answer that arrives at once still finds them in place.
              scanHandler.HandleScanResponse(uniqueId, dtm.DtmId, fdtBusCategory.ProtocolId.ToString(), this.ScanProgressCallback, this.ScanFinishedCallback, this.Host);

              // The pending flag takes the channel's return value here. On the two runtime-proxy
              // paths it is always set to true.
              this.isScanResponsePending = fdtChannel.ScanRequest(uniqueId);
            }
            else
            {
              var scanRequest = new global::Fdt.Communication.ScanRequest(fdtBusCategory.ProtocolId, this.scanMode);
              this.CommChannel.RuntimeFrameCommChannelProxy.Scan(scanRequest, this.ScanProgressCallback, this.ScanFinishedCallback);
              this.isScanResponsePending = true;
            }
          }
          else
          {
            var scanRequest = new global::Fdt.Communication.ScanRequest(fdtBusCategory.ProtocolId, this.scanMode);
            this.CommChannel.RuntimeFrameCommChannelProxy.Scan(scanRequest, this.ScanProgressCallback, this.ScanFinishedCallback);
            this.isScanResponsePending = true;
          }
        }
      }
    }

    #endregion

    #region methods

    /// <summary>
    /// Releases the progress item at most once. A progress item that is still active is marked
    /// canceled before it is disposed. The disposed flag is set on both paths, so a later call does
    /// nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        if (disposing)
        {
          if (this.ProgressItem != null)
          {
            if (this.ProgressItem.IsProgressActive)
            {
              this.ProgressItem.SetCanceled();
            }
            this.ProgressItem.Dispose();
            this.ProgressItem = null;
          }
        }
      }
      this.disposed = true;
    }

    /// <summary>
    /// Called once a scan finishes, through the runtime proxy or the proprietary handler. It wraps
    /// the raw result and derives ScanIdentifications from it, updates progress to 20 and signals
    /// ScanResponseArrived. A null result keeps the earlier ScanResult.
    /// </summary>
    private void ScanFinishedCallback(
        object sender, string dtmid, OEMFDTContainer.Runtime.ScanResult result)
    {
      this.isScanResponsePending = false;

      var count = 0;

      if (result != null)
      {
        this.scanResult = this.Host.WrapperFactory.CreateScanResult(result);
      }

      // A proprietary handler reports itself as the sender. Any other sender leaves the stored
      // proprietary data as it was.
      var phandlerData = sender as ProprietaryScanHandlerData;

      if (phandlerData != null)
      {
        this.proprietaryScanResult = phandlerData;
      }

      var fdt12XScanResult = this.ScanResult as IFdt12XScanResult;
      var fdt2ScanResult = this.ScanResult as IFdt2ScanResult;

      // Standard FDT 1.2 data takes priority over proprietary data. Proprietary data is turned
      // into identifications by the handler registered for its protocol id.
      if ((fdt12XScanResult != null) ||
          (this.ProprietaryScanResult != null))
      {
        if (fdt12XScanResult != null)
        {
          this.ScanIdentifications =
              new Collection<IScanIdentificationInfo>(
              fdt12XScanResult.ScanIdentificationInfos.ToList());
        }
        else
        {
          var protocolHandler =
              this.host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(
              this.ProprietaryScanResult.ProtocolId);
          this.ScanIdentifications =
              protocolHandler.CreateProprietaryScanIdentifications(
              this.ProprietaryScanResult);
        }
      }
      
      // The device count is 0 when neither kind of result is present. The progress text still
      // reports that count.
      if (this.ScanIdentifications != null)
        count = this.ScanIdentifications.Count;
      else if (fdt2ScanResult != null)
        count = fdt2ScanResult.ScanInfos.Count;

      var translatableString = new TranslatableString(
          "_NumberOfDevicesFoundOnChannel_",
          Resources.ResourceManager.BaseName,
          System.Reflection.Assembly.GetExecutingAssembly().FullName,
          count.ToString(CultureInfo.InvariantCulture),
          this.commChannel.Name);

      // Checked because the callback can arrive after Dispose has cleared the progress item. The
      // event below is signaled either way.
      if (this.ProgressItem != null)
      {
        this.ProgressItem.SetText(translatableString);
        this.ProgressItem.Percentage = 20;
      }

      this.ScanResponseArrived.Set();
    }

    /// <summary>
    /// Progress reports from the scan are accepted and ignored; only the finished callback changes
    /// state.
    /// </summary>
    private void ScanProgressCallback(object sender, string dtmid, OEMFDTContainer.Runtime.ScanResult result)
    {
    }

    #endregion

  }
}
