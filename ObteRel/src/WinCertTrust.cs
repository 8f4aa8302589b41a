using System;
using System.Runtime.InteropServices;

namespace ObteRel
{
    //typedef struct _WINTRUST_FILE_INFO {
    //  DWORD cbStruct;             // = sizeof(WINTRUST_FILE_INFO)
    //  LPCWSTR pcwszFilePath;      // required, file name to be verified
    //  HANDLE hFile;               // optional, open handle to FilePath
    //  GUID* pgKnownSubject;       // optional, subject type if it is known
    //} WINTRUST_FILE_INFO, *PWINTRUST_FILE_INFO;
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    class WinTrustFileInfo
    {
        /// <summary>
        /// Must stay the first field and equal the native cbStruct. SizeOf counts all four fields:
        /// 16 bytes in a 32-bit process, and 32 in a 64-bit one, since the uint is padded to 8
        /// before the pointers.
        /// </summary>
        private uint StructSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
        private IntPtr pszFilePath;
        private IntPtr hFile = IntPtr.Zero;
        private IntPtr pgKnownSubject = IntPtr.Zero;

        public WinTrustFileInfo(string _filePath)
        {
            // Unmanaged copy of the path. It is freed only by the finalizer, so this object must
            // stay reachable until WinVerifyTrust returns.
            pszFilePath = Marshal.StringToCoTaskMemAuto(_filePath);
        }
        /// <summary>
        /// Only place the path memory is released; the class has no Dispose.
        /// </summary>
        ~WinTrustFileInfo()
        {
            Marshal.FreeCoTaskMem(pszFilePath);
        }
    }
}

namespace ObteRel
{
	/// <summary>
	/// Underlying type is uint so HRESULT codes above 0x7FFFFFFF fit. Codes not listed still arrive
	/// and print as raw hex.
	/// </summary>
	internal enum WinVerifyTrustResult : uint
	{
		Success = 0,
		ProviderUnknown = 0x800B0001,	// Trust provider is not recognized on this system
		ActionUnknown = 0x800B0002,	// Trust provider does not support the specified action
		SubjectFormUnknown = 0x800B0003,	// Trust provider does not support the form specified for the subject
		SubjectNotTrusted = 0x800B0004,	// Subject failed the specified verification action
		certificateuntrusted = 0x800B0111,
		localSecurityoptionSetting = 0x80092026,
		/// <summary>
		/// Verify maps this to the unsigned flag.
		/// </summary>
		NoSignature = 0x800B0100,
		/// <summary>
		/// This and UntrustedRootChain set the untrusted-root flag in Verify.
		/// </summary>
		UnTrustedRoot = 0x800B0109,
		UntrustedRootChain = 0x800B010A
	}; //WINERROR.H

	/// <summary>WTD_STATEACTION</summary>
	internal enum CertTrustDataStateAction : uint
	{
		/// <summary>WTD_STATEACTION_IGNORE</summary>
		Ignore = 0x00000000,
		/// <summary>WTD_STATEACTION_VERIFY</summary>
		Verify = 0x00000001,
		/// <summary>WTD_STATEACTION_CLOSE</summary>
		Close = 0x00000002,
		/// <summary>WTD_STATEACTION_AUTO_CACHE</summary>
		AutoCache = 0x00000003,
		/// <summary>WTD_STATEACTION_AUTO_CACHE_FLUSH</summary>
		AutoCacheFlush = 0x00000004
	}

	/// <summary>
	/// Values in these enums must match the native WINTRUST_DATA constants exactly.
	/// </summary>
	internal enum CertTrustDataChoice : uint
	{
		/// <summary>WTD_CHOICE_FILE</summary>
		File = 1,
		/// <summary>WTD_CHOICE_CATALOG</summary>
		Catalog = 2,
		/// <summary>WTD_CHOICE_BLOB</summary>
		Blob = 3,
		/// <summary>WTD_CHOICE_SIGNER</summary>
		Signer = 4,
		/// <summary>WTD_CHOICE_CERT</summary>
		Certificate = 5,
	}

	internal enum CertTrustDataUIChoice : uint
	{
		/// <summary>WTD_UI_ALL</summary>
		All = 1,
		/// <summary>WTD_UI_NONE</summary>
		None = 2,
		/// <summary>WTD_UI_NOBAD</summary>
		NoBad = 3,
		/// <summary>WTD_UI_NOGOOD</summary>
		NoGood = 4
	}

	/// <summary>
	/// Members are bit flags and combine with bitwise OR.
	/// </summary>
	[Flags]
	internal enum CertTrustDataProvFlags : uint
	{
		/// <summary>WTD_USE_IE4_TRUST_FLAG</summary>
		UseIe4TrustFlag = 0x1,
		/// <summary>WTD_NO_IE4_CHAIN_FLAG</summary>
		NoIe4ChainFlag = 0x2,
		/// <summary>WTD_NO_POLICY_USAGE_FLAG</summary>
		NoPolicyUsageFlag = 0x4,
		/// <summary>WTD_REVOCATION_CHECK_NONE</summary>
		RevocationCheckNone = 0x10,
		/// <summary>WTD_REVOCATION_CHECK_END_CERT</summary>
		RevocationCheckEndCert = 0x20,
		/// <summary>WTD_REVOCATION_CHECK_CHAIN</summary>
		RevocationCheckChain = 0x40,
		/// <summary>WTD_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT</summary>
		RevocationCheckChainExcludeRoot = 0x80,
		/// <summary>WTD_SAFER_FLAG</summary>
		SaferFlag = 0x100,
		/// <summary>WTD_HASH_ONLY_FLAG</summary>
		HashOnlyFlag = 0x200,
		/// <summary>WTD_USE_DEFAULT_OSVER_CHECK</summary>
		UseDefaultOsverCheck = 0x400,
		/// <summary>WTD_LIFETIME_SIGNING_FLAG</summary>
		LifetimeSigningFlag = 0x800,
		/// <summary>WTD_CACHE_ONLY_URL_RETRIEVAL</summary>
		CacheOnlyUrlRetrieval = 0x1000,
	}

	/// <summary>WTD_UI_CONTEXT</summary>
	internal enum CertTrustDataUIContext : uint
	{
		/// <summary>WTD_UICONTEXT_EXECUTE</summary>
		Execute = 0,
		/// <summary>WTD_UICONTEXT_INSTALL</summary>
		Install = 1
	}
	/// <summary>WTD_REVOCATION_CHECKS</summary>
	internal enum CertTrustDataRevocationChecks : uint
	{
		/// <summary>WTD_REVOKE_NONE</summary>
		None = 0x00000000,
		/// <summary>WTD_REVOKE_WHOLECHAIN</summary>
		WholeChain = 0x00000001,
	}
}
