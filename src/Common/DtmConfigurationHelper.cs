/*
 * Reads and edits a DTM's parameter XML. Values are taken from the node's DtmParametersString, or
 * from its DtmParameters document, and the setters write the whole document back as one string.
 * The scalar getters and setters parse the string into an XDocument and share three private
 * lookups. Each lookup finds the first fdt:DtmVariable with a given name and returns one attribute
 * inside it, which the setters then overwrite in place. The list readers and scan setters read or
 * rebuild fdt:DtmVariables groups under ExportedVariables through XPath. All public methods that
 * take a host throw for a null host and use it to show caught errors. Changes are stored only by
 * the final assignment to DtmParametersString, so an exception before that assignment leaves the
 * stored parameters as they were.
 */
namespace LANLAVAN.BRAMENO.Fdt.Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using LANLAVAN.BRAMENO.Exception;
    using LANLAVAN.BRAMENO.Fdt.Exceptions;

    /// <summary>
    /// Dtm configuration helper
    /// </summary>
    public static class DtmConfigurationHelper
    {
        /// <summary>
        /// Returns the text of the named attribute on the first fdt:EnumeratorEntry of the
        /// DtmVariable called name. For example, attribute "index" gives that entry's index value.
        /// A null dtm, a missing variable, entry or attribute, and a caught FdtException all give
        /// an empty string, which is the same result as an attribute whose value is empty.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        public static string GetDtmParameterDataEnumeratorEntryAttribute(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string name, string attribute)
        {
            // The host check sits before the try block, so a null host is thrown to the caller. It
            // never reaches the catch, which itself needs host to display the error.
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    // Each call parses the full parameter string again. A malformed string raises
                    // XmlException, which is not an FdtException, so it passes out of this method.
                    XDocument parametersDoc = XDocument.Parse(dtm.DtmParametersString);
                    XAttribute attributeElem = GetDtmParameterEnumeratorEntryAttribute(parametersDoc, name, attribute);
                    if (attributeElem != null)
                    {
                        return attributeElem.Value;
                    }
                }
            }
            catch (FdtException ex)
            {
                // The shown text combines the GetDtmParameterFailed resource with the details of
                // ex and uses the auto-connect header. Control then falls through to the
                // empty-string return.
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.GetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads, as text and without parsing it, the number attribute of the first fdt:NumberData
        /// inside the first DtmVariable called name. For example, NumberData number="3" gives "3".
        /// A missing path, a null dtm or a caught FdtException gives an empty string.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1630:DocumentationTextMustContainWhitespace", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        public static string GetDtmParameterDataTypeNumber(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string name)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XDocument parametersDoc = XDocument.Parse(dtm.DtmParametersString);
                    // Passing true makes GetDtmParameterAttribute look for NumberData/@number.
                    XAttribute attributeElem = GetDtmParameterAttribute(parametersDoc, name, true);
                    if (attributeElem != null)
                    {
                        return attributeElem.Value;
                    }
                }
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.GetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the string attribute of the first fdt:StringData inside the first DtmVariable
        /// called name. The empty-string and error rules are the same as in the number reader
        /// above.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1630:DocumentationTextMustContainWhitespace", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        public static string GetDtmParameterDataTypeString(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string name)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XDocument parametersDoc = XDocument.Parse(dtm.DtmParametersString);
                    // Passing false makes GetDtmParameterAttribute look for StringData/@string
                    // instead of NumberData/@number.
                    XAttribute attributeElem = GetDtmParameterAttribute(parametersDoc, name, false);
                    if (attributeElem != null)
                    {
                        return attributeElem.Value;
                    }
                }
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.GetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds one ProfibusBaudRates per fdt:EnumeratorEntry under the first DtmVariable called
        /// name. Index comes from the entry's index attribute and BaudRate from its descriptor
        /// attribute. The result is null when dtm is null, when no variable has that name, or after
        /// a caught FdtException. When the variable exists the result is a list, possibly empty, so
        /// callers must check for null as well as for an empty list.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed. Suppression is OK here.")]
        public static List<ProfibusBaudRates> GetDtmParameterListProfibusBaudRates(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string name)
        {
            // The list is created up front but returned only from the branch where the variable
            // was found. Every other path returns null.
            var items = new List<ProfibusBaudRates>();
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XDocument parametersDoc = XDocument.Parse(dtm.DtmParametersString);
                    // Element names must be qualified with the FDT data types namespace. Names
                    // without a namespace would match nothing in this document.
                    XNamespace fdt = "x-schema:FDTDataTypesSchema.xml";

                    // lis is the EnumeratorEntries descendants of the first matching variable. It
                    // is null only when no DtmVariable has that name attribute. A matching
                    // variable without EnumeratorEntries gives an empty sequence, so an empty list
                    // is returned.
                    var lis = parametersDoc.Descendants(fdt + "DtmVariable").Where(elem => (string)elem.Attribute("name") == name).Select(elem => elem.Descendants(fdt + "EnumeratorEntries")).FirstOrDefault();
                    if (lis != null)
                    {
                        // Descendants runs over every EnumeratorEntries element found, so entries
                        // from repeated or nested blocks are all collected, in document order.
                        foreach (var li in lis.Descendants(fdt + "EnumeratorEntry"))
                        {
                            List<XAttribute> attributes = li.Attributes().ToList();
                            string index = string.Empty;
                            string baud = string.Empty;
                            // Only index and descriptor are read, and the names are compared
                            // without a namespace. A namespaced index attribute would therefore
                            // not be picked up, and every other attribute is ignored.
                            foreach (XAttribute attribute in attributes)
                            {
                                if (attribute.Name == "index")
                                {
                                    index = attribute.Value;
                                }
                                else if (attribute.Name == "descriptor")
                                {
                                    baud = attribute.Value;
                                }
                            }

                            // An entry missing either value, or with an empty one, is skipped. For
                            // example, index="2" with no descriptor adds nothing.
                            if (!string.IsNullOrEmpty(index) && !string.IsNullOrEmpty(baud))
                            {
                                items.Add(new ProfibusBaudRates { Index = index, BaudRate = baud });
                            }
                        }

                        return items;
                    }
                }
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.GetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }

            return null;
        }

        /// <summary>
        /// Lists serial ports from each SerialPort group nested in the SerialPorts group of
        /// ExportedVariables, reading each port's description, number and selected value as raw
        /// strings. Unlike the other readers it catches every exception type, shows it, and returns
        /// the ports collected before the failure. The result is therefore never null, even on
        /// error.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public static List<Fxa291Comport> GetFxa291SerialPorts(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host)
        {
            List<Fxa291Comport> items = new List<Fxa291Comport>();
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    // This reads the DtmParameters document directly through a navigator, rather
                    // than parsing DtmParametersString as the scalar getters do.
                    XPathNavigator results = dtm.DtmParameters.CreateNavigator();
                    if (results != null && results.NameTable != null)
                    {
                        XmlNamespaceManager manager = null;
                        // The XPath steps below all carry explicit prefixes, so "default" must
                        // resolve to the DTMParameterSchema namespace and "fdt" to the FDT data
                        // types namespace.
                        manager = new XmlNamespaceManager(results.NameTable);
                        manager.AddNamespace("default", "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace(string.Empty, "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("default", "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

                        // Matches only DtmVariables named SerialPort that sit directly inside a
                        // DtmVariables named SerialPorts, which in turn is a child of any
                        // ExportedVariables element. Each match becomes one list item.
                        XPathNodeIterator iterator = results.Select("//default:ExportedVariables/fdt:DtmVariables[@name='SerialPorts']/fdt:DtmVariables[@name='SerialPort']", manager);
                        foreach (XPathNavigator node in iterator)
                        {
                            if (node != null)
                            {
                                // Get Port Description
                                string description = string.Empty;
                                // The description is the string attribute of Display inside Value
                                // of the PortDescription variable. A missing path leaves it empty,
                                // and the port is still listed.
                                XPathNavigator desc = node.SelectSingleNode("fdt:DtmVariable[@name='PortDescription']/fdt:Value/fdt:Display/@string", manager);
                                if (desc != null)
                                {
                                    description = desc.Value;
                                }

                                // Port Number
                                string portNumber = string.Empty;
                                // The port number is read from Variant/NumberData/@number. For
                                // example, NumberData number="4" gives PortNumber "4", passed on
                                // unparsed.
                                XPathNavigator pn = node.SelectSingleNode("fdt:DtmVariable[@name='PortNumber']/fdt:Value/fdt:Variant/fdt:NumberData/@number", manager);
                                if (pn != null)
                                {
                                    portNumber = pn.Value;
                                }

                                // Selected Port
                                string selectedPort = string.Empty;
                                // SelectedPort is read through the same Variant/NumberData path as
                                // PortNumber and is also left as text.
                                XPathNavigator sp = node.SelectSingleNode("fdt:DtmVariable[@name='SelectedPort']/fdt:Value/fdt:Variant/fdt:NumberData/@number", manager);
                                if (sp != null)
                                {
                                    selectedPort = sp.Value;
                                }

                                // Unlike the IP and USB readers, this adds a port even when all
                                // three fields are empty.
                                items.Add(new Fxa291Comport { PortDescription = description, PortNumber = portNumber, SelectedPort = selectedPort });
                            }
                        }
                    }
                }

                return items;
            }
            catch (Exception ex)
            {
                // Any exception, including XPath or XML errors, ends here. The partly filled list
                // is returned instead of null.
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.GetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
                return items;
            }
        }

        /// <summary>
        /// Lists TCP/IP entries, but only when the first DtmVariables under ExportedVariables is
        /// named IPAddresses. Each nested DtmVariables group's Address, Port and Selected variables
        /// are read by walking child elements with a navigator. A group missing any of the three
        /// values is dropped. A null dtm, a different first group name, or a caught FdtException
        /// gives an empty list.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "OK here.")]
        public static List<AddressesCDITCPIP> GetIpAddresses(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host)
        {
            List<AddressesCDITCPIP> items = new List<AddressesCDITCPIP>();
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    // Reads the DtmParameters document through a navigator, not the
                    // DtmParametersString text.
                    XPathNavigator results = dtm.DtmParameters.CreateNavigator();

                    if (results != null && results.NameTable != null)
                    {
                        XmlNamespaceManager manager = null;
                        manager = new XmlNamespaceManager(results.NameTable);
                        // A second AddNamespace call for the same prefix replaces the first
                        // mapping, so "default" ends up bound to the DTMParameterSchema namespace
                        // for the queries below.
                        manager.AddNamespace("default", "urn:schemas-microsoft-com:xml-data");
                        // The empty-prefix mapping has no effect on these XPath expressions,
                        // because every step in them is prefixed.
                        manager.AddNamespace(string.Empty, "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("default", "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

                        XPathNodeIterator iterator = results.Select("//default:ExportedVariables/fdt:DtmVariables", manager);
                        // MoveNext places the iterator on the first match so that Current can be
                        // read on the next line.
                        iterator.MoveNext();

                        // GetAttribute returns an empty string when the attribute is absent, so an
                        // unnamed first group simply fails the check below.
                        string attribute = iterator.Current.GetAttribute("name", string.Empty);

                        // Only the first matched group is checked, with an ordinal, case-sensitive
                        // comparison. A first group named "ipaddresses" or "USBDevices" yields an
                        // empty list.
                        if (attribute.Equals("IPAddresses"))
                        {
                            // Selects every second-level DtmVariables below any ExportedVariables.
                            // Each one is treated as a candidate address entry.
                            XPathNodeIterator iteratorTwo = results.Select("//default:ExportedVariables/fdt:DtmVariables/fdt:DtmVariables", manager);
                            foreach (XPathNavigator nav in iteratorTwo)
                            {
                                if (nav != null)
                                {
                                    if (nav.HasChildren)
                                    {
                                        // nav moves onto its first child and then steps across
                                        // siblings with MoveToNext. The do/while runs at least
                                        // once and stops after the last sibling.
                                        nav.MoveToFirstChild();
                                        string address = string.Empty;
                                        string port = string.Empty;
                                        string selected = string.Empty;
                                        do
                                        {
                                            // attribute is reused to hold the current child's
                                            // name, or an empty string when it has none; that
                                            // value chooses the case below.
                                            attribute = nav.GetAttribute("name", string.Empty);

                                            switch (attribute)
                                            {
                                                case "Address":
                                                    // Address is read two levels down, from the string
                                                    // attribute of the first child of the first child.
                                                    // nav then climbs back two levels, so MoveToNext
                                                    // continues among the variables.
                                                    if (nav.HasChildren)
                                                    {
                                                        nav.MoveToFirstChild();
                                                        nav.MoveToFirstChild();
                                                        attribute = nav.GetAttribute("string", string.Empty);
                                                        address = attribute;
                                                        nav.MoveToParent();
                                                        nav.MoveToParent();
                                                    }

                                                    break;
                                                case "Port":
                                                    // Port follows the same two-down, two-up pattern as
                                                    // Address and keeps the port as text.
                                                    if (nav.HasChildren)
                                                    {
                                                        nav.MoveToFirstChild();
                                                        nav.MoveToFirstChild();
                                                        attribute = nav.GetAttribute("string", string.Empty);
                                                        port = attribute;
                                                        nav.MoveToParent();
                                                        nav.MoveToParent();
                                                    }

                                                    break;
                                                case "Selected":
                                                    // Selected sits one level deeper: the number
                                                    // attribute of the first great-grandchild. It needs
                                                    // three MoveToParent calls. The down and up counts
                                                    // must match, or the sibling walk would continue at
                                                    // the wrong level.
                                                    if (nav.HasChildren)
                                                    {
                                                        nav.MoveToFirstChild();
                                                        nav.MoveToFirstChild();
                                                        nav.MoveToFirstChild();
                                                        attribute = nav.GetAttribute("number", string.Empty);
                                                        selected = attribute;
                                                        nav.MoveToParent();
                                                        nav.MoveToParent();
                                                        nav.MoveToParent();
                                                    }

                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        while (nav.MoveToNext());

                                        // A worked case: a group whose Port gives "502" and whose
                                        // Selected gives "1", but which has no Address child,
                                        // leaves address empty, so nothing is added.
                                        if (!string.IsNullOrEmpty(address) && !string.IsNullOrEmpty(selected) && !string.IsNullOrEmpty(port))
                                        {
                                            items.Add(new AddressesCDITCPIP { IsSelected = selected, Address = address, Port = port });
                                        }
                                    }
                                }
                            }
                        }
                    }

                    return items;
                }

                return items;
            }
            catch (FdtException ex)
            {
                // An FdtException is shown to the user, and the entries gathered before it are
                // returned.
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
                return items;
            }
        }

        /// <summary>
        /// Lists USB device entries, but only when the first DtmVariables under ExportedVariables
        /// is named USBDevices. Each nested group's Tag and SerialNumber variables are read by the
        /// same child walk as in GetIpAddresses. A group is added only when both values are
        /// non-empty. Otherwise the method returns an empty list, including after a caught
        /// FdtException.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed. Suppression is OK here.")]
        public static List<AddressesCdiUsb> GetUsbAddresses(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host)
        {
            List<AddressesCdiUsb> items = new List<AddressesCdiUsb>();
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XPathNavigator results = dtm.DtmParameters.CreateNavigator();

                    if (results != null && results.NameTable != null)
                    {
                        XmlNamespaceManager manager = null;
                        manager = new XmlNamespaceManager(results.NameTable);
                        manager.AddNamespace("default", "urn:schemas-microsoft-com:xml-data");
                        manager.AddNamespace(string.Empty, "x-schema:DTMParameterSchema.xml");
                        // This second mapping for "default" replaces the earlier one, so queries
                        // use the DTMParameterSchema namespace.
                        manager.AddNamespace("default", "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

                        XPathNodeIterator iterator = results.Select("//default:ExportedVariables/fdt:DtmVariables", manager);
                        iterator.MoveNext();

                        string attribute = iterator.Current.GetAttribute("name", string.Empty);

                        // The ordinal, case-sensitive check on the first group's name decides
                        // whether any entries are read at all.
                        if (attribute.Equals("USBDevices"))
                        {
                            // Every second-level DtmVariables below ExportedVariables is treated
                            // as one device entry.
                            XPathNodeIterator iteratorTwo = results.Select("//default:ExportedVariables/fdt:DtmVariables/fdt:DtmVariables", manager);
                            foreach (XPathNavigator nav in iteratorTwo)
                            {
                                if (nav != null)
                                {
                                    if (nav.HasChildren)
                                    {
                                        // nav steps through the entry's child variables, and the
                                        // loop runs at least once.
                                        nav.MoveToFirstChild();
                                        string tag = string.Empty;
                                        string serial = string.Empty;

                                        do
                                        {
                                            attribute = nav.GetAttribute("name", string.Empty);

                                            switch (attribute)
                                            {
                                                case "Tag":
                                                    // Tag is taken from the string attribute two levels
                                                    // down. nav returns two levels up so that sibling
                                                    // iteration resumes correctly.
                                                    if (nav.HasChildren)
                                                    {
                                                        nav.MoveToFirstChild();
                                                        nav.MoveToFirstChild();
                                                        attribute = nav.GetAttribute("string", string.Empty);
                                                        tag = attribute;
                                                        nav.MoveToParent();
                                                        nav.MoveToParent();
                                                    }

                                                    break;
                                                case "SerialNumber":
                                                    // SerialNumber uses the same two-down, two-up path
                                                    // as Tag.
                                                    if (nav.HasChildren)
                                                    {
                                                        nav.MoveToFirstChild();
                                                        nav.MoveToFirstChild();
                                                        attribute = nav.GetAttribute("string", string.Empty);
                                                        serial = attribute;
                                                        nav.MoveToParent();
                                                        nav.MoveToParent();
                                                    }

                                                    break;

                                                default:
                                                    break;
                                            }
                                        }
                                        while (nav.MoveToNext());

                                        // A worked case: Tag "T1" with no SerialNumber child
                                        // leaves serial empty, so the device is not listed.
                                        if (!string.IsNullOrEmpty(tag) && !string.IsNullOrEmpty(serial))
                                        {
                                            items.Add(new AddressesCdiUsb { Tag = tag, SerialNumber = serial });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return items;
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
                return items;
            }
        }

        public static void SetDefaultConfiguration(IFdtNetworkTopologyNodeDtm dtm)
        {
            if (dtm == null)
            {
                return;
            }

            // The comparison is ordinal and case-sensitive, and AssignedDtmDeviceType is
            // dereferenced without a null check.
            if (dtm.AssignedDtmDeviceType.Name == "Modbus Serial Communication DTM")
            {
                // Each call parses DtmParametersString, changes one value and writes the whole
                // string back. The seven calls are seven separate parse-and-store passes, and each
                // uses the container's host to show errors.
                SetDtmParameterDataTypeDisplay(dtm, dtm.FdtContainer.Host, "P_BaudRate_ID_Id", "19200");
                SetDtmParameterDataTypeDisplay(dtm, dtm.FdtContainer.Host, "P_DataBitMode_ID_Id", "0");
                SetDtmParameterDataTypeDisplay(dtm, dtm.FdtContainer.Host, "P_Parity_ID_Id", "0");
                SetDtmParameterDataTypeDisplay(dtm, dtm.FdtContainer.Host, "P_StopBit_ID_Id", "0");
                SetDtmParameterDataTypeDisplay(dtm, dtm.FdtContainer.Host, "P_RetryNb_ID_Id", "3");
                SetDtmParameterDataTypeDisplay(dtm, dtm.FdtContainer.Host, "P_FlagScanMode_ID_Id", "1");
                SetDtmParameterDataTypeDisplay(dtm, dtm.FdtContainer.Host, "P_ScanConfiguration_ID_Id", "S;247;;");
            }
        }

        /// <summary>
        /// Sets the string attribute of the first Display inside the first DtmVariable called name,
        /// then stores the re-serialized document. Nothing is stored when that attribute is
        /// missing. FdtException and the container runtime's DTMException are shown to the user
        /// rather than thrown.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        public static void SetDtmParameterDataTypeDisplay(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string name, string value)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XDocument parametersDoc = XDocument.Parse(dtm.DtmParametersString);
                    XAttribute attributeElem = GetDtmParameterDisplay(parametersDoc, name);
                    if (attributeElem != null)
                    {
                        // The XAttribute is live in parametersDoc, so this assignment changes the
                        // parsed document that is serialized on the next line.
                        attributeElem.Value = value;
                        // XDocument.ToString writes the document without an XML declaration, and
                        // that whole text becomes the new parameter string.
                        dtm.DtmParametersString = parametersDoc.ToString();
                    }
                }
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }
            catch (OEMFDTContainer.Runtime.Exceptions.DTMException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }
        }

        /// <summary>
        /// Overwrites the attributeType attribute on the first EnumeratorEntry of the named
        /// variable, for example "index" set to "2". Only FdtException is caught here. The Display,
        /// number and string setters also catch DTMException.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        public static void SetDtmParameterDataTypeEnumeratorAttribute(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string name, string attributeType, string value)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XDocument parametersDoc = XDocument.Parse(dtm.DtmParametersString);
                    // Reuses the same lookup as the enumerator reader, so the read and the write
                    // target the same entry.
                    XAttribute attributeElem = GetDtmParameterEnumeratorEntryAttribute(parametersDoc, name, attributeType);
                    if (attributeElem != null)
                    {
                        attributeElem.Value = value;
                        dtm.DtmParametersString = parametersDoc.ToString();
                    }
                }
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        public static void SetDtmParameterDataTypeNumber(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string name, string value)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XDocument parametersDoc = XDocument.Parse(dtm.DtmParametersString);
                    // Passing true targets the NumberData/@number attribute, the same one that
                    // GetDtmParameterDataTypeNumber reads.
                    XAttribute attributeElem = GetDtmParameterAttribute(parametersDoc, name, true);
                    if (attributeElem != null)
                    {
                        attributeElem.Value = value;
                        dtm.DtmParametersString = parametersDoc.ToString();
                    }
                }
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }
            catch (OEMFDTContainer.Runtime.Exceptions.DTMException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        public static void SetDtmParameterDataTypeString(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string name, string value)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XDocument parametersDoc = XDocument.Parse(dtm.DtmParametersString);
                    XAttribute attributeElem = GetDtmParameterAttribute(parametersDoc, name, false);

                    // A null value skips the write entirely and keeps the previous string, since
                    // XAttribute.Value cannot be set to null.
                    if (attributeElem != null && value != null)
                    {
                        attributeElem.Value = value;
                        dtm.DtmParametersString = parametersDoc.ToString();
                    }
                }
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }
            catch (OEMFDTContainer.Runtime.Exceptions.DTMException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "OK here.")]
        public static void SetFxa291SerialPortForScan(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string scanType, string portToSet)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XmlDocument doc = new XmlDocument();
                    // The resolver is set to null before LoadXml, so loading does not fetch
                    // external resources such as a DTD.
                    doc.XmlResolver = null;
                    doc.LoadXml(dtm.DtmParametersString);

                    if (doc.NameTable != null)
                    {
                        XmlNamespaceManager manager = null;
                        manager = new XmlNamespaceManager(doc.NameTable);
                        manager.AddNamespace("default", "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace(string.Empty, "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("default", "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

                        // The first ExportedVariables element anywhere in the document is used.
                        XmlNode experimentalVariables = doc.SelectSingleNode("//default:ExportedVariables", manager);

                        if (experimentalVariables != null)
                        {
                            // RemoveAll drops every child and every attribute of
                            // ExportedVariables, so any previously exported variables are lost.
                            experimentalVariables.RemoveAll();

                            // Elements are created with the fdt prefix bound to the FDT data types
                            // namespace, so fdt: XPath steps can find them later.
                            XmlElement scanSpecificParameter = doc.CreateElement("fdt", "DtmVariables", "x-schema:FDTDataTypesSchema.xml");
                            scanSpecificParameter.SetAttribute("name", scanType);
                            scanSpecificParameter.SetAttribute("descriptor", "Serial port used to scan for flash updates");

                            XmlElement portNodeNumber = doc.CreateElement("fdt", "DtmVariable", "x-schema:FDTDataTypesSchema.xml");
                            portNodeNumber.SetAttribute("name", "PortNumber");
                            scanSpecificParameter.AppendChild(portNodeNumber);

                            XmlElement portNodeNumberValue = doc.CreateElement("fdt", "Value", "x-schema:FDTDataTypesSchema.xml");
                            portNodeNumber.AppendChild(portNodeNumberValue);

                            XmlElement portNodeNumberValue_Variant = doc.CreateElement("fdt", "Variant", "x-schema:FDTDataTypesSchema.xml");
                            portNodeNumberValue_Variant.SetAttribute("dataType", "int");
                            portNodeNumberValue.AppendChild(portNodeNumberValue_Variant);

                            XmlElement portNodeNumberValue_Variant_NumberData = doc.CreateElement("fdt", "NumberData", "x-schema:FDTDataTypesSchema.xml");
                            // portToSet is stored as given, with no check that it is a number.
                            portNodeNumberValue_Variant_NumberData.SetAttribute("number", portToSet);
                            portNodeNumberValue_Variant.AppendChild(portNodeNumberValue_Variant_NumberData);

                            // The subtree is built fully before it is attached, and OuterXml then
                            // becomes the new parameter string.
                            experimentalVariables.AppendChild(scanSpecificParameter);

                            dtm.DtmParametersString = doc.OuterXml;
                        }
                    }
                }
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CDITCPIP", Justification = "Reviewed. Suppression is OK here.")]
        public static void SetParameterScanCDITCPIP(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string scanType, string address, string port)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(dtm.DtmParametersString);
                    XPathNavigator results = dtm.DtmParameters.CreateNavigator();

                    if (results != null && results.NameTable != null)
                    {
                        XmlNamespaceManager manager = new XmlNamespaceManager(results.NameTable);
                        // The later mapping for "default" replaces this one, so default: steps
                        // resolve to the DTMParameterSchema namespace.
                        manager.AddNamespace("default", "urn:schemas-microsoft-com:xml-data");
                        manager.AddNamespace(string.Empty, "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("default", "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

                        XmlNode experimentalVariables = doc.SelectSingleNode("//default:DtmDevice/default:ExportedVariables", manager);

                        XmlNode firstChild = doc.SelectSingleNode("//default:DtmDevice", manager);
                        // The attribute is looked up by its qualified name "fdt:tag", so it is
                        // found only when the document writes it with that exact prefix. A missing
                        // attribute is not added.
                        if (firstChild != null && firstChild.Attributes != null && firstChild.Attributes["fdt:tag"] != null)
                        {
                            firstChild.Attributes["fdt:tag"].Value = "CDI Communication TCP/IP";
                        }

                        // A missing ExportedVariables is created under the first DtmDevice, in the
                        // DTMParameterSchema namespace with prefix default. If DtmDevice is
                        // missing too, nothing is created and the later appends find no parent.
                        if (experimentalVariables == null)
                        {
                            if (firstChild != null)
                            {
                                experimentalVariables = doc.CreateElement("default", "ExportedVariables", "x-schema:DTMParameterSchema.xml");
                                firstChild.AppendChild(experimentalVariables);
                            }
                        }
                        else
                        {
                            experimentalVariables.RemoveAll();
                        }

                        // The parent is looked up again so that the created case and the existing
                        // case follow the same path. When neither exists, root is null and the new
                        // group is never attached.
                        XmlNode root = doc.SelectSingleNode("//default:DtmDevice/default:ExportedVariables", manager);

                        XmlElement scanSpecificParameter = doc.CreateElement("fdt", "DtmVariables", "x-schema:FDTDataTypesSchema.xml");
                        scanSpecificParameter.SetAttribute("name", scanType);
                        scanSpecificParameter.SetAttribute("descriptor", "IP address to scan for a connected device");
                        if (root != null)
                        {
                            root.AppendChild(scanSpecificParameter);
                        }

                        if (!string.IsNullOrEmpty(address))
                        {
                            XmlElement addressEle = doc.CreateElement("fdt", "DtmVariable", "x-schema:FDTDataTypesSchema.xml");
                            addressEle.SetAttribute("name", "Address");
                            XmlElement addressValue = doc.CreateElement("fdt", "Value", "x-schema:FDTDataTypesSchema.xml");
                            addressEle.AppendChild(addressValue);

                            XmlElement addressDisplay = doc.CreateElement("fdt", "Display", "x-schema:FDTDataTypesSchema.xml");
                            addressDisplay.SetAttribute("string", address);
                            addressValue.AppendChild(addressDisplay);

                            // ExportedVariables was just emptied or created, so in a document with
                            // one DtmDevice the first DtmVariables below it is the scanType group
                            // added above.
                            root = doc.SelectSingleNode("//default:DtmDevice/default:ExportedVariables/fdt:DtmVariables", manager);
                            if (root != null)
                            {
                                root.AppendChild(addressEle);
                            }
                        }

                        // Port is appended after Address. For example, port "502" with an empty
                        // address gives a group holding only a Port variable.
                        if (!string.IsNullOrEmpty(port))
                        {
                            XmlElement port_num = doc.CreateElement("fdt", "DtmVariable", "x-schema:FDTDataTypesSchema.xml");
                            port_num.SetAttribute("name", "Port");
                            XmlElement portValue = doc.CreateElement("fdt", "Value", "x-schema:FDTDataTypesSchema.xml");
                            port_num.AppendChild(portValue);

                            XmlElement portDisplay = doc.CreateElement("fdt", "Display", "x-schema:FDTDataTypesSchema.xml");
                            portDisplay.SetAttribute("string", port);
                            portValue.AppendChild(portDisplay);

                            root = doc.SelectSingleNode("//default:DtmDevice/default:ExportedVariables/fdt:DtmVariables", manager);
                            if (root != null)
                            {
                                root.AppendChild(port_num);
                            }
                        }

                        // The document is written back even when no parent was found. In that case
                        // only the tag change, if any, is stored.
                        dtm.DtmParametersString = doc.OuterXml;
                    }
                }
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }
        }

        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Reviewed. Suppression is OK here.")]
        public static void SetParameterScanCdiUsb(IFdtNetworkTopologyNodeDtm dtm, IFdtContainerHost host, string scanType, string serialNumber, string tag)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            try
            {
                if (dtm != null)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(dtm.DtmParametersString);
                    XPathNavigator results = dtm.DtmParameters.CreateNavigator();

                    if (results != null && results.NameTable != null)
                    {
                        XmlNamespaceManager manager = new XmlNamespaceManager(results.NameTable);
                        // The later mapping for "default" replaces this one, so default: steps
                        // resolve to the DTMParameterSchema namespace.
                        manager.AddNamespace("default", "urn:schemas-microsoft-com:xml-data");
                        manager.AddNamespace(string.Empty, "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("default", "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

                        XmlNode experimentalVariables = doc.SelectSingleNode("//default:DtmDevice/default:ExportedVariables", manager);
                        // Only an existing ExportedVariables is cleared. Without one, root below
                        // is null, the new elements are never attached, and the unchanged document
                        // is still written back.
                        if (experimentalVariables != null)
                        {
                            experimentalVariables.RemoveAll();
                        }

                        XmlNode root = doc.SelectSingleNode("//default:DtmDevice/default:ExportedVariables", manager);

                        XmlElement scanSpecificParameter = doc.CreateElement("fdt", "DtmVariables", "x-schema:FDTDataTypesSchema.xml");
                        scanSpecificParameter.SetAttribute("name", scanType);
                        scanSpecificParameter.SetAttribute("descriptor", "CDI USB Device used in FDT scanning");

                        if (root != null)
                        {
                            root.AppendChild(scanSpecificParameter);
                        }

                        XmlElement tagEle = doc.CreateElement("fdt", "DtmVariable", "x-schema:FDTDataTypesSchema.xml");
                        tagEle.SetAttribute("name", "Tag");

                        XmlElement tagValue = doc.CreateElement("fdt", "Value", "x-schema:FDTDataTypesSchema.xml");
                        tagEle.AppendChild(tagValue);

                        XmlElement tagDisplay = doc.CreateElement("fdt", "Display", "x-schema:FDTDataTypesSchema.xml");
                        // tag is set as given; an empty value still produces a Display element.
                        tagDisplay.SetAttribute("string", tag);
                        tagValue.AppendChild(tagDisplay);

                        XmlElement serialEle = doc.CreateElement("fdt", "DtmVariable", "x-schema:FDTDataTypesSchema.xml");
                        serialEle.SetAttribute("name", "SerialNumber");

                        XmlElement serialValue = doc.CreateElement("fdt", "Value", "x-schema:FDTDataTypesSchema.xml");
                        serialEle.AppendChild(serialValue);

                        XmlElement serialDisplay = doc.CreateElement("fdt", "Display", "x-schema:FDTDataTypesSchema.xml");
                        serialDisplay.SetAttribute("string", serialNumber);
                        serialValue.AppendChild(serialDisplay);

                        // ExportedVariables was emptied, so the first DtmVariables below it is the
                        // group just appended. Tag goes before SerialNumber, though
                        // GetUsbAddresses matches by name and does not depend on the order.
                        root = doc.SelectSingleNode("//default:DtmDevice/default:ExportedVariables/fdt:DtmVariables", manager);
                        if (root != null)
                        {
                            root.AppendChild(tagEle);
                            root.AppendChild(serialEle);
                        }

                        dtm.DtmParametersString = doc.OuterXml;
                    }
                }
            }
            catch (FdtException ex)
            {
                string messge = ExceptionHelper.BuildExceptionMessage(Properties.Resources.SetDtmParameterFailed, ex);
                host.UserInterface.DisplayMessage(messge, Properties.Resources.MsgBoxHeaderAutoConnect);
            }
        }

        /// <summary>
        /// Replaces the DtmDevice bus information with a single UserDefinedBus holding one
        /// TCPIPAddress element. Its ipAddress and port attributes carry address and port, and its
        /// Hostname is empty. Returns false only when an FdtException is caught. It returns true
        /// when dtm is null or no DtmDevice exists, even though nothing changed then.
        /// </summary>
        public static bool SetProtocolSpecificCommParameters(IFdtNetworkTopologyNodeDtm dtm, string address, string port)
        {
            try
            {
                if (dtm != null)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(dtm.DtmParametersString);
                    XPathNavigator results = dtm.DtmParameters.CreateNavigator();

                    if (results != null && results.NameTable != null)
                    {
                        XmlNamespaceManager manager = new XmlNamespaceManager(results.NameTable);
                        manager.AddNamespace("default", "urn:schemas-microsoft-com:xml-data");
                        manager.AddNamespace(string.Empty, "x-schema:DTMParameterSchema.xml");
                        // The later mapping for "default" replaces the earlier one, so default:
                        // steps resolve to the DTMParameterSchema namespace.
                        manager.AddNamespace("default", "x-schema:DTMParameterSchema.xml");
                        manager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

                        // When a DtmDevice exists, ClearBusInformation leaves an empty
                        // BusInformation/UserDefinedBus path for the query below. It edits doc in
                        // place and returns the same instance.
                        doc = ClearBusInformation(doc, manager);

                        XmlNode communicationNode = doc.SelectSingleNode("//default:DtmDevice/default:BusInformation/default:UserDefinedBus", manager);

                        // TCPIPAddress and its attributes are created in no namespace, unlike the
                        // surrounding elements, which are in the DTMParameterSchema namespace.
                        XmlElement ipAddr = doc.CreateElement("TCPIPAddress", string.Empty);
                        ipAddr.SetAttribute("ipAddress", string.Empty, address);
                        ipAddr.SetAttribute("port", string.Empty, port);
                        ipAddr.SetAttribute("Hostname", string.Empty, string.Empty);

                        if (communicationNode != null)
                        {
                            // The bus node is cleared again before exactly one TCPIPAddress is
                            // appended, so repeated calls replace the address rather than add to
                            // it.
                            communicationNode.RemoveAll();
                            communicationNode.AppendChild(ipAddr);
                        }

                        // OuterXml is stored even when no UserDefinedBus was found. Any
                        // BusInformation changes made by ClearBusInformation are then kept without
                        // an address.
                        dtm.DtmParametersString = doc.OuterXml;
                    }
                }
            }
            catch (FdtException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Leaves the first DtmDevice with an empty UserDefinedBus under BusInformation, handling
        /// three cases. An existing UserDefinedBus is emptied. An existing BusInformation without
        /// one is emptied, losing any other bus entries, and gets a new UserDefinedBus. With
        /// neither, both are created under DtmDevice. New elements are created in the
        /// DTMParameterSchema namespace, so default: XPath steps find them. Without a DtmDevice the
        /// document is returned unchanged.
        /// </summary>
        private static XmlDocument ClearBusInformation(XmlDocument parametersDoc, XmlNamespaceManager manager)
        {
            XmlNode userDefined = parametersDoc.SelectSingleNode("//default:DtmDevice/default:BusInformation/default:UserDefinedBus", manager);
            if (userDefined == null)
            {
                XmlNode businfo = parametersDoc.SelectSingleNode("//default:DtmDevice/default:BusInformation", manager);
                if (businfo == null)
                {
                    XmlNode deviceNode = parametersDoc.SelectSingleNode("//default:DtmDevice", manager);
                    // The BusInformation element is created before the device check and is simply
                    // not attached when no DtmDevice exists.
                    XmlElement busInformationNode = parametersDoc.CreateElement("BusInformation", "x-schema:DTMParameterSchema.xml");

                    if (deviceNode != null)
                    {
                        deviceNode.AppendChild(busInformationNode);
                        userDefined = parametersDoc.CreateElement("UserDefinedBus", "x-schema:DTMParameterSchema.xml");
                        busInformationNode.AppendChild(userDefined);
                    }
                }
                else
                {
                    businfo.RemoveAll();
                    // root is the same BusInformation node as businfo, looked up again after it
                    // was emptied.
                    XmlNode root = parametersDoc.SelectSingleNode("//default:DtmDevice/default:BusInformation", manager);
                    userDefined = parametersDoc.CreateElement("UserDefinedBus", "x-schema:DTMParameterSchema.xml");

                    if (root != null)
                    {
                        root.AppendChild(userDefined);
                    }
                }
            }
            else
            {
                // RemoveAll clears the children and attributes of the existing UserDefinedBus but
                // keeps the element in place.
                userDefined.RemoveAll();
            }

            return parametersDoc;
        }

        /// <summary>
        /// Finds the first DtmVariable whose name equals paramName. When numberData is true it
        /// returns the number attribute of that variable's first NumberData descendant; otherwise
        /// it returns the string attribute of its first StringData descendant. A later variable
        /// with the same name is never consulted, so the result is null if the first one lacks the
        /// data element. Returning the XAttribute itself lets the setters change it in place.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1630:DocumentationTextMustContainWhitespace", Justification = "Reviewed. Suppression is OK here.")]
        private static XAttribute GetDtmParameterAttribute(XDocument parametersDoc, string paramName, bool numberData)
        {
            XNamespace fdt = "x-schema:FDTDataTypesSchema.xml";

            string dataType = "StringData";
            string attrText = "string";
            if (numberData)
            {
                dataType = "NumberData";
                attrText = "number";
            }

            // Casting a missing name attribute gives null, so variables without a name match only
            // when paramName is null. FirstOrDefault gives null only when no variable matches; a
            // match without data elements gives an empty sequence.
            var childElems = parametersDoc.Descendants(fdt + "DtmVariable").Where(elem => (string)elem.Attribute("name") == paramName).Select(elem => elem.Descendants(fdt + dataType)).FirstOrDefault();
            if (childElems != null)
            {
                XElement paramElem = childElems.FirstOrDefault();
                if (paramElem != null)
                {
                    return paramElem.Attribute(attrText);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the string attribute of the first Display descendant of the first DtmVariable
        /// called paramName, or null when any part is missing. SetDtmParameterDataTypeDisplay
        /// writes through the returned attribute.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1630:DocumentationTextMustContainWhitespace", Justification = "Reviewed. Suppression is OK here.")]
        private static XAttribute GetDtmParameterDisplay(XDocument parametersDoc, string paramName)
        {
            XNamespace fdt = "x-schema:FDTDataTypesSchema.xml";

            // The name is matched exactly as in GetDtmParameterAttribute, and only the first
            // matching variable is searched for Display.
            var childElems = parametersDoc.Descendants(fdt + "DtmVariable").Where(elem => (string)elem.Attribute("name") == paramName).Select(elem => elem.Descendants(fdt + "Display")).FirstOrDefault();
            if (childElems != null)
            {
                XElement paramElem = childElems.FirstOrDefault();
                if (paramElem != null)
                {
                    return paramElem.Attribute("string");
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the attribute named attributeType from the first EnumeratorEntry of the first
        /// DtmVariable called paramName, or null. For example, attributeType "descriptor" gives
        /// that entry's descriptor attribute. Both the enumerator getter and the enumerator setter
        /// use it, so they read and write the same entry.
        /// </summary>
        private static XAttribute GetDtmParameterEnumeratorEntryAttribute(XDocument parametersDoc, string paramName, string attributeType)
        {
            XNamespace fdt = "x-schema:FDTDataTypesSchema.xml";

            string dataType = "EnumeratorEntry";

            var childElems = parametersDoc.Descendants(fdt + "DtmVariable").Where(elem => (string)elem.Attribute("name") == paramName).Select(elem => elem.Descendants(fdt + dataType)).FirstOrDefault();
            if (childElems != null)
            {
                XElement paramElem = childElems.FirstOrDefault();
                if (paramElem != null)
                {
                    return paramElem.Attribute(attributeType);
                }
            }

            return null;
        }

        /// <summary>
        /// One TCP/IP entry produced by GetIpAddresses. Each value is the raw attribute text and is
        /// never empty in a returned item; IsSelected holds the Selected variable's number text
        /// rather than a boolean.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CDITCPIP", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Reviewed. Suppression is OK here.")]
        public class AddressesCDITCPIP
        {
            public string Address { get; set; }

            public string IsSelected { get; set; }

            public string Port { get; set; }
        }

        /// <summary>
        /// One USB device entry produced by GetUsbAddresses. Both values are raw Display strings,
        /// and both are non-empty in returned items.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public class AddressesCdiUsb
        {
            public string SerialNumber { get; set; }

            public string Tag { get; set; }
        }

        /// <summary>
        /// One serial port produced by GetFxa291SerialPorts. Any of the three values may be empty
        /// when its variable was absent; PortNumber and SelectedPort hold unparsed NumberData text.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Reviewed. Suppression is OK here.")]
        public class Fxa291Comport
        {
            public string PortDescription { get; set; }

            public string PortNumber { get; set; }

            public string SelectedPort { get; set; }
        }

        /// <summary>
        /// One enumerator entry produced by GetDtmParameterListProfibusBaudRates. BaudRate holds
        /// the entry's descriptor text and Index holds its index text, and both are non-empty.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Reviewed. Suppression is OK here.")]
        public class ProfibusBaudRates
        {
            public string BaudRate { get; set; }

            public string Index { get; set; }
        }
    }
}
