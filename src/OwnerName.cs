/*
 * Reads the device owner's name from the Windows CE registry value Owner under HKEY_CURRENT_USER,
 * key ControlPanel\Owner, through P/Invoke calls into coredll.dll. GetOwnerName opens the key,
 * queries the value into a 256-byte buffer and closes the key. It then decodes the first 72 bytes
 * as UTF-16 and trims trailing null characters.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


public class OwnerName
{
    // Error codes
    private const int ERROR_SUCCESS = 0;

    #region Win32 API stuff

    // Registry Root Key Constants
    private const UInt32 HKEY_CURRENT_USER = (UInt32)0x80000001;

    [DllImport("coredll.dll", EntryPoint = "RegOpenKeyEx", SetLastError = true)]
    private static extern int RegOpenKeyEx(
       UInt32 hKey,
       string lpSubKey,
        int ulOptions,
        int samDesired,
        ref UInt32 phkResult);

    [DllImport("coredll.dll", EntryPoint = "RegQueryValueEx", SetLastError = true)]
    private static extern int RegQueryValueEx(
       UInt32 hKey,
       string lpValueName,
       int lpReserved,
       ref UInt32 lpType,
       byte[] lpData,
     ref int lpcbData);

    [DllImport("coredll.dll", EntryPoint = "RegCloseKey", SetLastError = true)]
    private static extern int RegCloseKey(
       UInt32 hKey);

    #endregion 

    public static string GetOwnerName()
    {
        int i = 0x100;
        UInt32 x = 0;
        UInt32 y = 0;
        byte[] z = new byte[0x100];

        RegOpenKeyEx(HKEY_CURRENT_USER, "\\ControlPanel\\Owner", 0, 0, ref x);
        // i passes in the buffer size in bytes, and y receives the registry value type.
        RegQueryValueEx(x, "Owner", 0, ref y, z, ref i);
        RegCloseKey(x);

        // 72 bytes of UTF-16 give 36 characters; unused buffer bytes stay zero and become null
        // characters that TrimEnd removes.
        string g = System.Text.Encoding.Unicode.GetString(z, 0, 72);

        string TruncString;
        char[] ch = new char[] { '\0' };

        TruncString = g.TrimEnd(ch);

        return TruncString;
    }

    public OwnerName()
        : base()
    {
    }
}
