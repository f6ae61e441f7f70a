using System;
using System.Runtime.InteropServices;


public class DeviceID
{
    #region Win32 API stuff

    // IOCTL_HAL_GET_DEVICEID: CTL_CODE(FILE_DEVICE_HAL, 21, METHOD_BUFFERED, FILE_ANY_ACCESS)
    private const UInt32 IOCTL_HAL_GET_DEVICEID = 0x01010054;

    [DllImport("coredll.dll", EntryPoint = "KernelIoControl", SetLastError = true)]
    private static extern bool KernelIoControl(
        UInt32 dwIoControlCode,
        IntPtr lpInBuf,
        int nInBufSize,
        byte[] lpOutBuf,
        int nOutBufSize,
        ref int lpBytesReturned);

    #endregion

    /// <summary>
    /// Asks the device for its DEVICE_ID and returns its preset and platform ID bytes as hex
    /// text, or an empty string when the device does not answer.
    /// </summary>
    public static string GetID()
    {
        // DEVICE_ID: size, preset ID offset and length, platform ID offset and length, then the
        // bytes.
        byte[] z = new byte[0x100];
        int i = 0;

        if (!KernelIoControl(IOCTL_HAL_GET_DEVICEID, IntPtr.Zero, 0, z, z.Length, ref i))
        {
            return "";
        }

        string preset = BitConverter.ToString(z, BitConverter.ToInt32(z, 4), BitConverter.ToInt32(z, 8));
        string platform = BitConverter.ToString(z, BitConverter.ToInt32(z, 12), BitConverter.ToInt32(z, 16));

        return (preset + platform).Replace("-", "");
    }
}
