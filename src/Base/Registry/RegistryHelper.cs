namespace LANLAVAN.BRAMENO.Registry
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using Microsoft.Win32;

    /// <summary>
    /// Reads the installed FDT 1.2 DTMs from the registry: COM classes of the DTM component category.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// The component category of FDT 1.2 DTMs (FDT specification).
        /// </summary>
        private const string DtmCategoryId = "{036D1490-387B-11D4-86E1-00E0987270B9}";

        /// <summary>
        /// Gets the ProgIDs of the installed FDT 1.2 DTMs.
        /// </summary>
        public static ReadOnlyCollection<string> InstalledDtmProgIds
        {
            get
            {
                List<string> progIds = new List<string>();
                using (RegistryKey clsidKey = Registry.ClassesRoot.OpenSubKey("CLSID"))
                {
                    if (clsidKey != null)
                    {
                        foreach (string clsid in clsidKey.GetSubKeyNames())
                        {
                            using (RegistryKey categoryKey = clsidKey.OpenSubKey(clsid + @"\Implemented Categories\" + DtmCategoryId))
                            using (RegistryKey progIdKey = clsidKey.OpenSubKey(clsid + @"\ProgID"))
                            {
                                string progId = progIdKey != null ? progIdKey.GetValue(null) as string : null;
                                if (categoryKey != null && !string.IsNullOrEmpty(progId))
                                {
                                    progIds.Add(progId);
                                }
                            }
                        }
                    }
                }

                return new ReadOnlyCollection<string>(progIds);
            }
        }

        /// <summary>
        /// Gets the date a DTM was registered: the last write time of its server file.
        /// </summary>
        /// <param name="progId">The ProgID of the DTM.</param>
        /// <returns>The date, or <c>null</c> when the DTM or its file is not found.</returns>
        public static DateTime? GetRegistrationDate(string progId)
        {
            using (RegistryKey clsidKey = Registry.ClassesRoot.OpenSubKey(progId + @"\CLSID"))
            {
                string clsid = clsidKey != null ? clsidKey.GetValue(null) as string : null;
                if (string.IsNullOrEmpty(clsid))
                {
                    return null;
                }

                foreach (string serverKeyName in new[] { "InprocServer32", "LocalServer32" })
                {
                    using (RegistryKey serverKey = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid + @"\" + serverKeyName))
                    {
                        string path = serverKey != null ? serverKey.GetValue(null) as string : null;
                        if (!string.IsNullOrEmpty(path) && File.Exists(path.Trim('"')))
                        {
                            return File.GetLastWriteTime(path.Trim('"'));
                        }
                    }
                }

                return null;
            }
        }
    }
}
