using System;
using System.Runtime.InteropServices;

namespace ObteRel
{
	//typedef struct _WINTRUST_DATA {
	//  DWORD cbStruct; LPVOID pPolicyCallbackData; LPVOID pSIPClientData; DWORD dwUIChoice;
	//  DWORD fdwRevocationChecks; DWORD dwUnionChoice; union { WINTRUST_FILE_INFO* pFile; ... };
	//  DWORD dwStateAction; HANDLE hWVTStateData; WCHAR* pwszURLReference; DWORD dwProvFlags; DWORD dwUIContext;
	//} WINTRUST_DATA;
	/// <summary>WINTRUST_DATA for WinVerifyTrust, verifying one file (WTD_CHOICE_FILE) without UI.</summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal sealed class CertTrustData : IDisposable
	{
		private uint StructSize = (uint)Marshal.SizeOf(typeof(CertTrustData));
		private IntPtr PolicyCallbackData = IntPtr.Zero;
		private IntPtr SIPClientData = IntPtr.Zero;
		private CertTrustDataUIChoice UIChoice = CertTrustDataUIChoice.None;
		private CertTrustDataRevocationChecks RevocationChecks = CertTrustDataRevocationChecks.None;
		private CertTrustDataChoice UnionChoice = CertTrustDataChoice.File;
		private IntPtr FileInfoPtr;
		private CertTrustDataStateAction StateAction = CertTrustDataStateAction.Ignore;
		private IntPtr StateData = IntPtr.Zero;
		private IntPtr URLReference = IntPtr.Zero;
		private CertTrustDataProvFlags ProvFlags = CertTrustDataProvFlags.RevocationCheckChainExcludeRoot;
		private CertTrustDataUIContext UIContext = CertTrustDataUIContext.Execute;

		public CertTrustData(string fileName)
		{
			WinTrustFileInfo fileInfo = new WinTrustFileInfo(fileName);
			FileInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustFileInfo)));
			Marshal.StructureToPtr(fileInfo, FileInfoPtr, false);
			// The native copy keeps the path; it is freed in Dispose, not by the finalizer.
			GC.SuppressFinalize(fileInfo);
		}

		public void Dispose()
		{
			if (FileInfoPtr == IntPtr.Zero)
				return;
			int pathOffset = Marshal.OffsetOf(typeof(WinTrustFileInfo), "pszFilePath").ToInt32();
			Marshal.FreeCoTaskMem(Marshal.ReadIntPtr(FileInfoPtr, pathOffset));
			Marshal.FreeCoTaskMem(FileInfoPtr);
			FileInfoPtr = IntPtr.Zero;
		}
	}
}
