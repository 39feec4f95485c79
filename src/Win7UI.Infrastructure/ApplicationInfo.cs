using System;

namespace Win7UI.Infrastructure
{
    /// <summary>
    /// The remote device that the page shows; the start sets Instance.
    /// </summary>
    public class ApplicationInfo
    {
        public static ApplicationInfo Instance { get; set; }

        public DeviceAddress Address { get; set; }

        public DeviceInfo DeviceInfo { get; set; }

        /// <summary>
        /// The service classes (UUID16) that the device offers.
        /// </summary>
        public int[] ServiceClasses { get; set; }

        public bool IsServiceSupport(int uuid16)
        {
            return Array.IndexOf(ServiceClasses, uuid16) >= 0;
        }
    }

    public class DeviceAddress
    {
        public ulong addr;
    }

    public class DeviceInfo
    {
        /// <summary>
        /// The class of device.
        /// </summary>
        public uint DeviceClass;
    }
}
