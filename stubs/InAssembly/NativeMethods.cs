// Stand-in for the CryptoAPI functions of Windows' advapi32.dll that CryptoHelper calls, which do not
// exist here. It does their work in managed code: provider contexts, MD5 hash objects, 40-bit
// exportable RC4 keys derived from a hash (the first 5 hash bytes followed by 11 zero salt bytes, as
// the base provider derives them) and in-place RC4 encryption. Compiled into the main assembly,
// because CryptoHelper names the class in its own namespace.
namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;

    internal static class NativeMethods
    {
        private static readonly Dictionary<IntPtr, object> Handles = new Dictionary<IntPtr, object>();

        private static long lastHandle;

        internal static bool CryptAcquireContext(ref IntPtr hProv, string container, string provider, uint provType, uint flags)
        {
            hProv = NewHandle(provType);
            return true;
        }

        internal static bool CryptReleaseContext(IntPtr hProv, uint flags)
        {
            return FreeHandle(hProv);
        }

        internal static bool CryptCreateHash(IntPtr hProv, uint algId, IntPtr hKey, uint flags, ref IntPtr hHash)
        {
            if (algId != CryptoHelper.CalgMd5 || !Handles.ContainsKey(hProv))
            {
                return false;
            }

            hHash = NewHandle(new MemoryStream());
            return true;
        }

        internal static bool CryptHashData(IntPtr hHash, byte[] data, uint dataLength, uint flags)
        {
            MemoryStream hashed = Find<MemoryStream>(hHash);
            if (hashed == null)
            {
                return false;
            }

            hashed.Write(data, 0, (int)dataLength);
            return true;
        }

        internal static bool CryptDeriveKey(IntPtr hProv, uint algId, IntPtr hBaseData, uint flags, ref IntPtr hKey)
        {
            MemoryStream hashed = Find<MemoryStream>(hBaseData);
            if (algId != CryptoHelper.CalgRc4 || hashed == null)
            {
                return false;
            }

            byte[] key = new byte[16];
            using (MD5 md5 = MD5.Create())
            {
                Array.Copy(md5.ComputeHash(hashed.ToArray()), key, (int)(flags >> 16) / 8);
            }

            hKey = NewHandle(key);
            return true;
        }

        internal static bool CryptEncrypt(IntPtr hKey, IntPtr hHash, bool final, uint flags, byte[] data, ref uint dataLength, uint bufferLength)
        {
            byte[] key = Find<byte[]>(hKey);
            if (key == null)
            {
                return false;
            }

            // RC4 is a stream cipher: the output is as long as the input, and a final call starts
            // the next one with a fresh key stream.
            if (data == null)
            {
                return true;
            }

            byte[] state = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                state[i] = (byte)i;
            }

            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + state[i] + key[i % key.Length]) & 0xFF;
                Swap(state, i, j);
            }

            for (int n = 0, i = 0, j = 0; n < dataLength; n++)
            {
                i = (i + 1) & 0xFF;
                j = (j + state[i]) & 0xFF;
                Swap(state, i, j);
                data[n] ^= state[(state[i] + state[j]) & 0xFF];
            }

            return true;
        }

        internal static bool CryptDestroyKey(IntPtr hKey)
        {
            return FreeHandle(hKey);
        }

        internal static bool CryptDestroyHash(IntPtr hHash)
        {
            return FreeHandle(hHash);
        }

        private static void Swap(byte[] state, int i, int j)
        {
            byte b = state[i];
            state[i] = state[j];
            state[j] = b;
        }

        private static IntPtr NewHandle(object value)
        {
            lock (Handles)
            {
                IntPtr handle = new IntPtr(++lastHandle);
                Handles.Add(handle, value);
                return handle;
            }
        }

        private static T Find<T>(IntPtr handle) where T : class
        {
            lock (Handles)
            {
                object value;
                return Handles.TryGetValue(handle, out value) ? value as T : null;
            }
        }

        private static bool FreeHandle(IntPtr handle)
        {
            lock (Handles)
            {
                return Handles.Remove(handle);
            }
        }
    }
}
