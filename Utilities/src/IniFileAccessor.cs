using System.Text;
using System.Runtime.InteropServices;

namespace Utilities
{
    /// <summary>
    /// Reads and writes single keys of one INI file through the Windows profile-string API, using
    /// the path fixed at construction.
    /// </summary>
    class IniFileAccessor
    {
        const int VALUELENGTH = 256;
        private string m_IniFilePath;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
          string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
         string key, string def, StringBuilder retVal, int size, string filePath);

        public IniFileAccessor(string strIniFilePath)
        {
            m_IniFilePath = strIniFilePath;
        }

        public void IniWriteValue(string strSection, string strKey, string strValue)
        {
            WritePrivateProfileString(strSection, strKey, strValue, m_IniFilePath);
        }

        public string IniReadValue(string strSection, string strKey)
        {
            StringBuilder temp = new StringBuilder(VALUELENGTH);
            // A missing key yields the empty default. A longer value is cut to fit the
            // 256-character buffer, including its terminating null.
            GetPrivateProfileString(strSection, strKey, "", temp, temp.Capacity, m_IniFilePath);
            return temp.ToString();
        }
    }
}
