using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;

/// <summary>
/// Self-integrity check that verifies the licensing DLL has not been tampered with.
/// Uses the WinTrust API to verify PE (Portable Executable) Authenticode signatures
/// on Windows, and compares the signing certificate thumbprint read from the PE file.
/// </summary>
internal static class BinarySignatureReader
{
    /// <summary>
    /// Expected SHA1 thumbprint of the Authenticode signing certificate for v2026.4.15+.
    /// </summary>
    private const string ExpectedThumbprint = "8A4B3889A9FD767B98B96C6ACB5A1F79A1D49F24";

    /// <summary>
    /// TRUST_E_NOSIGNATURE: the file carries no signature.
    /// </summary>
    private const uint TrustENoSignature = 0x800B0100;

    #region WinTrust P/Invoke

    private static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new("00AAC56B-CD44-11D0-8CC2-00C04FC295EE");

    [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", CharSet = CharSet.Unicode)]
    private static extern int WinVerifyTrust(IntPtr hwnd, ref Guid pgActionID, ref WinTrustData pWVTData);

    /// <summary>
    /// Field order and layout must match the native WINTRUST_FILE_INFO. StructSize is filled from
    /// Marshal.SizeOf.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct WinTrustFileInfo
    {
        public uint StructSize;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string? FilePath;
        public IntPtr FileHandle;
        public IntPtr KnownSubject;
    }

    /// <summary>
    /// Field order must match the native WINTRUST_DATA. Reordering or removing a field shifts every
    /// later field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct WinTrustData
    {
        public uint StructSize;
        public IntPtr PolicyCallbackData;
        public IntPtr SipClientData;
        public uint UiChoice;
        public uint RevocationChecks;
        public uint UnionChoice;
        public IntPtr FileInfo;
        public uint StateAction;
        public IntPtr StateData;
        public IntPtr UrlReference;
        public uint ProvFlags;
        public uint UiContext;
    }

    #endregion

    /// <summary>
    /// Verifies that the licensing module has not been tampered with.
    /// Checks for a valid Authenticode signature and matching certificate thumbprint.
    /// </summary>
    /// <returns>True if the module passes integrity verification.</returns>
    internal static bool IsTrustedBinary()
    {
        try
        {
            // Location is empty for assemblies loaded from bytes or bundled into a single file.
            // Those take the pass branch below.
            var assemblyPath = typeof(BinarySignatureReader).Assembly.Location;
            if (string.IsNullOrEmpty(assemblyPath) || !System.IO.File.Exists(assemblyPath))
            {
                // Satellite assemblies or embedded assemblies may not have a location.
                // Treat as integrity-pass to avoid false negatives.
                return true;
            }

            // First try WinTrust (Windows only).
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // Any non-zero result stops here. Only zero goes on to the thumbprint comparison.
                // On other platforms this step is skipped entirely.
                var wintrustResult = VerifyWithWinTrust(assemblyPath);
                if (wintrustResult != 0)
                {
                    // WinVerifyTrust returns an HRESULT as int. TRUST_E_NOSIGNATURE is negative as
                    // int, so the uint constant is cast unchecked to compare.
                    if (wintrustResult == unchecked((int)TrustENoSignature))
                    {
                        // No signature present — unsigned build, pass through.
                        return true;
                    }

                    // Signature present but invalid.
                    return false;
                }
            }

            // Read the Authenticode signing certificate thumbprint
            // directly from the PE file's Certificate Table.
            var thumbprint = ReadAuthenticodeThumbprint(assemblyPath);
            if (thumbprint == null)
            {
                // No Authenticode block — unsigned build, pass through.
                return true;
            }

            // Hex case may differ between sources, so the comparison is ordinal and
            // case-insensitive.
            return string.Equals(thumbprint, ExpectedThumbprint, StringComparison.OrdinalIgnoreCase);
        }
        catch
        {
            // If anything goes wrong, treat as integrity-pass to avoid
            // locking out users due to an unexpected environment.
            return true;
        }
    }

