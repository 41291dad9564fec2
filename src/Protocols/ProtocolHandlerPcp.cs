/*
 * Turns a PCP proprietary scan response, which is XML text, into scan identification entries. The
 * response is parsed into an XPath document, and each EHServiceDevice element under the
 * ServiceScan root is selected through prefixed namespaces. Each match becomes one
 * ProprietaryScanIdentificationInfo, which the inherited ProcessProprietaryScanItem fills in.
 * Parse errors are shown through the host's user interface instead of being thrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml;
using System.Xml.XPath;
using LANLAVAN.BRAMENO;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.UI;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// The PCP communication protocol handler.
    /// </summary>
    [CLSCompliant(false)]
    public class ProtocolHandlerPcp : ProtocolHandlerServiceBus
    {
        #region implemented abstract members of ProtocolHandlerBase

        public override string ProtocolId
        {
            get { return ProtocolIdDefinitions.Pcp; }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "OK here.")]
        public override Collection<IScanIdentificationInfo> CreateProprietaryScanIdentifications(
            IProprietaryScanHandlerData proprietaryScanResult)
        {
            var resultList = new Collection<IScanIdentificationInfo>();

            // A null result or an empty response gives an empty collection, never null. Because of
            // this check, the catch block below can use proprietaryScanResult.Host without
            // checking it again.
            if ((proprietaryScanResult == null) || String.IsNullOrEmpty(proprietaryScanResult.ScanResponse))
            {
                return resultList;
            }

            try
            {
                // The reader ignores the DTD and has no resolver, so parsing loads no external
                // entities or schemas.
                using (var stringReader = new StringReader(proprietaryScanResult.ScanResponse))
                using (var xmlReader = XmlReader.Create(stringReader,
                    new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    var navigator = new XPathDocument(xmlReader).CreateNavigator();

                    if (navigator.NameTable == null)
                    {
                        return resultList;
                    }

                    var nsMngr = new XmlNamespaceManager(navigator.NameTable);
                    nsMngr.AddNamespace("default", @"urn:schemas-microsoft-com:xml-data");
                    nsMngr.AddNamespace("ehservicescan", @"x-schema:DTMEHServiceScanSchema.xml");
                    nsMngr.AddNamespace("dt", @"urn:schemas-microsoft-com:datatypes");

                    // The prefixes here must match the ones registered above. If nothing matches,
                    // the loop never runs and an empty list is returned.
                    var it = navigator.Select("default:ServiceScan/ehservicescan:EHServiceDevice", nsMngr);

                    var node = it.MoveNext() ? it.Current : null;
                    while (node != null)
                    {
                        // Each matched device gets its own info object, and each object carries
                        // the whole raw response, not just its own node.
                        var scanIdentInfo = new ProprietaryScanIdentificationInfo(proprietaryScanResult.Host,
                            "PCP", this.ProtocolId, proprietaryScanResult.ScanResponse);
                        this.ProcessProprietaryScanItem(scanIdentInfo, node, nsMngr, "PCP",
                            proprietaryScanResult.Host);
                        resultList.Add(scanIdentInfo);
                        node = it.MoveNext() ? it.Current : null;
                    }

                    return resultList;
                }
            }
            catch (System.Exception ex)
            {
                var errorMessage = ExceptionHelper.BuildExceptionMessage(Fdt.Properties.Resources.InvalidScanResponseFromDtm, ex);
                proprietaryScanResult.Host.UserInterface.DisplayMessage(errorMessage,
                    Resources.ScanCommandName, MessageButton.None, MessageType.Error,
                    DefaultMessageButton.Button1);
                // Entries added before the failure stay in the list, so a list cut short part of
                // the way through may be returned.
                return resultList;
            }
        }

        #endregion
    }
}
