using CommApiInterop;
using Microsoft.Win32;

namespace Win7UI.Infrastructure
{
    public static class CommData
    {
        /// <summary>
        /// The value under key\path, or defaultValue where the key or the value is missing.
        /// </summary>
        public static string ReadValueFromReg(RegistryKey key, string path, string name, string defaultValue)
        {
            using (RegistryKey subKey = key.OpenSubKey(path))
            {
                object value = subKey == null ? null : subKey.GetValue(name);
                return value == null ? defaultValue : value.ToString();
            }
        }

        /// <summary>
        /// Whether the local radio offers the service class.
        /// </summary>
        public static bool isLocalSupport(int uuid16)
        {
            return CommApi.LocalServices.Contains(uuid16);
        }

        /// <summary>
        /// The major device class of a class of device.
        /// </summary>
        public static uint GET_COD_MAJOR(uint cod)
        {
            return (cod & 0x1F00) >> 8;
        }
    }
}
