#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
	/// <summary>Helper class for generating logging details</summary>
	public class LoggingDetailBuilder
	{
		/// <summary>
		/// Every Append method writes into this single buffer and ToString returns all of it, so
		/// the output is the concatenation of every call made on the instance, in call order.
		/// </summary>
		private readonly StringBuilder stringBuilder = new StringBuilder();

		/// <summary>Initializes a new instance of the <see cref="LoggingDetailBuilder" /> class.</summary>
		public LoggingDetailBuilder()
		{
		}

		/// <summary>Type marker of a device identification line.</summary>
		public const char DeviceIdentificationInfo = 'I';

		/// <summary>Type marker of a DTM information line.</summary>
		public const char DtmInfo = 'D';

		/// <summary>Defines the max count of detail tree columns.</summary>
		/// <remarks>
		/// Because of the limitation of Excel, the count of columns must be less than 16,384. 
		/// The count of matching DTM device type columns is therefore limited to this value,
		/// leaving room for the leading columns.
		/// </remarks>
		public const int MaxColumnCount = 16100;

		/// <summary>Type marker of a scan result item line.</summary>
		public const char ScanResultItemInfo = 'S';

		/// <summary>The column delimiter.</summary>
		public const char Tab = '\t';

		/// <summary>Appends all information about installed DTM device types to the logging.</summary>
		/// <param name="dtmCatalog">The DTM catalog.</param>
		/// <param name="writeDeviceTypeInformation">Write the device type information, too.</param>
		/// <param name="progressItem">The progress item.</param>
		public void AppendDtmCatalog(IDtmCatalog dtmCatalog, bool writeDeviceTypeInformation, IProgressItem progressItem)
		{
			if (dtmCatalog == null)
			{
				throw new ArgumentNullException("dtmCatalog");
			}

			// The percentage comes from the count before it is incremented, so the first device
			// type reports 0 and the last reports less than 100. The loop runs only when
			// DtmDeviceTypes is non-empty, so maxCount is never zero in the division.
			int counter = 0;
			int maxCount = dtmCatalog.DtmDeviceTypes.Count;

			foreach (IDtmDeviceTypeInfo deviceType in dtmCatalog.DtmDeviceTypes)
			{
				if (progressItem != null)
				{
					// The 100d makes the division floating point. With 3 device types the values
					// are 0, 33 and 66, because the cast truncates.
					progressItem.Percentage = (int)(100d * counter / maxCount);
				}

				counter++;
				AppendLine("======================================================================================");
				AppendLine();
				AppendLoggingDetailLine(DtmInfo, "DTM Device Type:", deviceType.Name);
				AppendLoggingDetailLine(DtmInfo, "DTM Device Type Vendor:", deviceType.Vendor.Name);
				AppendLoggingDetailLine(DtmInfo, "DTM Device Type Version:", deviceType.Version);
				AppendLoggingDetailLine(DtmInfo, "DTM Device Type Date:", deviceType.DeviceTypeDate);
				AppendLoggingDetailLine(DtmInfo, "DTM Name:", deviceType.Dtm.Name);
				AppendLoggingDetailLine(DtmInfo, "DTM Vendor:", deviceType.Dtm.Vendor.Name);
				AppendLoggingDetailLine(DtmInfo, "DTM Version:", deviceType.Dtm.Version);
				AppendLoggingDetailLine(DtmInfo, "DTM Date:", deviceType.Dtm.DtmDate);
				AppendLoggingDetailLine(DtmInfo, "FDT Version:", deviceType.Dtm.FdtVersion.ToString());
				AppendLine();

				foreach (IDtmProtocol protocol in deviceType.RequiredProtocols)
				{
					AppendLine();
					AppendLoggingDetailLine(DtmInfo, "Protocol Id:", protocol.ProtocolId.ToString());
					AppendLoggingDetailLine(DtmInfo, "Protocol:", protocol.Name);

					IEnumerable<string> identificationIdList = GetIdentificationIdList(deviceType, protocol);
					// Only enumerates into an array when the list is not already one, so the id
					// sequence is walked once per protocol.
					var identificationIdsOfDevice = identificationIdList as string[] ?? identificationIdList.ToArray();
					ReadOnlyCollection<IDeviceIdentificationItem> identificationItemsByProtocol = deviceType.GetDtmDeviceIdentificationsByProtocol(protocol.ProtocolId);

					// The ids are distinct, but several identification items may share an id. Only
					// the first item with a given id is written, so its name and DisplayValue
					// stand for all items with that id.
					foreach (string identificationId in identificationIdsOfDevice)
					{
						string identificationName = string.Empty;

						IEnumerable<IDeviceIdentificationItem> identificationQuery = identificationItemsByProtocol.Where(item => item.Id == identificationId);
						IDeviceIdentificationItem firstIdentificationItem = identificationQuery.FirstOrDefault();
						if (firstIdentificationItem != null)
						{
							identificationName = firstIdentificationItem.Name;
						}

						// Every row has the form "I", tab, "id - name", tab, value. When no item
						// matches, the name stays empty and the value column is left blank, so the
						// row keeps its column layout.
						AppendLoggingDetailLine(DeviceIdentificationInfo, identificationId + " - " + identificationName, firstIdentificationItem != null ? firstIdentificationItem.DisplayValue : null);
					}
				}

				if (writeDeviceTypeInformation)
				{
					AppendLine();
					AppendLine("DeviceTypeInformation:");
					AppendLine("======================");
					AppendLine();
					AppendLine(deviceType.DeviceTypeInformation);
				}

				AppendLine();
			}

			AppendLine("======================================================================================");
		}

		/// <summary>Appends all information about given DTM device type to the logging.</summary>
		/// <param name="dtmDeviceType">Typer of the DTM device.</param>
		/// <param name="writeDeviceTypeInformation">Write the device type information, too.</param>
		/// <exception cref="ArgumentNullException"><paramref name="dtmDeviceType"/> is null.</exception>
		public void AppendDtmDeviceType(IDtmDeviceTypeInfo dtmDeviceType, bool writeDeviceTypeInformation)
		{
			if (dtmDeviceType == null)
			{
				throw new ArgumentNullException("dtmDeviceType");
			}

			AppendLoggingDetailLine(DtmInfo, "DTM Device Type:", dtmDeviceType.Name);
			AppendLoggingDetailLine(DtmInfo, "DTM Device Type Vendor:", dtmDeviceType.Vendor.Name);
			AppendLoggingDetailLine(DtmInfo, "DTM Device Type Version:", dtmDeviceType.Version);
			AppendLoggingDetailLine(DtmInfo, "DTM Device Type Date:", dtmDeviceType.DeviceTypeDate);
			AppendLoggingDetailLine(DtmInfo, "DTM Name:", dtmDeviceType.Dtm.Name);
			AppendLoggingDetailLine(DtmInfo, "DTM Vendor:", dtmDeviceType.Dtm.Vendor.Name);
			AppendLoggingDetailLine(DtmInfo, "DTM Version:", dtmDeviceType.Dtm.Version);
			AppendLoggingDetailLine(DtmInfo, "DTM Date:", dtmDeviceType.Dtm.DtmDate);
			AppendLoggingDetailLine(DtmInfo, "FDT Version:", dtmDeviceType.Dtm.FdtVersion.ToString());
			AppendLoggingDetailLine(DtmInfo, "DTM Type:", dtmDeviceType.DtmType.ToString());

			// Protocols are printed as "Name (Id)". This uses the current UI culture, unlike the
			// invariant culture used for Quality in AppendScanResultItem.
			foreach (IDtmProtocol protocol in dtmDeviceType.RequiredProtocols)
			{
				AppendLoggingDetailLine(DtmInfo, "Required Protocol:", string.Format(CultureInfo.CurrentUICulture, "{0} ({1})", protocol.Name, protocol.ProtocolId));
			}

			foreach (IDtmProtocol protocol in dtmDeviceType.SupportedProtocols)
			{
				AppendLoggingDetailLine(DtmInfo, "Supported Protocol:", string.Format(CultureInfo.CurrentUICulture, "{0} ({1})", protocol.Name, protocol.ProtocolId));
			}

			AppendLine();

			// The identification detail is produced only for required protocols. Supported
			// protocols are listed above and nothing more.
			foreach (IDtmProtocol protocol in dtmDeviceType.RequiredProtocols)
			{
				AppendLine();
				AppendLoggingDetailLine(DtmInfo, "Protocol Id:", protocol.ProtocolId.ToString());
				AppendLoggingDetailLine(DtmInfo, "Protocol:", protocol.Name);

				IEnumerable<string> identificationIdList = GetIdentificationIdList(dtmDeviceType, protocol);
				var identificationIdsOfDevice = identificationIdList as string[] ?? identificationIdList.ToArray();
				ReadOnlyCollection<IDeviceIdentificationItem> identificationItemsByProtocol = dtmDeviceType.GetDtmDeviceIdentificationsByProtocol(protocol.ProtocolId);

				foreach (string identificationId in identificationIdsOfDevice)
				{
					string identificationName = string.Empty;

					IEnumerable<IDeviceIdentificationItem> identificationQuery = identificationItemsByProtocol.Where(item => item.Id == identificationId);
					IDeviceIdentificationItem firstIdentificationItem = identificationQuery.FirstOrDefault();
					if (firstIdentificationItem != null)
					{
						identificationName = firstIdentificationItem.Name;
					}

					AppendLoggingDetailLine(DeviceIdentificationInfo, identificationId + " - " + identificationName, firstIdentificationItem != null ? firstIdentificationItem.DisplayValue : null);
				}
			}

			if (writeDeviceTypeInformation)
			{
				AppendLine();
				AppendLine("DeviceTypeInformation:");
				AppendLine("======================");
				AppendLine();
				AppendLine(dtmDeviceType.DeviceTypeInformation);
				AppendLine();
			}
		}

		/// <summary>Appends a line.</summary>
		public void AppendLine()
		{
			stringBuilder.AppendLine();
		}

		/// <summary>Appends a line with the given text.</summary>
		/// <param name="text">The text.</param>
		public void AppendLine([Localizable(false)] string text)
		{
			stringBuilder.AppendLine(text);
		}

		/// <summary>Appends a logging detail.</summary>
		/// <param name="typeValue">The type value.</param>
		/// <param name="title">The title.</param>
		/// <param name="value">The content.</param>
		public void AppendLoggingDetail(char typeValue, [Localizable(false)] string title, string value)
		{
			// The text is written without a line break, so callers can add extra tab-separated
			// columns to the same row before ending it.
			stringBuilder.Append(typeValue);
			stringBuilder.Append(Tab);

			stringBuilder.Append(title);
			stringBuilder.Append(Tab);

			// A null value still leaves the trailing tab, so an empty value column stays in place.
			if (value != null)
			{
				stringBuilder.Append(value);
			}
		}

		/// <summary>Appends a logging detail line.</summary>
		/// <param name="typeValue">The column type value.</param>
		/// <param name="title">The detail title.</param>
		/// <param name="value">The column value.</param>
		public void AppendLoggingDetailLine(char typeValue, [Localizable(false)] string title, string value)
		{
			AppendLoggingDetail(typeValue, title, value);

			stringBuilder.AppendLine();
		}

		/// <summary>Appends the given scan result item to the logging.</summary>
		/// <param name="scanResultItem">The scan result item.</param>
		/// <exception cref="ArgumentNullException"><paramref name="scanResultItem"/> is null.</exception>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Refactor later.")]
		public void AppendScanResultItem(ScanResultItem scanResultItem)
		{
			if (scanResultItem == null)
			{
				throw new ArgumentNullException("scanResultItem");
			}

			AppendLoggingDetailLine(ScanResultItemInfo, "Channel:", scanResultItem.CommChannelName);
			AppendLoggingDetailLine(ScanResultItemInfo, "Address:", scanResultItem.Address);
			AppendLoggingDetailLine(ScanResultItemInfo, "Device Tag:", scanResultItem.DeviceTag);
			AppendLoggingDetailLine(ScanResultItemInfo, "State:", scanResultItem.State.Text);
			AppendLoggingDetailLine(ScanResultItemInfo, "Action:", scanResultItem.State.SelectedAction.Text);
			AppendLoggingDetailLine(ScanResultItemInfo, "Serial Number:", scanResultItem.SerialNumber != null ? scanResultItem.SerialNumber.DisplayValue : null);
			AppendLine();

			// Each call writes one row. The first value column is the selected type, then come the
			// candidates with Quality of at most 6 in enumeration order. Every row applies the
			// same filter and order, so a candidate sits in the same column on every row.
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "Quality:", item => item.Quality.ToString(CultureInfo.InvariantCulture));
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "Quality Details:", item => item.GetQualityDeterminationDetails());
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "Compatible:", item => item.IsCompatible.ToString());
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "DTM Device Type:", item => item.DtmDeviceTypeInfo.Name);
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "DTM Device Type Vendor:", item => item.DtmDeviceTypeInfo.Vendor.Name);
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "DTM Device Type Version:", item => item.DtmDeviceTypeInfo.Version);
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "DTM Device Type Date:", item => item.DtmDeviceTypeInfo.DeviceTypeDate);
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "DTM Name:", item => item.DtmDeviceTypeInfo.Dtm.Name);
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "DTM Vendor:", item => item.DtmDeviceTypeInfo.Dtm.Vendor.Name);
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "DTM Version:", item => item.DtmDeviceTypeInfo.Dtm.Version);
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "DTM Date:", item => item.DtmDeviceTypeInfo.Dtm.DtmDate);
			AppendMatchingDeviceTypeDetailLine(scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, "FDT Version:", item => item.DtmDeviceTypeInfo.Dtm.FdtVersion.ToString());

			AppendLine();
			// The identification rows that follow use the same candidate columns as the rows
			// above, so each device value lines up under its DTM type.
			AppendMatchingDeviceIdentificationDetailLines(scanResultItem.PhysicalDeviceIdentifications, scanResultItem.SelectedMatchingDeviceType, scanResultItem.MatchingDeviceTypes, scanResultItem.BusProtocolId);
		}

		/// <summary>Returns the built logging string.</summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents the whole logging.
		/// </returns>
		public override string ToString()
		{
			return stringBuilder.ToString();
		}

		/// <summary>Gets a distinct list of device protocol identification type ids for the given device type and protocol.</summary>
		/// <param name="dtmDeviceType">The DTM device type.</param>
		/// <param name="protocol">The DTM protocol.</param>
		/// <returns>Distinct list of device protocol identification type ids for the given device type and protocol.</returns>
		private static IEnumerable<string> GetIdentificationIdList(IDtmDeviceTypeInfo dtmDeviceType, IDtmProtocol protocol)
		{
			// A List with Contains keeps first-seen order while removing duplicates, at quadratic
			// cost in the number of items.
			var idList = new List<string>();
			ReadOnlyCollection<IDeviceIdentificationItem> identificationItems = dtmDeviceType.GetDtmDeviceIdentificationsByProtocol(protocol.ProtocolId);
			// A null collection from GetDtmDeviceIdentificationsByProtocol gives an empty list. In
			// contrast, the callers in this class use the same result in Where without a null
			// check.
			if (identificationItems != null)
			{
				foreach (IDeviceIdentificationItem identificationItem in identificationItems)
				{
					if (!idList.Contains(identificationItem.Id))
					{
						idList.Add(identificationItem.Id);
					}
				}
			}

			return idList;
		}

		/// <summary>Gets a distinct list of device protocol identification type ids.</summary>
		/// <param name="physicalDeviceIdentifications">The device identifications.</param>
		/// <param name="matchingDeviceTypes">The matching device types.</param>
		/// <param name="busProtocolId">The device bus protocol id.</param>
		/// <returns>Distinct list of device protocol identification type ids.</returns>
		private static IEnumerable<string> GetIdentificationIdList(IEnumerable<IDeviceIdentificationItem> physicalDeviceIdentifications, IEnumerable<IMatchingDtmDeviceType> matchingDeviceTypes, string busProtocolId)
		{
			var idList = new List<string>();
			// Ids reported by the physical device come first. Ids known only to candidate DTMs
			// follow, so each id gets a row even when the device did not report it.
			foreach (IDeviceIdentificationItem deviceIdentificationItem in physicalDeviceIdentifications)
			{
				if (!idList.Contains(deviceIdentificationItem.Id))
				{
					idList.Add(deviceIdentificationItem.Id);
				}
			}

			foreach (IMatchingDtmDeviceType matchingDeviceType in matchingDeviceTypes)
			{
				// This must be the same Quality cutoff used when writing the columns. Otherwise
				// rows would name ids whose columns no candidate ever fills.
				if (matchingDeviceType.Quality <= 6)
				{
					foreach (IDeviceIdentificationItem deviceIdentificationItem in matchingDeviceType.DtmDeviceTypeInfo.GetDtmDeviceIdentificationsByProtocol(busProtocolId))
					{
						if (!idList.Contains(deviceIdentificationItem.Id))
						{
							idList.Add(deviceIdentificationItem.Id);
						}
					}
				}
			}

			return idList;
		}

		/// <summary>Appends a string column. (or a tab in our case)</summary>
		/// <param name="value">The value.</param>
		private void AppendLoggingColumn(string value)
		{
			// The tab always comes before the value, so a null value still takes up one column and
			// the alignment is kept.
			stringBuilder.Append(Tab);

			if (value != null)
			{
				stringBuilder.Append(value);
			}
		}

		/// <summary>Appends the matching device type detail line.</summary>
		/// <param name="physicalDeviceIdentifications">The device identifications.</param>
		/// <param name="selectedMatchingDeviceType">Type of the selected matching DTM device.</param>
		/// <param name="matchingDeviceTypes">The matching device types.</param>
		/// <param name="busProtocolId">The device bus protocol id.</param>
		private void AppendMatchingDeviceIdentificationDetailLines(ReadOnlyCollection<IDeviceIdentificationItem> physicalDeviceIdentifications, IMatchingDtmDeviceType selectedMatchingDeviceType, ReadOnlyCollection<IMatchingDtmDeviceType> matchingDeviceTypes, string busProtocolId)
		{
			IEnumerable<string> identificationIdList = GetIdentificationIdList(physicalDeviceIdentifications, matchingDeviceTypes, busProtocolId);
			var identificationIds = identificationIdList as string[] ?? identificationIdList.ToArray();
			foreach (string identificationId in identificationIds)
			{
				string identificationName = string.Empty;

				IEnumerable<IDeviceIdentificationItem> identificationQuery = physicalDeviceIdentifications.Where(item => item.Id == identificationId);
				IDeviceIdentificationItem firstIdentificationItem = identificationQuery.FirstOrDefault();
				if (firstIdentificationItem != null)
				{
					identificationName = firstIdentificationItem.Name;
				}
				else
				{
					if (selectedMatchingDeviceType != null)
					{
						ReadOnlyCollection<IDeviceIdentificationItem> identificationItemsByProtocol = selectedMatchingDeviceType.DtmDeviceTypeInfo.GetDtmDeviceIdentificationsByProtocol(busProtocolId);
						IEnumerable<IDeviceIdentificationItem> identificationQuery2 = identificationItemsByProtocol.Where(item => item.Id == identificationId);
						IDeviceIdentificationItem firstIdentificationItem2 = identificationQuery2.FirstOrDefault();
						if (firstIdentificationItem2 != null)
						{
							identificationName = firstIdentificationItem2.Name;
						}
					}
				}

				// The count starts at 1 for the leading detail column. Candidate columns are then
				// capped so that the total stays at or below MaxColumnCount.
				var columnCount = 0;
				AppendLoggingDetail(DeviceIdentificationInfo, identificationId + " - " + identificationName, (firstIdentificationItem != null) ? firstIdentificationItem.DisplayValue : null);
				columnCount++;

				foreach (IMatchingDtmDeviceType matchingDeviceType in matchingDeviceTypes)
				{
					if (matchingDeviceType.Quality <= 6)
					{
						// Once the limit is reached, the remaining candidates on this row are
						// dropped. Every row has the same cap, so the columns stay aligned.
						if (columnCount >= MaxColumnCount)
						{
							// Excel allows only a limited count of columns.
							break;
						}

						ReadOnlyCollection<IDeviceIdentificationItem> identificationItemsByProtocol = matchingDeviceType.DtmDeviceTypeInfo.GetDtmDeviceIdentificationsByProtocol(busProtocolId);
						IEnumerable<IDeviceIdentificationItem> identificationQuery2 = identificationItemsByProtocol.Where(item => item.Id == identificationId);
						IDeviceIdentificationItem firstIdentificationItem2 = identificationQuery2.FirstOrDefault();

						AppendLoggingColumn(firstIdentificationItem2 != null ? firstIdentificationItem2.DisplayValue : null);
						columnCount++;
					}
				}

				AppendLine();
			}
		}

		/// <summary>Appends the matching device type detail line.</summary>
		/// <param name="selectedMatchingDtmDeviceType">DTM type of the selected matching DTM device.</param>
		/// <param name="matchingDtmDeviceTypes">The matching DTM device types.</param>
		/// <param name="title">The detail title.</param>
		/// <param name="func">Function which gets the column value.</param>
		private void AppendMatchingDeviceTypeDetailLine(IMatchingDtmDeviceType selectedMatchingDtmDeviceType, IEnumerable<IMatchingDtmDeviceType> matchingDtmDeviceTypes, [Localizable(false)] string title, Func<IMatchingDtmDeviceType, string> func)
		{
			int columnCount = 0;

			// With no selection, the first value column is empty but still present, so the
			// candidate columns do not shift left.
			AppendLoggingDetail(DtmInfo, title, selectedMatchingDtmDeviceType != null ? func(selectedMatchingDtmDeviceType) : null);
			columnCount++;

			foreach (IMatchingDtmDeviceType matchingDtmDeviceType in matchingDtmDeviceTypes)
			{
				if (matchingDtmDeviceType.Quality <= 6)
				{
					if (columnCount >= MaxColumnCount)
					{
						// Excel allows only a limited count of columns.
						break;
					}

					AppendLoggingColumn(func(matchingDtmDeviceType));
					columnCount++;
				}
			}

			AppendLine();
		}
	}
}
