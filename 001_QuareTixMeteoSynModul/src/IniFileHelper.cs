using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

/*
 * operations with .ini files
 */
namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Helper class to read, write and check entries in the .ini file.
    /// </summary>
    public class IniFileHelper
    {
        #region DllImport

        //DLLs to read and write from .ini files.
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// The native function returns a 32-bit BOOL, so only its zero or non-zero meaning matters
        /// here.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        #endregion

        private readonly string path;

        /// <summary>
        /// stores the path of the .ini file.
        /// </summary>
        public IniFileHelper(string iniPath)
        {
            // A relative path is resolved by Windows against its own folder, not the working
            // directory.
            path = iniPath;
        }

        /// <summary>
        /// Read a value in [section] "key=value", stops at first match.
        /// </summary>
        public string ReadValue(string section, string key)
        {
            // Values longer than 254 characters are cut off, because the buffer size passed is 255
            // including the terminating null.
            StringBuilder temp = new StringBuilder(255);
            // the value is assigned to "temp": StringBuilder temp).
            GetPrivateProfileString(section, key, String.Empty, temp, 255, path);
            return temp.ToString();
        }

        /// <summary>
        /// Read a string from ini-File. If there is no such string, use the default string
        /// </summary>
        public string ReadValue(string section, string key, string def)
        {
            StringBuilder temp = new StringBuilder(255);
            // the value is assigned to "temp": StringBuilder temp).
            GetPrivateProfileString(section, key, def, temp, 255, path);
            return temp.ToString();
        }

        /// <summary>
        /// Write or change a value in [section] "key=value"
        /// </summary>
        public void IniWriteValue(string section, string key, string value)
        {
            // The return value is ignored, so a failed write, for example to a read-only file,
            // goes unnoticed.
            WritePrivateProfileString(section, key, value, path);
        }
    }
}
