// Part of the stand-in for the FDT container runtime: the records a simulated PROFIBUS device of the
// plant file answers to DP-V1 reads, as hex byte arrays. A PA device (one with a ProfileRevision) has a
// directory (slot 1 index 0 and 1), a physical block at slot 1 index 16, a transducer block at slot 1
// index 48 and the I&M records at slot 0 index 255, selected by the last write there; a DP device has none.
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The records of a simulated PROFIBUS device.
    /// </summary>
    internal static class ProfibusDeviceAnswers
    {
        private const int PhysicalBlockIndex = 16;

        private const int TransducerBlockIndex = 48;

        /// <summary>Returns the record at a slot and index, or null when the device has none there.</summary>
        public static string Read(PlantDevice device, int slot, int index, string selectedImRecord)
        {
            if (string.IsNullOrEmpty(device.GetIdent("ProfileRevision")))
            {
                return null;
            }

            if (slot == 0 && index == 255)
            {
                return ImRecord(device, selectedImRecord);
            }

            if (slot != 1)
            {
                return null;
            }

            switch (index)
            {
                case 0:
                    return "000000010001000400010002";
                case 1:
                    return "01030001" + "01040001" + "01" + PhysicalBlockIndex.ToString("X2", CultureInfo.InvariantCulture) + "000D" + "01" + TransducerBlockIndex.ToString("X2", CultureInfo.InvariantCulture) + "0020";
                case PhysicalBlockIndex:
                    string[] profile = device.GetIdent("ProfileRevision").Split('.');
                    return "010100000000000000000000" + Byte(profile[0]) + Byte(profile.Length > 1 ? profile[1] : "0") + "0000";
                case PhysicalBlockIndex + 2:
                    return Ascii(device.Tag, 32);
                case PhysicalBlockIndex + 8:
                    return Ascii(device.GetIdent("SoftwareRevision"), 16);
                case PhysicalBlockIndex + 9:
                    return Ascii(device.GetIdent("HardwareRevision"), 16);
                case PhysicalBlockIndex + 10:
                    return Number(device.GetIdent("ManufacturerId"), 2);
                case PhysicalBlockIndex + 11:
                    // DEVICE_ID: the manufacturer's name of the device type, else the ident number.
                    return Ascii(string.IsNullOrEmpty(device.GetIdent("DeviceId")) ? device.GetIdent("IdentNumber") : device.GetIdent("DeviceId"), 16);
                case PhysicalBlockIndex + 12:
                    return Ascii(device.SerialNumber, 16);
                case TransducerBlockIndex:
                    return "0101" + Byte(device.GetIdent("Classification")) + "00000000";
                default:
                    return null;
            }
        }

        /// <summary>I&amp;M 0 (0800FDE8), I&amp;M 1 (0800FDE9, the tag) or the revision texts (0800FDF8).</summary>
        private static string ImRecord(PlantDevice device, string selected)
        {
            string header = (selected ?? "0800FDE8").ToUpperInvariant();
            string filler = string.Concat(Enumerable.Repeat("00", 10));
            switch (header)
            {
                case "0800FDE9":
                    return header + filler + Ascii(device.Tag, 32) + Ascii(string.Empty, 22);
                case "0800FDF8":
                    return header + "0000000000000000" + Ascii(device.GetIdent("HardwareRevision"), 16) + Ascii(device.GetIdent("SoftwareRevision"), 16) + Ascii(string.Empty, 20);
                default:
                    string[] software = (device.GetIdent("SoftwareRevision") + ".0.0").Split('.');
                    return header + filler
                        + Number(device.GetIdent("ManufacturerId"), 2)
                        + Ascii(string.IsNullOrEmpty(device.GetIdent("OrderId")) ? device.Tag : device.GetIdent("OrderId"), 20)
                        + Ascii(device.SerialNumber, 16)
                        + Number(Decimal(device.GetIdent("HardwareRevision")).ToString("X", CultureInfo.InvariantCulture), 2)
                        + "56" + Byte(software[0]) + Byte(software[1]) + Byte(software[2])
                        + "0000" + "0000" + "0000" + "0000" + "0000";
            }
        }

        private static int Decimal(string text)
        {
            int value;
            return int.TryParse((text ?? string.Empty).Split('.')[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static string Byte(string decimalText)
        {
            return ((byte)Decimal(decimalText)).ToString("X2", CultureInfo.InvariantCulture);
        }

        private static string Number(string hexText, int bytes)
        {
            string digits = (hexText ?? "0").Trim();
            digits = digits.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? digits.Substring(2) : digits;
            return digits.PadLeft(bytes * 2, '0').Substring(0, bytes * 2).ToUpperInvariant();
        }

        private static string Ascii(string text, int length)
        {
            return string.Concat(Encoding.ASCII.GetBytes((text ?? string.Empty).PadRight(length).Substring(0, length)).Select(value => value.ToString("X2", CultureInfo.InvariantCulture)));
        }
    }
}
