// Stand-in for the FDT 2 connect mode (Fdt.Dtm.ConnectMode).
namespace Fdt.Dtm
{
    /// <summary>The FDT 2 connect mode.</summary>
    public enum ConnectMode
    {
        /// <summary>Data exchange.</summary>
        Data,

        /// <summary>Scan.</summary>
        Scan,

        /// <summary>Direct connection through a gateway.</summary>
        GatewayConnectDirect,

        /// <summary>Connect and download the parameters.</summary>
        ConnectAndDownloadParameters,

        /// <summary>Connect on detection.</summary>
        ConnectOnDetect,

        /// <summary>Offline.</summary>
        eConnectMode_Offline,
    }
}
