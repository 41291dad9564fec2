using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.XPath;

using LANLAVAN.BRAMENO.Delegates;
using LANLAVAN.BRAMENO.Commands;
using LANLAVAN.BRAMENO.Exception;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.UI;

using Fdt;

using log4net;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// This type defines a process channel DTM node in the FDT plugin.
    /// </summary>
    [CLSCompliant(false)]
    public class FdtNetworkTopologyNodeProcessChannel : FdtNetworkTopologyNode, IFdtNetworkTopologyNodeProcessChannel
    {
        #region private members
        private bool disposed;
        private IDtmProcessChannelProxy processChannelProxy;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtNetworkTopologyNodeProcessChannel"/> class.
        /// </summary>        
        /// <param name="host">Default Host.</param>
        /// <param name="name">Name of the node to show in navigation tree.</param>
        /// <param name="processChannelProxy">Frame DTM list item.</param>     
        public FdtNetworkTopologyNodeProcessChannel(IFdtContainerHost host, string name, IDtmProcessChannelProxy processChannelProxy)
            : base(host, name)
        {
            FillCommandProvider();
            ProcessChannelProxy = processChannelProxy;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the process channel proxy.
        /// </summary>        
        public IDtmProcessChannelProxy ProcessChannelProxy
        {
            get { return processChannelProxy; }
            set { processChannelProxy = value; }
        }

        /// <summary>
        /// Gets the identifier of the channel.
        /// </summary>
        /// <value>
        /// The identifier of the channel.
        /// </value>
        public string ChannelId
        {
            // These members read the proxy directly, so they throw NullReferenceException after
            // PrepareForShutdown or Dispose has set it to null.
            get { return ProcessChannelProxy.FdtProcessChannelProxy.ChannelID; }
        }

        /// <summary>
        /// Gets the path to the FDT channel within the topology.
        /// </summary>        
        /// <value>
        /// The channel path.
        /// </value>
        public string ChannelPath
        {
            get { return ProcessChannelProxy.FdtProcessChannelProxy.ChannelPath; }
        }

        /// <summary>
        /// Gets the FDT channel object.
        /// </summary>        
        /// <value>
        /// The FDT channel.
        /// </value>
        public global::Jigfdt.Fdt100.IFdtChannel FdtChannel
        {
            get { return ProcessChannelProxy.FdtProcessChannelProxy.FDTChannel; }
        }

        /// <summary>
        /// Gets the protocols this ProcessChannel supports.
        /// </summary>
        /// <value>
        /// The supported protocols.
        /// </value>
        public System.Collections.ObjectModel.ReadOnlyCollection<global::Fdt.BusCategory> SupportedProtocols
        {
            get 
            {
                // The wrapper is read-only, but it is built over the proxy's collection each call
                // rather than over a copy.
                return new System.Collections.ObjectModel.ReadOnlyCollection<global::Fdt.BusCategory>(ProcessChannelProxy.FdtProcessChannelProxy.SupportedProtocols);
            }
        }
        #endregion
        #region FdtNetworkTopologyNodeProcessChannel Members

        /// <summary>
        /// Gets the FDT channel parameters for the given protocol identifier.
        /// </summary>        
        /// <param name="protocolId">The protocol identifier.</param>
        /// <returns>
        /// FDT channel parameters containing all information needed from the underlying host.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public IXPathNavigable GetFdtXmlParameters(string protocolId)
        {
            // The returned navigator reads from an XPathDocument fully loaded in memory, so the
            // readers can be disposed before returning.
            using (var stringReader = new StringReader(ProcessChannelProxy.FdtProcessChannelProxy.GetFDTXmlParameters(protocolId)))
            using (var xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                return new XPathDocument(xmlReader).CreateNavigator();
            }
        }

        /// <summary>
        /// Gets the FDT channel parameters as raw string data for the given protocol identifier.
        /// </summary>
        /// <param name="protocolId">The protocol identifier.</param>
        /// <returns>FDT channel parameters as XML-string containing all information needed from the underlying host.</returns>
        public string GetFdtXmlParametersAsString(string protocolId)
        {
            // The raw string is returned unparsed, so malformed XML is only noticed by the caller.
            return ProcessChannelProxy.FdtProcessChannelProxy.GetFDTXmlParameters(protocolId);
        }

        /// <summary>
        /// Prepare a node before deleting it
        /// </summary>
        /// <param name="force">Force Shutdown.</param>
        /// <returns>A value indicating whether the node can be deleted.</returns>
        public override bool PrepareForShutdown(bool force)
        {
            // The channel proxy is closed before the base check, so it is released even when the
            // base refuses deletion.
            CloseChannelProxy();
            if (!base.PrepareForShutdown(force))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the FDT channel paramters for the given protocol identifier.
        /// </summary>        
        /// <param name="protocolId">The protocol identifier.</param>
        /// <param name="xmlValue">The XML value.</param>
        public void SetFdtXmlParameters(string protocolId, string xmlValue)
        {
            ProcessChannelProxy.FdtProcessChannelProxy.SetFDTXMLParameters(protocolId, xmlValue);
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        /// <param name="disposing">True - dispose managed objects.</param>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Always call base
                base.Dispose(disposing);

                // CloseChannelProxy is idempotent because it nulls the property, so calling it
                // after an earlier shutdown does nothing.
                CloseChannelProxy();

                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }
        #endregion
        #region ProtectedMethods

        private void CloseChannelProxy()
        {
            // releases the provided process channel proxy in the device tree
            // during this call resources are released on demand
             if (ProcessChannelProxy != null)
              {
                    // Disposing and then nulling lets both shutdown and Dispose call this safely
                    // in any order.
                    ProcessChannelProxy.Dispose();
                    ProcessChannelProxy = null;
              }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Reviewed. Suppression is OK here.")]
        private void FillCommandProvider()
        {
        }
        #endregion
    }
}
