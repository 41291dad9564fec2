namespace LANLAVAN.BRAMENO.Xml
{
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Reads and writes single values of an XML document by XPath.
    /// </summary>
    public static class XPathDocumentAccessor
    {
        /// <summary>
        /// Gets the value of the first node an XPath selects.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="xpath">The XPath.</param>
        /// <returns>The value, or <c>null</c> if no node is selected.</returns>
        public static string GetValue(IXPathNavigable document, string xpath)
        {
            if (document == null)
            {
                return null;
            }

            XPathNavigator node = document.CreateNavigator().SelectSingleNode(xpath);
            return node != null ? node.Value : null;
        }

        /// <summary>
        /// Sets the value of the first node an XPath selects, in a copy of the document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="xpath">The XPath.</param>
        /// <param name="value">The value.</param>
        /// <returns>The changed copy of the document.</returns>
        /// <exception cref="XPathException">if the XPath selects no node.</exception>
        public static IXPathNavigable SetValue(IXPathNavigable document, string xpath, string value)
        {
            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(document.CreateNavigator().OuterXml);

            XmlNode node = xmlDocument.SelectSingleNode(xpath);
            if (node == null)
            {
                throw new XPathException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "No node at {0}.", xpath));
            }

            node.Value = value;
            return xmlDocument;
        }
    }
}
