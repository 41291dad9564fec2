// Part of the stand-in for the FDT container runtime: what a simulated HART device of the plant file
// answers to the HART commands the frame's online reader sends (0, 13, 20 and manufacturer specific
// commands given in the plant file), as hex byte arrays without response code and status bytes.
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The answers of a simulated HART device.
    /// </summary>
    internal static class HartDeviceAnswers
    {
        /// <summary>Returns the data of a command's answer, or null when the device does not implement it.</summary>
        public static string Answer(PlantDevice device, int command, string requestData)
        {
            switch (command)
            {
                case 0:
                    return Command0(device);
                case 13:
                    return Hex(PackedAscii(device.Tag, 8)) + Hex(PackedAscii("PLANT DEVICE", 16)) + "010118";
                case 20:
                    // The long tag: Latin-1, the unused characters are zero bytes.
                    return Hex(Ascii(device.Tag, 32, '\0'));
                default:
                    string text = device.GetIdent("Command" + command.ToString(CultureInfo.InvariantCulture));
                    return string.IsNullOrEmpty(text) ? null : (string.IsNullOrEmpty(requestData) ? "00" : requestData.Substring(0, 2)) + Hex(Encoding.ASCII.GetBytes(text));
            }
        }

        /// <summary>Command 0: 254, manufacturer, device type, preambles, universal, device and software revision, hardware revision and signalling, flags, device id.</summary>
        private static string Command0(PlantDevice device)
        {
            Func<string, byte> number = name => byte.Parse(string.IsNullOrEmpty(device.GetIdent(name)) ? "0" : device.GetIdent(name), CultureInfo.InvariantCulture);
            byte[] answer =
            {
                254,
                number("ManufacturerId"),
                number("DeviceType"),
                5,
                number("UniversalRevision"),
                number("DeviceRevision"),
                number("SoftwareRevision"),
                (byte)(number("HardwareRevision") << 3),
                0,
            };
            return Hex(answer) + device.GetIdent("DeviceId").PadLeft(6, '0');
        }

        private static byte[] Ascii(string text, int length, char padding = ' ')
        {
            return Encoding.ASCII.GetBytes((text ?? string.Empty).PadRight(length, padding).Substring(0, length));
        }

        /// <summary>Packs characters into six bits each (HART packed ASCII), four characters into three bytes.</summary>
        private static byte[] PackedAscii(string text, int characters)
        {
            string padded = (text ?? string.Empty).ToUpperInvariant().PadRight(characters).Substring(0, characters);
            byte[] packed = new byte[characters * 3 / 4];
            for (int group = 0; group < characters / 4; group++)
            {
                int bits = 0;
                for (int index = 0; index < 4; index++)
                {
                    bits = (bits << 6) | (padded[(group * 4) + index] & 0x3F);
                }

                packed[group * 3] = (byte)(bits >> 16);
                packed[(group * 3) + 1] = (byte)(bits >> 8);
                packed[(group * 3) + 2] = (byte)bits;
            }

            return packed;
        }

        private static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(value => value.ToString("X2", CultureInfo.InvariantCulture)));
        }
    }
}
