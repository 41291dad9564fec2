using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.XPath;

using LANLAVAN.BRAMENO.Fdt.Interfaces.Runtime;

using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
	/// <summary>
	/// The ProtocolHandlerCommon class allows providing functionality that is common for all protocol handler.
	/// </summary>
	[CLSCompliant(false)]
	public static class ProtocolHandlerCommon
	{
		#region Fields

		/// <summary>
		/// Data store for <see cref="ProtocolHandlerCommon.AdditionalDeviceInformation"/>.
		/// </summary>
		private static IXPathNavigable additionalDeviceInformation;

		/// <summary>
		/// Data store for <see cref="ProtocolHandlerCommon.HartExtendedSerialNumberLookupInformation"/>.
		/// </summary>
		private static IXPathNavigable hartExtendedSerialNumberLookupInformation;

		/// <summary>
		/// Data store for <see cref="ProtocolHandlerCommon.ProfibusIdentNumberLookupInformation"/>.
		/// </summary>
		private static IXPathNavigable profibusIdentNumberLookupInformation;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Provides access to additional device information.
		/// </summary>
		/// <value>A <see cref="IXPathNavigable"/> to the additional device information document.</value>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
		public static IXPathNavigable AdditionalDeviceInformation
		{
			// The table is loaded on first access and cached. If the resource is missing, null is
			// returned and nothing is cached, so each later access tries the load again.
			get
			{
				if (ProtocolHandlerCommon.additionalDeviceInformation == null)
				{
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					// XPathDocument reads the whole stream while it is built, so the stream can be
					// disposed as soon as the navigator exists.
					using (Stream stream = executingAssembly.GetManifestResourceStream("LANLAVAN.BRAMENO.Fdt.Resources.AdditionalDeviceInformation.xml"))
					{
						if (stream != null)
						{
							ProtocolHandlerCommon.additionalDeviceInformation = new XPathDocument(stream).CreateNavigator();
						}
					}
				}

				return ProtocolHandlerCommon.additionalDeviceInformation;
			}
		}

		/// <summary>
		/// Provides access to Hart extended device type Id lookup information (IdBusIdManufacturer == FD).
		/// </summary>
		/// <value>A <see cref="IXPathNavigable"/> to the additional device information document.</value>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
		public static IXPathNavigable HartExtendedSerialNumberLookupInformation
		{
			// Same caching as AdditionalDeviceInformation: loaded once, and retried on every
			// access while the resource is missing.
			get
			{
				if (ProtocolHandlerCommon.hartExtendedSerialNumberLookupInformation == null)
				{
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					using (Stream stream = executingAssembly.GetManifestResourceStream("LANLAVAN.BRAMENO.Fdt.Resources.HartExtendedSerialNumberLookup.xml"))
					{
						if (stream != null)
						{
							ProtocolHandlerCommon.hartExtendedSerialNumberLookupInformation = new XPathDocument(stream).CreateNavigator();
						}
					}
				}

				return ProtocolHandlerCommon.hartExtendedSerialNumberLookupInformation;
			}
		}

		/// <summary>
		/// Provides access to Profibus ident number lookup information.
		/// </summary>
		/// <value>A <see cref="IXPathNavigable"/> to the additional device information document.</value>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
		public static IXPathNavigable ProfibusIdentNumberLookupInformation
		{
			// Same caching as AdditionalDeviceInformation: loaded once, and retried on every
			// access while the resource is missing.
			get
			{
				if (ProtocolHandlerCommon.profibusIdentNumberLookupInformation == null)
				{
					Assembly executingAssembly = Assembly.GetExecutingAssembly();
					using (Stream stream = executingAssembly.GetManifestResourceStream("LANLAVAN.BRAMENO.Fdt.Resources.ProfibusIdentNumberLookup.xml"))
					{
						if (stream != null)
						{
							ProtocolHandlerCommon.profibusIdentNumberLookupInformation = new XPathDocument(stream).CreateNavigator();
						}
					}
				}

				return ProtocolHandlerCommon.profibusIdentNumberLookupInformation;
			}
		}

		#endregion Properties

		#region Handling of DeviceInformationText for GenericHart-, GenericProfibus- and GenericFoundationFieldbusHSE-Devices

		/// <summary>
		/// Decodes the provided proprietary firebus, profibus and hart device information to extract information on the device identification.
		/// </summary>
		/// <param name="information">Information on the device identification.</param>
		/// <returns><see cref="Match"/> on match or empty <see cref="Match"/>.</returns>
		public static Match DecodeProprietaryIpcDeviceInformation(string information)
		{
			// Not anchored, so the first "IPC-Code:" anywhere in the text is used. All parts are
			// decimal digits, and the fourth part is optional. For "IPC-Code:26-5-7" the groups
			// are 26, 5 and 7, and deviceDescrRev is unmatched. A null argument makes Regex.Match
			// throw.
			Regex regex = new Regex("IPC-Code:(?<manufacturer>\\d+)-(?<deviceTypeId>\\d+)\\-(?<commandRevision>\\d+)(\\-(?<deviceDescrRev>\\d+))?");
			return regex.Match(information);
		}

		/// <summary>
		/// Decodes the provided proprietary device information to extract information on the device identification.
		/// </summary>
		/// <param name="information">Information on the device identification.</param>
		/// <returns><see cref="Match"/> on match or empty <see cref="Match"/>.</returns>
		public static Match DecodeProprietaryMehtDeviceInformation(string information)
		{
			// The three parts after "-Vers.:" are split on hyphens, so no part can contain a
			// hyphen. The "." after "Vers" matches any character, and an optional "D" or "DD" and
			// line break may come before the hyphen. The description is everything lazily matched
			// before that.
			Regex regex = new Regex("(?<description>.*?)\\n?D?D?-Vers.:(?<manufacturer>[^-]+)-(?<deviceTypeId>[^-]+)\\-(?<deviceRevLevel>[^-]+)(\\-(?<deviceDescrRev>\\d+))?");
			return regex.Match(information);
		}

		/// <summary>
		/// Decodes a specific value of a proprietary meht device information to extract information on the device identification.
		/// </summary>
		/// <param name="dtmDeviceIdentification">Dtm device identification.</param>
		/// <param name="idValueProtocolSpecificName">Name of devices IdBusProtocolId value (e.g.: PROFIBUS-DP).</param>
		/// <param name="idValueName">Name of MehtInfoText object value to decode.</param>
		/// <param name="itemName">Name of device information (e.g.: HART-device protocol).</param>
		/// <returns><see cref="CustomIdentValue"/> on match or <see langword="null"/>.</returns>
		public static CustomIdentValue DecodeProprietaryMehtDeviceInformationItem(IDtmDeviceIdentification dtmDeviceIdentification, string itemName, string idValueName, string idValueProtocolSpecificName)
		{
			return ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, itemName, idValueName, idValueProtocolSpecificName, new ValueConverterPassThrough());
		}

		/// <summary>
		/// Decodes a specific value of a proprietary meht device information to extract information on the device identification.
		/// </summary>
		/// <param name="dtmDeviceIdentification">Dtm device identification.</param>
		/// <param name="idValueProtocolSpecificName">Name of devices IdBusProtocolId value (e.g.: PROFIBUS-DP).</param>
		/// <param name="idValueName">Name of MehtInfoText object value to decode.</param>
		/// <param name="itemName">Name of device information (e.g.: HART-device protocol).</param>
		/// <param name="valueConverter">The converter for the value.</param>
		/// <returns><see cref="CustomIdentValue"/> on match or <see langword="null"/>.</returns>
		public static CustomIdentValue DecodeProprietaryMehtDeviceInformationItem(IDtmDeviceIdentification dtmDeviceIdentification, string itemName, string idValueName, string idValueProtocolSpecificName, IValueConverterString valueConverter)
		{
			if (dtmDeviceIdentification == null)
			{
				throw new ArgumentNullException("dtmDeviceIdentification");
			}

			if (valueConverter == null)
			{
				throw new ArgumentNullException("valueConverter");
			}

			string deviceInformation = dtmDeviceIdentification.DeviceType.DeviceTypeInformation;
			// This case-insensitive pre-check skips building the regexes when the item name is
			// absent. The regexes below are case-sensitive, so passing this check does not
			// guarantee a match.
			if (deviceInformation.IndexOf(itemName, 0, StringComparison.OrdinalIgnoreCase) < 0)
			{
				return null;
			}

			// An item starts after ";**", and a line break is allowed between those three
			// characters. The item name may carry a "_LIST" suffix, followed by one or more values
			// each led by "=" or "::". The item ends at the end of the text or at the next ";**".
			// For "...;**HART_REV=5::6;**X=1" with item name HART_REV, the match is "=5::6". The
			// item name is inserted into the pattern as it stands, so any regex meta characters in
			// it act as pattern syntax.
			Regex itemValueRegularExpression = new Regex(string.Format(CultureInfo.InvariantCulture, @"(?<=;(\r?\n)?\*(\r?\n)?\*(\r?\n)?{0:s}(_LIST)?)((=|::).+?)+?(?=$|;(\r?\n)?\*(\r?\n)?\*(\r?\n)?)", itemName));
			Match decodedValues = itemValueRegularExpression.Match(deviceInformation);

			if (decodedValues.Success == true)
			{
				// Picks out each run of characters that follows a separator. The class excludes
				// '(', '=', '|', ':' and ')', so none of these can appear inside a value. "=5::6"
				// yields "5" and "6".
				Regex convertValues = new Regex(@"((?<=(=|::))[^(=|::)]+)+?");

				MatchCollection convertedValues = convertValues.Matches(decodedValues.Value);

				// Exactly one value becomes a single CustomIdentValue. Any other count, including
				// zero, becomes a list, so an item whose text holds only separator characters
				// gives an empty list.
				if (convertedValues.Count == 1)
				{
					CustomIdentValue idValue = new CustomIdentValue(idValueProtocolSpecificName, valueConverter.ConvertValue(convertedValues[0].Value), idValueName);
					return idValue;
				}

				CustomIdentValueList listValue = new CustomIdentValueList(idValueProtocolSpecificName, idValueName);
				foreach (Match convertedValue in convertedValues)
				{
					listValue.AddValue(valueConverter.ConvertValue(convertedValue.Value));
				}

				return listValue;
			}

			// Min and max are only looked for when no plain or _LIST form of the item exists. The
			// plain form takes precedence even if _MIN or _MAX entries are also present.
			Regex itemValueMinRegularExpression = new Regex(string.Format(CultureInfo.InvariantCulture, @"(?<=;(\r?\n)?\*(\r?\n)?\*(\r?\n)?{0:s}(_MIN))((=|::).+?)+?(?=$|;(\r?\n)?\*(\r?\n)?\*(\r?\n)?)", itemName));
			Regex itemValueMaxRegularExpression = new Regex(string.Format(CultureInfo.InvariantCulture, @"(?<=;(\r?\n)?\*(\r?\n)?\*(\r?\n)?{0:s}(_MAX))((=|::).+?)+?(?=$|;(\r?\n)?\*(\r?\n)?\*(\r?\n)?)", itemName));

			Match decodedValuesMin = itemValueMinRegularExpression.Match(deviceInformation);
			Match decodedValueMax = itemValueMaxRegularExpression.Match(deviceInformation);

			if (decodedValuesMin.Success == true || decodedValueMax.Success == true)
			{
				string valueMin = null;
				string valueMax = null;

				if (decodedValuesMin.Success == true)
				{
					// The leading separator ("::" or "=") is dropped from the match, so "::3" and
					// "=3" give "3". A match of fewer than two characters cannot
					// occur, because a separator plus at least one character is required.
					valueMin = valueConverter.ConvertValue(decodedValuesMin.Value.Substring(decodedValuesMin.Value.StartsWith("::", StringComparison.Ordinal) ? 2 : 1));
				}

				if (decodedValueMax.Success == true)
				{
					valueMax = valueConverter.ConvertValue(decodedValueMax.Value.Substring(decodedValueMax.Value.StartsWith("::", StringComparison.Ordinal) ? 2 : 1));
				}

				// A range may be open on one side: the bound whose entry was not found stays null.
				CustomIdentValueRange value = new CustomIdentValueRange(idValueProtocolSpecificName, valueMin, valueMax, idValueName);
				return value;
			}

			// Null when neither a plain, list, min nor max form of the item is present.
			return null;
		}

		/// <summary>
		/// Decodes a specific value of a proprietary meht device information to extract information on the device identification.
		/// </summary>
		/// <param name="dtmDeviceIdentification">Dtm device identification.</param>
		/// <param name="idValueProtocolSpecificName">Name of devices IdBusProtocolId value (e.g.: PROFIBUS-DP).</param>
		/// <param name="idValueName">Name of MehtInfoText object value to decode.</param>
		/// <param name="itemName">Name of device information (e.g.: HART-device protocol).</param>
		/// <param name="customIdentAttributes">Custom ident attributes of dtm identification.</param>
		/// <seealso cref="ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(IDtmDeviceIdentification,string,string,string,System.Collections.ObjectModel.Collection{IIdentAttributeItem})"/>
		public static void DecodeProprietaryMehtDeviceInformationItem(IDtmDeviceIdentification dtmDeviceIdentification, string itemName, string idValueName, string idValueProtocolSpecificName, Collection<IIdentAttributeItem> customIdentAttributes)
		{
			ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, itemName, idValueName, idValueProtocolSpecificName, customIdentAttributes, new ValueConverterPassThrough());
		}

		/// <summary>
		/// Decodes a specific value of a proprietary meht device information to extract information on the device identification.
		/// </summary>
		/// <param name="dtmDeviceIdentification">Dtm device identification.</param>
		/// <param name="idValueProtocolSpecificName">Name of devices IdBusProtocolId value (e.g.: PROFIBUS-DP).</param>
		/// <param name="idValueName">Name of MehtInfoText object value to decode.</param>
		/// <param name="itemName">Name of device information (e.g.: HART-device protocol).</param>
		/// <param name="customIdentAttributes">Custom ident attributes of dtm identification.</param>
		/// <param name="valueConverter">The converter for the value.</param>
		public static void DecodeProprietaryMehtDeviceInformationItem(IDtmDeviceIdentification dtmDeviceIdentification, string itemName, string idValueName, string idValueProtocolSpecificName, Collection<IIdentAttributeItem> customIdentAttributes, IValueConverterString valueConverter)
		{
			if (customIdentAttributes == null)
			{
				throw new ArgumentNullException("customIdentAttributes");
			}

			CustomIdentValue customIdentValue = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(dtmDeviceIdentification, itemName, idValueName, idValueProtocolSpecificName, valueConverter);

			if (customIdentValue != null)
			{
				// Name is compared with == (ordinal, case-sensitive).
				IEnumerable<IIdentAttributeItem> attritubes = from identAttribute in customIdentAttributes
															  where identAttribute.Name == idValueName
															  select identAttribute;

				IIdentAttributeItem attribute = attritubes.FirstOrDefault();

				if (attribute != null)
				{
					// An existing attribute with the same name is replaced, so the decoded value
					// takes precedence. Only the first such attribute is removed; any others stay
					// in place.
					customIdentAttributes.Remove(attribute);
				}

				// The attribute is created through the host's wrapper factory reached from the
				// identification. The collection is left untouched when nothing was decoded.
				customIdentAttributes.Add(dtmDeviceIdentification.WrapperFactory.Host.WrapperFactory.CreateIdentAttribute(customIdentValue));
			}
		}
		#endregion Handling of DeviceInformationText for GenericHart-, GenericProfibus- and GenericFoundationFieldbusHSE-Devices

		#region Custom Ident

		/// <summary>
		/// Gets the dtm device-identification value.
		/// </summary>
		/// <param name="customIdentValueName">Name of custom identifier value (e.g.: IdManufacturer).</param>
		/// <param name="dtmDeviceTypeInfo">Dtm device type information.</param>
		/// <param name="protocolIdValue">Id bus protocol value.</param>
		/// <returns>The dtm device-identification or <see langword="null"/>.</returns>
		public static IDeviceIdentificationItem GetDtmIdentificationValue(String customIdentValueName, IDtmDeviceTypeInfo dtmDeviceTypeInfo, IDeviceIdentificationItem protocolIdValue)
		{
			if ((protocolIdValue == null) || (dtmDeviceTypeInfo == null))
			{
				return null;
			}

			// DTM identifications are looked up by the value of the physical device's bus protocol
			// id. The DTM's own entries under other protocols are never compared.
			ReadOnlyCollection<IDeviceIdentificationItem> dtmIdentificationItems = dtmDeviceTypeInfo.GetDtmDeviceIdentificationsByProtocol(protocolIdValue.Value);

			if (dtmIdentificationItems == null)
			{
				return null;
			}

			// Id is compared ordinally, so names must match in case, for example "IdTypeID" in
			// IsIdTypeIdMatching. When several items share the name, the first one wins.
			IEnumerable<IDeviceIdentificationItem> dtmIdentificationValues =
				from dtmIdentificationItem in dtmIdentificationItems
				where dtmIdentificationItem.Id == customIdentValueName
				select dtmIdentificationItem;

			IDeviceIdentificationItem dtmIdentificationValue = dtmIdentificationValues.FirstOrDefault();

			return dtmIdentificationValue;
		}

		/// <summary>
		/// Gets the physical device-identification value.
		/// </summary>
		/// <param name="customIdentValueName">Name of custom identifier value (e.g.: IdManufacturer).</param>
		/// <param name="physicalIdentificationItems">Ready only collection of physical device descriptions.</param>
		/// <returns>The physical device-identification or <see langword="null"/>.</returns>
		public static IDeviceIdentificationItem GetHardwareIdentificationValue(string customIdentValueName, IEnumerable<IDeviceIdentificationItem> physicalIdentificationItems)
		{
			if (physicalIdentificationItems == null)
			{
				return null;
			}

			IEnumerable<IDeviceIdentificationItem> physicalIdentValues =
				from physicalIdentificationItem in physicalIdentificationItems
				where physicalIdentificationItem.Id == customIdentValueName
				select physicalIdentificationItem;

			IDeviceIdentificationItem physicalIdentValue = physicalIdentValues.FirstOrDefault();

			return physicalIdentValue;
		}

		/// <summary>
		/// Gets the protocol id (e.g.: IdBusProtocolId).
		/// </summary>
		/// <param name="physicalIdentificationItems">Ready only collection of physical device descriptions.</param>
		/// <returns>The dtm device-identification or <see langword="null"/>.</returns>
		public static IDeviceIdentificationItem GetProtocolId(IEnumerable<IDeviceIdentificationItem> physicalIdentificationItems)
		{
			if (physicalIdentificationItems == null)
			{
				return null;
			}

			// The protocol id is always found under the fixed name "IdBusProtocolId".
			IEnumerable<IDeviceIdentificationItem> protocolIds =
				from physicalIdentificationItem in physicalIdentificationItems
				where physicalIdentificationItem.Id == "IdBusProtocolId"
				select physicalIdentificationItem;

			IDeviceIdentificationItem protocolId = protocolIds.FirstOrDefault();

			return protocolId;
		}

		/// <summary>
		/// Determines whether the custom ident values match.
		/// </summary>
		/// <param name="customIdentValueName">Name of custom identifier value (e.g.: IdManufacturer).</param>
		/// <param name="dtmDeviceTypeInfo">The Dtm device type information.</param>
		/// <param name="physicalIdentificationItems">The device identification items of the physical device.</param>
		/// <returns>
		/// <see langword="true"/> if the values are matched or equal, otherwise <see langword="false"/>.
		/// </returns>
		public static bool IsCustomIdentificationMatching(String customIdentValueName, IDtmDeviceTypeInfo dtmDeviceTypeInfo, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems)
		{
			if ((dtmDeviceTypeInfo == null) || (physicalIdentificationItems == null))
			{
				return false;
			}

			// Without a protocol id the DTM side cannot be looked up, so the result is treated as
			// no match even if both sides lack the value.
			IDeviceIdentificationItem protocolIdValue = ProtocolHandlerCommon.GetProtocolId(physicalIdentificationItems);

			if (protocolIdValue == null)
			{
				return false;
			}

			IDeviceIdentificationItem physicalIdentificationValue = ProtocolHandlerCommon.GetHardwareIdentificationValue(customIdentValueName, physicalIdentificationItems);

			IDeviceIdentificationItem dtmIdentificationValue = ProtocolHandlerCommon.GetDtmIdentificationValue(customIdentValueName, dtmDeviceTypeInfo, protocolIdValue);

			// A value missing on both sides counts as matching. A value missing on only one side
			// never matches.
			if (physicalIdentificationValue == null && dtmIdentificationValue == null)
			{
				// No value available for both sides
				return true;
			}

			if ((physicalIdentificationValue != null) && (dtmIdentificationValue != null) && physicalIdentificationValue.Match(dtmIdentificationValue))
			{
				// A value exists for both sides and the DTM value matches the physical value.
				return true;
			}

			// This is a fallback for when Match rejects the pair: equal raw strings, ignoring
			// case, still count as a match. For example "0x1A" and "0x1a" match here.
			if ((physicalIdentificationValue != null) && (dtmIdentificationValue != null) && (string.Compare(physicalIdentificationValue.Value, dtmIdentificationValue.Value, StringComparison.OrdinalIgnoreCase) == 0))
			{
				// A value exists for both sides and the DTM value matches the physical value. At least match the decoded string value.
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether the custom ident values are present on each side and does not (partially) matches.
		/// </summary>
		/// <param name="customIdentValueName">Name of custom identifier value (e.g.: IdManufacturer).</param>
		/// <param name="dtmDeviceTypeInfo">The Dtm device type information.</param>
		/// <param name="physicalIdentificationItems">The device identification items of the physical device.</param>
		/// <returns>
		/// <see langword="true"/> if values are present on both sides and do not (partially) match, otherwise <see langword="false"/>.
		/// </returns>
		public static bool IsCustomIdentificationPresentOnEachSideAndNotPartiallyMatching(String customIdentValueName, IDtmDeviceTypeInfo dtmDeviceTypeInfo, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems)
		{
			if ((dtmDeviceTypeInfo == null) || (physicalIdentificationItems == null))
			{
				return false;
			}

			IDeviceIdentificationItem protocolIdValue = ProtocolHandlerCommon.GetProtocolId(physicalIdentificationItems);

			if (protocolIdValue == null)
			{
				return false;
			}

			IDeviceIdentificationItem physicalIdentificationValue = ProtocolHandlerCommon.GetHardwareIdentificationValue(customIdentValueName, physicalIdentificationItems);

			IDeviceIdentificationItem dtmIdentificationValue = ProtocolHandlerCommon.GetDtmIdentificationValue(customIdentValueName, dtmDeviceTypeInfo, protocolIdValue);

			// True only when both sides have a non-empty value that neither matches nor equals the
			// other, and the DTM value does not contain the physical one. The checks below each
			// return false for one of these exclusions.
			if (physicalIdentificationValue == null)
			{
				// No value available for physical side!
				return false;
			}

			if (dtmIdentificationValue == null)
			{
				// No value available for DTM side!
				return false;
			}

			if (String.IsNullOrEmpty(physicalIdentificationValue.Value))
			{
				// no value for side of physical device
				return false;
			}

			if (String.IsNullOrEmpty(dtmIdentificationValue.Value))
			{
				// no value for side of DTM
				return false;
			}

			if (physicalIdentificationValue.Match(dtmIdentificationValue))
			{
				// A value exists for both sides and the DTM value matches the physical value. Should already be checked...
				return false;
			}

			if ((String.Compare(physicalIdentificationValue.Value, dtmIdentificationValue.Value, StringComparison.OrdinalIgnoreCase) == 0))
			{
				// A value exists for both sides and the DTM value matches the physical value. At least match the decoded string value. Should already be checked...
				return false;
			}

			// Containment ignores case and is checked in one direction only. A DTM value
			// "0x11,0x12" contains the physical "0x12" and so returns false. A physical value that
			// contains the DTM value still returns true.
			if (dtmIdentificationValue.Value.ToUpperInvariant().Contains(physicalIdentificationValue.Value.ToUpperInvariant()))
			{
				// DTM side value contains (but does not match) the values of physcial device.
				return false;
			}

			return true;
		}

		/// <summary>
		/// Determines whether the dtm describes a device with generic device-type.
		/// </summary>
		/// <param name="dtmDeviceTypeInfo">The Dtm device type information.</param>
		/// <returns>
		/// <see langword="true"/> if the dtm describes a device with generic device-type.
		/// </returns>
		public static bool IsGeneric(IDtmDeviceTypeInfo dtmDeviceTypeInfo)
		{
			if (dtmDeviceTypeInfo == null)
			{
				return false;
			}

			bool isGeneric = false;
			// A single identification flagged as generic is enough to make the whole DTM generic.
			foreach (IDtmDeviceIdentification dtmDeviceIdentification in dtmDeviceTypeInfo.DeviceIdentifications)
			{
				IIdentAttributeItem genericRevision = dtmDeviceIdentification.GetCustomIdentValue("IdGenericRevision");

				// Only the exact string "1" counts as generic; values such as "01" or " 1" do not.
				// A missing attribute counts as not generic.
				if ((genericRevision != null) && (string.CompareOrdinal(genericRevision.Value, "1") == 0))
				{
					isGeneric = true;
					break;
				}
			}

			return isGeneric;
		}

		/// <summary>
		/// Determines whether the id manufacturer values match.
		/// </summary>
		/// <param name="dtmDeviceTypeInfo">The Dtm device type information.</param>
		/// <param name="physicalIdentificationItems">The device identification items of the physical device.</param>
		/// <returns>
		/// <see langword="true"/> if the values are matched or equal, otherwise <see langword="false"/>.
		/// </returns>
		public static bool IsIdManufacturerMatching(IDtmDeviceTypeInfo dtmDeviceTypeInfo, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems)
		{
			// Result rules, including that a value missing on both sides counts as matching, are
			// those of IsCustomIdentificationMatching.
			return ProtocolHandlerCommon.IsCustomIdentificationMatching("IdManufacturer", dtmDeviceTypeInfo, physicalIdentificationItems);
		}

		/// <summary>
		/// Determines whether the id software revision values match.
		/// </summary>
		/// <param name="dtmDeviceTypeInfo">The Dtm device type information.</param>
		/// <param name="physicalIdentificationItems">The device identification items of the physical device.</param>
		/// <returns>
		/// <see langword="true"/> if the values are matched or equal, otherwise <see langword="false"/>.
		/// </returns>
		public static bool IsIdSoftwareRevisionMatching(IDtmDeviceTypeInfo dtmDeviceTypeInfo, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems)
		{
			return ProtocolHandlerCommon.IsCustomIdentificationMatching("IdSoftwareRevision", dtmDeviceTypeInfo, physicalIdentificationItems);
		}

		/// <summary>
		/// Determines whether the id type id values match.
		/// </summary>
		/// <param name="dtmDeviceTypeInfo">The Dtm device type information.</param>
		/// <param name="physicalIdentificationItems">The device identification items of the physical device.</param>
		/// <returns>
		/// <see langword="true"/> if the values are matched or equal, otherwise <see langword="false"/>.
		/// </returns>
		public static bool IsIdTypeIdMatching(IDtmDeviceTypeInfo dtmDeviceTypeInfo, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems)
		{
			// The name "IdTypeID" is compared ordinally, so its upper-case "ID" must match the
			// identification items exactly.
			return ProtocolHandlerCommon.IsCustomIdentificationMatching("IdTypeID", dtmDeviceTypeInfo, physicalIdentificationItems);
		}
		#endregion Custom Ident
	}
}
