// Stand-in for the FDT 2 exported DTM (Fdt.Frame.ImportExport.DtmNode): what the runtime stand-in
// exports of a DTM and creates a DTM from on import.
namespace Fdt.Frame.ImportExport
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An exported DTM.
    /// </summary>
    public class DtmNode
    {
        /// <summary>Gets or sets the id of the DTM's device type.</summary>
        public Guid DtmTypeId { get; set; }

        /// <summary>Gets or sets the tag.</summary>
        public string Tag { get; set; }

        /// <summary>Gets or sets the bus address.</summary>
        public string BusAddress { get; set; }

        /// <summary>Gets or sets the parameter values by name.</summary>
        public IDictionary<string, string> Parameters { get; set; }
    }
}
