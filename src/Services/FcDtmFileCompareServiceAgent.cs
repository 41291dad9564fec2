using System;
using System.Linq;
using System.Xml;
using log4net;

namespace LANLAVAN.BRAMENO.Fdt.Services
{
	/// <summary>
	/// Agent which can verify whether a file is a matching FdtContainer for a given DTM by filtering by vendor, device name and communication protocol
	/// </summary>
	public class FcDtmFileCompareServiceAgent : IFcDtmFileCompareService
	{
		private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private FcDtmFilterParameter dtmFilterParameter;

		/// <summary>
		/// A data object holding information about the DTM which is used to filter the matching FdtContainers
		/// </summary>
		public FcDtmFilterParameter FcDtmFilterParameter
		{
			get { return dtmFilterParameter; }
			set { dtmFilterParameter = value; }
		}

		/// <summary>
		/// Reads information about DTM and devices supported by the FdtContainer located in the file at the given path
		/// </summary>
		/// <param name="filePath">The path of the file</param>
		/// <returns>A data object holding information about the DTM and devices supported by the FdtContainer</returns>
		public static FcDtmFilterParameter ReadFileParameter(string filePath)
		{
			FcDtmFilterParameter parameters = new FcDtmFilterParameter();

			var settings = new XmlReaderSettings {IgnoreWhitespace = true};

			// Opening the reader can throw for a missing or unreadable file. That happens before
			// the try block, so such exceptions reach the caller instead of producing a null
			// result.
			XmlReader xmlReader = XmlReader.Create(filePath, settings);
			string protocol, protocolId;

			try
			{
				// Vendor and DeviceType are read as attributes of the root element. If either is
				// missing, GetAttribute leaves that property null.
				xmlReader.MoveToContent();
				parameters.VendorName = xmlReader.GetAttribute("Vendor");
				parameters.DeviceTypeName = xmlReader.GetAttribute("DeviceType");

				// Reading stops at the first node that is not named RequiredProtocol. This
				// includes an end tag, so only RequiredProtocol elements placed directly after the
				// root start tag are collected.
				while (xmlReader.Read() && xmlReader.Name == "RequiredProtocol")
				{
					protocol = xmlReader.GetAttribute("Protocol");
					protocolId = xmlReader.GetAttribute("ProtocolId");
					parameters.AddRequiredProtocol(protocolId, protocol);
				}

				return parameters;
			}
			catch (XmlException e)
			{
				Logger.Error(Properties.Resources.ReadingDtmFileParameterFailed, e);
				// Malformed XML is logged and gives null, and CompareDtmAndFileParameter treats
				// null as a non-match.
				return null;
			}
			finally
			{
				xmlReader.Close();
			}
		}

		/// <summary>
		/// Checks whether the given <paramref name="filePath"/> represents a matching FdtContainer for the given <paramref name="dtmParameter"/> object
		/// </summary>
		/// <param name="dtmParameter">The parameters of a DTM which are to be used as filter</param>
		/// <param name="filePath">The path of the file to be analyzed</param>
		/// <returns>True if the file contains a Fdt Container file that mathces the given parameters</returns>
		public bool FileMatchesDtm(FcDtmFilterParameter dtmParameter, string filePath)
		{
			if (!String.IsNullOrEmpty(filePath))
			{
				FcDtmFilterParameter fileParameter = ReadFileParameter(filePath);
				return CompareDtmAndFileParameter(dtmParameter, fileParameter);
			}

			return false;
		}

		/// <summary>
		/// Checks whether the given <paramref name="filePath"/> represents a matching FdtContainer for the DTM given in the <see cref="FcDtmFileCompareServiceAgent.FcDtmFilterParameter"/>
		/// </summary>
		/// <param name="filePath">The path of the file to be analyzed</param>
		/// <returns>True if the file contains a Fdt Container file that mathces the given parameters</returns>
		public bool FileMatchesDtm(string filePath)
		{
			if (!String.IsNullOrEmpty(filePath))
			{
				FcDtmFilterParameter fileParameter = ReadFileParameter(filePath);
				return CompareDtmAndFileParameter(this.FcDtmFilterParameter, fileParameter);
			}

			return false;
		}

		/// <summary>
		/// Check if the given <paramref name="fileParameter"/> is a match for the given <paramref name="dtmParameter"/> by comparing vendor, device name and communication protocol
		/// </summary>
		/// <param name="dtmParameter">The parameters of a DTM which are to be used as filter</param>
		/// <param name="fileParameter">The paramaters of a Fdt Container file which are analyzed if they match the Dtm Parameters</param>
		/// <returns>True if the file contains a Fdt Container file that mathces the given parameters</returns>
		private static bool CompareDtmAndFileParameter(FcDtmFilterParameter dtmParameter, FcDtmFilterParameter fileParameter)
		{
			if (dtmParameter == null || fileParameter == null)
			{
				return false;
			}

			bool matchResult = true;

			// A "*" in the DTM filter matches any vendor. Any other value is compared exactly,
			// including case.
			matchResult &= (dtmParameter.VendorName == "*" || dtmParameter.VendorName == fileParameter.VendorName);
			matchResult &= (dtmParameter.DeviceTypeName == "*" || dtmParameter.DeviceTypeName == fileParameter.DeviceTypeName);

			// A filter with no required protocols matches every file. Otherwise one shared
			// protocol id is enough, and the comparison ignores case.
			bool protocolMathed = (dtmParameter.RequiredProtocols.Count == 0);

			foreach (FcDtmFilterParameterProtocol dtmProtocol in dtmParameter.RequiredProtocols)
			{
				var matches = fileParameter.RequiredProtocols.Where(fileProtocol => String.Compare(fileProtocol.ProtocolId, dtmProtocol.ProtocolId, StringComparison.OrdinalIgnoreCase) == 0);

				if (matches.FirstOrDefault() != null)
				{
					protocolMathed = true;
					break;
				}
			}

			matchResult &= protocolMathed;

			return matchResult;
		}
	}
}