    /// <summary>
    /// Extracts the Authenticode signing certificate thumbprint from this signed assembly.
    /// </summary>
    /// <returns>SHA1 thumbprint string, or null if no signature found.</returns>
    internal static string? GetSignerThumbprint()
    {
        try
        {
            var assemblyPath = typeof(BinarySignatureReader).Assembly.Location;
            if (string.IsNullOrEmpty(assemblyPath) || !System.IO.File.Exists(assemblyPath))
            {
                return null;
            }

            return ReadAuthenticodeThumbprint(assemblyPath);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Reads the signing certificate thumbprint directly from the PE file's Authenticode
    /// signature (WIN_CERTIFICATE / PKCS#7 block). Works on all platforms.
    /// </summary>
    /// <param name="filePath">Path to the signed PE file.</param>
    /// <returns>SHA1 thumbprint string, or null if no Authenticode block found.</returns>
    private static string? ReadAuthenticodeThumbprint(string filePath)
    {
        try
        {
            // Share mode Read lets this stream open while the assembly file is already open for
            // reading by the process or by other readers.
            using var fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            using var reader = new System.IO.BinaryReader(fs);

            // Minimum valid PE: DOS header (64 bytes) + PE signature (4)
            if (fs.Length < 64)
            {
                return null;
            }

            // DOS header: e_lfanew at offset 0x3C
            fs.Seek(0x3C, System.IO.SeekOrigin.Begin);
            var peHeaderOffset = reader.ReadInt32();

            // The header offset must leave room for the 4-byte signature, the 20-byte COFF header
            // and the 2-byte magic, so 26 bytes from e_lfanew. For example, an offset of 0x80
            // needs a file of at least 0x9A bytes.
            if (peHeaderOffset <= 0 || peHeaderOffset + 4 + 20 + 2 > fs.Length)
            {
                return null;
            }

            fs.Seek(peHeaderOffset, System.IO.SeekOrigin.Begin);

            // "PE\0\0"
            if (reader.ReadByte() != 0x50 || reader.ReadByte() != 0x45 ||
                reader.ReadByte() != 0x00 || reader.ReadByte() != 0x00)
            {
                return null;
            }

            // Skip the COFF header (20 bytes) and read the optional header magic to determine PE32 vs PE32+
            fs.Seek(20, System.IO.SeekOrigin.Current);
            // The signature and COFF header have been consumed, so the stream now sits at the
            // optional header, whose first two bytes are the magic.
            var magic = reader.ReadUInt16();

            // Security directory index is 4 in the data directory for both PE32 and PE32+.
            const ushort PE32_MAGIC = 0x10B;
            const ushort PE32_PLUS_MAGIC = 0x20B;

            int optionalHeaderStart;
            if (magic == PE32_MAGIC)
            {
                // PE32 optional header starts at peHeaderOffset + 4 (sig) + 20 (COFF)
                optionalHeaderStart = peHeaderOffset + 4 + 20;
                // Data directories start at offset 96 from optional header start
                // Security directory is entry 4: offset = 96 + 4*8 = 128
                const int SecurityDirOffset = 128;
                // For example, with e_lfanew 0x80 the optional header starts at 0x98 and the
                // security entry at 0x118. Its 8 bytes need the file to reach 0x120.
                if (optionalHeaderStart + SecurityDirOffset + 8 > fs.Length)
                {
                    return null;
                }
            }
            else if (magic == PE32_PLUS_MAGIC)
            {
                optionalHeaderStart = peHeaderOffset + 4 + 20;
                // PE32+ data directories start at offset 112; security is entry 4: offset = 112 + 32 = 144
                const int SecurityDirOffset = 144;
                if (optionalHeaderStart + SecurityDirOffset + 8 > fs.Length)
                {
                    return null;
                }
            }
            else
            {
                return null;
            }

            // This recomputes the same offsets as the branch constants above: 128 for PE32 and 144
            // for PE32+. Both places must change together.
            int secDirOffset = magic == PE32_PLUS_MAGIC ? 112 + (4 * 8) : 96 + (4 * 8);
            int certTableOffset;

            fs.Seek(optionalHeaderStart + secDirOffset, System.IO.SeekOrigin.Begin);
            // The security directory holds a file offset, not an RVA, so it is used with Seek
            // directly.
            certTableOffset = reader.ReadInt32();

            var certTableSize = reader.ReadInt32();

            // A zero offset or size means there is no certificate table. The caller treats null as
            // an unsigned build.
            if (certTableSize == 0 || certTableOffset == 0)
            {
                return null; // No signature
            }

            // WIN_CERTIFICATE header is at certTableOffset:
            //   DWORD dwLength
            //   WORD  wRevision
            //   WORD  wCertificateType
            // Then bCertificate[] follows immediately after the 8-byte header.
            if (certTableOffset + certTableSize > fs.Length)
            {
                return null;
            }

            // The size must exceed the 8-byte WIN_CERTIFICATE header. That also keeps the read
            // length below positive.
            if (certTableSize <= 8)
            {
                return null;
            }

            fs.Seek(certTableOffset + 8, System.IO.SeekOrigin.Begin);
            // The header is skipped. The payload length comes from the directory size, not from
            // dwLength.
            var cmsData = reader.ReadBytes(certTableSize - 8);

            // Parse PKCS#7 / CMS and extract the signer certificate thumbprint
            var signedCms = new SignedCms();
            signedCms.Decode(cmsData);

            if (signedCms.Certificates.Count > 0)
            {
                // Prefer the certificate of the first signer that resolved one. Fall back to the
                // first certificate in the bag only when no signer did.
                var signerInfoEnum = signedCms.SignerInfos.GetEnumerator();
                while (signerInfoEnum.MoveNext())
                {
                    var signerInfo = signerInfoEnum.Current;
                    if (signerInfo.Certificate != null)
                    {
                        return signerInfo.Certificate.Thumbprint;
                    }
                }

                return signedCms.Certificates[0].Thumbprint;
            }

            return null;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Calls WinVerifyTrust to check for a valid Authenticode signature.
    /// </summary>
    /// <param name="filePath">Path to the PE file to verify.</param>
    /// <returns>0 = trusted, TRUST_E_NOSIGNATURE if absent, other HRESULT on failure.</returns>
    private static int VerifyWithWinTrust(string filePath)
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            return 0; // Pass through on non-Windows
        }

        try
        {
            return CallWinVerifyTrust(filePath);
        }
        catch (DllNotFoundException)
        {
            // Returning 0 here means "continue to the thumbprint check", the same as a trusted
            // result.
            return 0; // wintrust.dll not available
        }
        catch (EntryPointNotFoundException)
        {
            return 0; // API not found
        }
    }

    private static int CallWinVerifyTrust(string filePath)
    {
        var fileInfo = new WinTrustFileInfo
        {
            StructSize = (uint)Marshal.SizeOf<WinTrustFileInfo>(),
            FilePath = filePath,
            FileHandle = IntPtr.Zero,
            KnownSubject = IntPtr.Zero
        };

        // WinTrustData carries a raw pointer, so the file info is copied to unmanaged memory. The
        // finally block frees it after the call.
        var fileInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf<WinTrustFileInfo>());
        try
        {
            Marshal.StructureToPtr(fileInfo, fileInfoPtr, false);

            // StateAction 0 leaves no state handle to close afterwards. With revocation off, the
            // result does not depend on network access.
            var trustData = new WinTrustData
            {
                StructSize = (uint)Marshal.SizeOf<WinTrustData>(),
                PolicyCallbackData = IntPtr.Zero,
                SipClientData = IntPtr.Zero,
                UiChoice = 2,   // WTD_UI_NONE — no UI prompts
                RevocationChecks = 0, // WTD_REVOKE_NONE — skip revocation check (offline-safe)
                UnionChoice = 1, // WTD_CHOICE_FILE
                FileInfo = fileInfoPtr,
                StateAction = 0, // WTD_STATEACTION_IGNORE
                StateData = IntPtr.Zero,
                UrlReference = IntPtr.Zero,
                ProvFlags = 0x00000100, // WTD_SAFER_FLAG
                UiContext = 0
            };

            var actionId = WINTRUST_ACTION_GENERIC_VERIFY_V2;
            // A handle of -1 tells WinVerifyTrust there is no interactive window.
            return WinVerifyTrust(new IntPtr(-1), ref actionId, ref trustData);
        }
        finally
        {
            Marshal.FreeHGlobal(fileInfoPtr);
        }
    }
}
