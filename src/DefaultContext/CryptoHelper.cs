/*
 * Computes a challenge response for a security access check. CalculateResponse acquires a
 * CryptoAPI provider context, hashes the secret with MD5, derives a 40-bit RC4 key from that hash,
 * and encrypts a copy of the challenge in place. Each failed acquire, hash, derive or encrypt call
 * has its Win32 error turned into an HRESULT by GetLastError and CryptoHresultFromWin32, then
 * thrown as FdtException. Key, hash and context handles are released in a finally block. The
 * algorithm identifiers are composed from the wincrypt.h class, type and sub-id constants declared
 * below.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;
    using LANLAVAN.BRAMENO.Fdt.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.Properties;

    /// <summary>
    /// Provides MD5/RC4 crypto functions for the security access mechanism
    /// </summary>
    public static class CryptoHelper
    {
        /// <summary>
        /// Equals AlgClassDataEncrypt | AlgTypeBlock | AlgSidDes, that is 0x6000 | 0x0600 | 1 =
        /// 0x6601.
        /// </summary>
        internal const uint CalgDes = 0x00006601;

        /// <summary>
        /// Equals AlgClassHash | AlgTypeAny | AlgSidMd5, that is 0x8000 | 0 | 3 = 0x8003; passed to
        /// CryptCreateHash.
        /// </summary>
        internal const uint CalgMd5 = 0x00008003;

        /// <summary>
        /// Equals AlgClassDataEncrypt | AlgTypeBlock | AlgSidRc2, that is 0x6000 | 0x0600 | 2 =
        /// 0x6602.
        /// </summary>
        internal const uint CalgRc2 = 0x00006602;

        /// <summary>
        /// Equals AlgClassDataEncrypt | AlgTypeStream | AlgSidRc4, that is 0x6000 | 0x0800 | 1 =
        /// 0x6801; passed to CryptDeriveKey.
        /// </summary>
        internal const uint CalgRc4 = 0x00006801;

        internal const uint CryptDeletekeyset = 0x00000010;

        internal const uint CryptExportable = 0x00000001;

        internal const uint CryptMachineKeyset = 0x00000020;

        internal const uint CryptNewkeyset = 0x00000008;

        internal const uint CryptSilent = 0x00000040;

        internal const uint CryptVerifycontext = 0xf0000000;

        /// <summary>
        /// Placed in bits 16 and up of an HRESULT by CryptoHresultFromWin32, giving the 0x0007
        /// facility field.
        /// </summary>
        internal const int FacilityWin32 = 7;

        internal const uint HpHashval = 0x00000002;

        // These constants did not turn out to be available in the .Net Compact Framework.
        internal const uint NteBadKeyset = 0x80090016;

        // For versions 2.0 or higher use PROV_RSA_AES (see MSDN: CryptAcquireContext)
        internal const uint ProvRsaFull = 0x00000001;

        // From wincrypt.h. Certain hash algorithm constants are derived from these values:
        // used in ALG_ID values: #define GET_ALG_CLASS(x) (x & (7 << 13))
        // used in ALG_ID values: #define GET_ALG_SID(x)   (x & 511)
        // used in ALG_ID values: #define GET_ALG_TYPE(x) (x & (15 << 9))
        private const uint AlgClassDataEncrypt = 3 << 13;

        private const uint AlgClassHash = 4 << 13;

        private const uint AlgSidDes = 1;

        private const uint AlgSidMd5 = 3;

        private const uint AlgSidRc2 = 2;

        private const uint AlgSidRc4 = 1;

        private const uint AlgTypeAny = 0;

        private const uint AlgTypeBlock = 3 << 9;

        private const uint AlgTypeStream = 1 << 11;

        /// <summary>
        /// CryptoApi implementation of MD5 Challenge/Response algorithm.
        /// </summary>
        /// <param name="challenge">Challenge input buffer.</param>
        /// <param name="secret">Secret input buffer.</param>
        /// <returns>Encrypted Response.</returns>
        /// <exception cref="FdtException">a CryptoAPI call failed or the response size does not match.</exception>
        public static byte[] CalculateResponse(byte[] challenge, byte[] secret)
        {
            // A null challenge or secret yields an empty response instead of an exception.
            if (challenge == null || secret == null)
            {
                return new byte[] { };
            }

            IntPtr hCryptoSP = IntPtr.Zero; // Provider Crypto Service
            IntPtr hMd5 = IntPtr.Zero;
            IntPtr hRc4 = IntPtr.Zero;

            // The response buffer is a clone because CryptEncrypt overwrites it in place, so the
            // caller's challenge array keeps its contents.
            var response = (byte[])challenge.Clone();
            var keyContainer = "SecurityLib";
            var keyContainerName = new StringBuilder(keyContainer);
            var providerName = "Microsoft Base Cryptographic Provider v1.0";
            var providerNameName = new StringBuilder(providerName);
            uint responseLength;
            int hr;

            // - Acquire a container, create the container if it's not there.
            if (!NativeMethods.CryptAcquireContext(
                ref hCryptoSP,
                null,
                null,
                ProvRsaFull,
                0))
            {
                // The first attempt uses the default container and provider. Only an
                // NTE_BAD_KEYSET failure leads to a second attempt that creates a keyset; any
                // other error is thrown. NteBadKeyset already has its upper bits set, so
                // CryptoHresultFromWin32 returns it unchanged and the comparison works on the raw
                // code.
                hr = CryptoHresultFromWin32(GetLastError());
                if (hr != unchecked((int)NteBadKeyset))
                {
                    hr = CryptoHresultFromWin32(GetLastError());
                    throw new FdtException(
                        string.Format(
                            CultureInfo.CurrentUICulture,
                            Resources.CallingCryptAcquireContextFailed_,
                            hr));
                }
                else
                {
                    // The retry names the container and provider explicitly and passes
                    // CryptNewkeyset so the keyset is created.
                    if (!NativeMethods.CryptAcquireContext(
                        ref hCryptoSP,
                        keyContainerName.ToString(),
                        providerNameName.ToString(),
                        ProvRsaFull,
                        CryptNewkeyset))
                    {
                        hr = CryptoHresultFromWin32(GetLastError());
                        throw new FdtException(
                            string.Format(
                                CultureInfo.CurrentUICulture,
                                Resources.CallingCryptAcquireContextFailed_,
                                hr));
                    }
                }
            }

            // The try starts only after a context is held, so the finally block has a context
            // handle to release.
            try
            {
                // - Create the MD5 Hash.
                if (!NativeMethods.CryptCreateHash(
                   hCryptoSP,
                   CalgMd5,
                   IntPtr.Zero,
                   0,
                   ref hMd5))
                {
                    hr = CryptoHresultFromWin32(GetLastError());
                    throw new FdtException(
                        string.Format(
                            CultureInfo.CurrentUICulture,
                            Resources.CallingCryptCreateHashFailed_,
                            hr));
                }

                // - Hash in the secret string.
                if (!NativeMethods.CryptHashData(hMd5, secret, (uint)secret.Length, 0))
                {
                    hr = CryptoHresultFromWin32(GetLastError());
                    throw new FdtException(
                        string.Format(
                            CultureInfo.CurrentUICulture,
                            Resources.CallingCryptHashDataFailed_,
                            hr));
                }

                // - Create a 40 bit exportable RC4 key from the hash.
                if (!NativeMethods.CryptDeriveKey(hCryptoSP, CalgRc4, hMd5, (40u << 16) | CryptExportable, ref hRc4))
                {
                    hr = CryptoHresultFromWin32(GetLastError());
                    throw new FdtException(
                        string.Format(
                            CultureInfo.CurrentUICulture,
                            Resources.CallingCryptDeriveKeyFailed_,
                            hr));
                }

                // - Encrypt the response, first get cipher output size
                responseLength = (uint)challenge.Length;

                // With a null buffer this call only reports the required output size through
                // responseLength, which starts as the challenge length.
                if (!NativeMethods.CryptEncrypt(
                     hRc4,
                     IntPtr.Zero,
                     true,
                     0,
                     null,
                     ref responseLength,
                     0))
                {
                    hr = CryptoHresultFromWin32(GetLastError());
                    throw new FdtException(
                        string.Format(
                            CultureInfo.CurrentUICulture,
                            Resources.CallingCryptEncryptFailed_,
                            hr));
                }

                // The in-place encrypt below writes into a buffer of exactly challenge.Length
                // bytes, so any other required size is rejected before encrypting.
                if ((int)responseLength != challenge.Length)
                {
                    throw new FdtException(Resources.CryptographyResponseSizeMismatch);
                }

                // The final flag is true and the buffer length is the challenge length, so the
                // whole clone is encrypted in one call.
                if (!NativeMethods.CryptEncrypt(
                    hRc4,
                    IntPtr.Zero,
                    true,
                    0,
                    response,
                    ref responseLength,
                    (uint)challenge.Length))
                {
                    hr = CryptoHresultFromWin32(GetLastError());
                    throw new FdtException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            Resources.CallingCryptEncryptFailed_,
                            hr));
                }

                return response;
            }
            finally
            {
                // - Cleanup the resources.
                if (hRc4 != IntPtr.Zero)
                {
                    // Cleanup runs in reverse order of acquisition: the key, then the hash it was
                    // derived from, then the provider context. Each handle is released only if it
                    // was actually obtained.
                    NativeMethods.CryptDestroyKey(hRc4);
                }

                if (hMd5 != IntPtr.Zero)
                {
                    NativeMethods.CryptDestroyHash(hMd5);
                }

                if (hCryptoSP != IntPtr.Zero)
                {
                    NativeMethods.CryptReleaseContext(hCryptoSP, 0);
                }
            }
        }

        // HRESULT_FROM_WIN32.
        internal static int CryptoHresultFromWin32(int error)
        {
            // Codes that fit in the low 16 bits are wrapped as failure HRESULTs. For example,
            // error 5 becomes 0x80000000 | (7 << 16) | 5 = 0x80070005. Codes with any upper bit
            // set are returned unchanged.
            const int WinErrorMax = 65535;
            const int FailureCode = unchecked((int)0x80000000);

            if ((error & ~WinErrorMax) == 0)
            {
                return unchecked(error & 0x0000FFFF | (FacilityWin32 << 16) | FailureCode);
            }

            return error;
        }

        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1630:DocumentationTextMustContainWhitespace", Justification = "Reviewed. Suppression is OK here.")]
        internal static int GetLastError()
        {
            // Reads the error code that the marshaler saved from the most recent platform invoke
            // call that records its last error.
            return Marshal.GetLastWin32Error();
        }
    }
}
