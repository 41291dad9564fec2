using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// See base class interface.
    /// </summary>
    [CLSCompliant(false)]
    public class Fdt12XDtmTypeInfoProvider : DtmTypeInfoProvider, IFdt12XDtmTypeInfoProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Fdt12XDtmTypeInfoProvider"/> class.
        /// </summary>
        /// <param name="host">The root object of the domain model.</param>
        /// <param name="runtimeFrameTypeInfoProvider">The RuntimeFrame instance contained by this instance.</param>
        public Fdt12XDtmTypeInfoProvider(IFdtContainerHost host, TypeInfoProvider runtimeFrameTypeInfoProvider) : base(host, runtimeFrameTypeInfoProvider)
        {
        }

        #region Implementation of IFdt12XDtmTypeInfoProvider

        /// <summary>
        /// See base class interface.
        /// </summary>
        public DTMClassification Classification
        {
            get
            {
                return RuntimeFrameFdt12XTypeInfoProvider.Classification;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string DtmProgId
        {
            get
            {
                return RuntimeFrameFdt12XTypeInfoProvider.DtmProgId;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public IXPathNavigable FdtXmlDeviceTypeInfo
        {
            get
            {
                // The XML is parsed again on every read. A null string from the runtime throws
                // here, because StringReader does not accept null.
                var xmlStringReader = new StringReader(RuntimeFrameFdt12XTypeInfoProvider.XmlDeviceTypeInfo);
                // DTDs are parsed, but with a null resolver no external entity or DTD file is
                // fetched.
                var xmlReaderSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
                // Only the navigator is returned. The reader is never disposed, which is
                // acceptable here because it wraps an in-memory string.
                return new XPathDocument(XmlReader.Create(xmlStringReader, xmlReaderSettings)).CreateNavigator();
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string FdtXmlDeviceTypeInfoAsString
        {
            get
            {
                return RuntimeFrameFdt12XTypeInfoProvider.XmlDeviceTypeInfo;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public string IconPath
        {
            get
            {
                return RuntimeFrameFdt12XTypeInfoProvider.Icon;
            }
        }

        /// <summary>
        /// See base class interface.
        /// </summary>
        public int IdVersion
        {
            get
            {
                return RuntimeFrameFdt12XTypeInfoProvider.IDVersion;
            }
        }

        /// <summary>
        /// Gets the runtime frame FDT12x type info provider.
        /// </summary>
        /// <value>The runtime frame FDT12x type info provider.</value>
        public Fdt12xTypeInfoProvider RuntimeFrameFdt12XTypeInfoProvider
        {
            get
            {
                // The cast yields null when the runtime provider is not the 1.2.x kind, and every
                // member above then throws a NullReferenceException.
                return RuntimeFrameTypeInfoProvider as Fdt12xTypeInfoProvider;
            }
        }

        #endregion
    }
}
