using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Defines constants to be used as ProtocolId values.
    /// </summary>
    [Localizable(false)]
    public static class ProtocolIdDefinitions
    {
        /// <summary>
        /// Foundation Fieldbus H1.
        /// </summary>
        public static string FfH1
        {
            // A getter, unlike a const, is not copied into calling code at compile time, so a
            // changed value reaches other assemblies without recompiling them.
            get
            {
                // Each value is a GUID in registry format without braces. ProtocolHandlerIs1Bus
                // passes ProtocolId values to new Guid, so every entry must remain parseable.
                return "036D1691-387B-11D4-86E1-00E0987270B9";
            }
        }

        /// <summary>
        /// Foundation Fieldbus High Speed Ethernet.
        /// </summary>
        public static string FfHse
        {
            get
            {
                return "036D1692-387B-11D4-86E1-00E0987270B9";
            }
        }

        /// <summary>
        /// Hart.
        /// </summary>
        public static string Hart
        {
            get
            {
                return "036D1498-387B-11D4-86E1-00E0987270B9";
            }
        }

        /// <summary>
        /// Interface Protocol Controller.
        /// </summary>
        public static string Ipc
        {
            get
            {
                return "30BB6757-BCFF-4744-8C75-A89E0A4A354C";
            }
        }

        /// <summary>
        /// IS1 bus.
        /// </summary>
        public static string Is1Bus
        {
            get
            {
                // ProtocolHandlerIs1Bus.ProtocolId returns this id, and DetermineQualityLevel uses
                // it to select the DTM identifications for the IS1 bus.
                return "3B0709A4-037D-4D97-AA7F-29145B95CEC2";
            }
        }

        /// <summary>
        /// ISS.
        /// </summary>
        public static string Iss
        {
            get
            {
                return "7DF0B480-D17B-4C35-BFD4-0E6E1832D12A";
            }
        }

        /// <summary>
        /// PCP.
        /// </summary>
        public static string Pcp
        {
            get
            {
                return "7EEE3704-A696-4824-8D25-28675B46E2EB";
            }
        }

        /// <summary>
        /// Modbus Protocol over Serial Protocols.
        /// </summary>
        public static string ModbusOverSerial
        {
            get
            {
                // The serial and TCP ids differ in a single digit of the first group. A one-digit
                // typo in either can turn it into the other.
                return "59629A40-285F-11DB-A98B-0800200C9A66";
            }
        }

        /// <summary>
        /// Modbus Protocol over TCP/IP.
        /// </summary>
        public static string ModbusOverTcp
        {
            get
            {
                return "59629A41-285F-11DB-A98B-0800200C9A66";
            }
        }

        /// <summary>
        /// Profibus DP-V0.
        /// </summary>
        public static string ProfibusDpv0
        {
            get
            {
                // Profibus DP-V0 and DP-V1 share every group but the first with the H1, HSE and
                // HART ids. Keep the first group of each entry distinct.
                return "036D1497-387B-11D4-86E1-00E0987270B9";
            }
        }

        /// <summary>
        /// Profibus DP-V1.
        /// </summary>
        public static string ProfibusDpv1
        {
            get
            {
                return "036D1499-387B-11D4-86E1-00E0987270B9";
            }
        }

        /// <summary>
        /// Interface for the proprietary SFG-500.
        /// </summary>
        public static string Sfg500
        {
            get
            {
                return "55B0AFBA-5356-4855-B141-BA7119B97915";
            }
        }

        /// <summary>
        /// CDI device connected through a CDI bus.
        /// </summary>
        public static string Cdi
        {
            get
            {
                return "3ADCBF59-94CD-47E8-A18C-506B4EDE2A2A";
            }
        }

        /// <summary>
        /// CDI device connected through a CDI/USB bus.
        /// </summary>
        public static string CdiUsb
        {
            get
            {
                return "5E06353D-3211-4889-9D3E-2466B6987EF6";
            }
        }

        /// <summary>
        /// CDI device connected through a CDI/Ethernet bus.
        /// </summary>
        public static string CdiEthernet
        {
            get
            {
                return "803C6465-57C1-4649-B4B8-90114CC34A85";
            }
        }

        /// <summary>
        /// Web-Server Only device.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", 
            MessageId = "WebServer", Justification = "OK here.")]
        public static string WebServerOnly
        {
            get
            {
                return "20AD405D-59DA-4A20-A269-7D1BF96715CE";
            }
        }
    }
}
