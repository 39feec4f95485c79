// Stand-in for CommApiInterop, the interop with the Bluetooth stack and its tray program, which
// can't be had here: only the members that the Phone module and Win7UI.Infrastructure call.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using CommApiInterop.Win32;

namespace CommApiInterop
{
    public static class CommApi
    {
        /// <summary>
        /// The service classes (UUID16) that the local radio offers; the start sets them.
        /// </summary>
        public static readonly List<int> LocalServices = new List<int>();

        public static byte[] ToRaw8BloothAddress(ulong addr)
        {
            return BitConverter.GetBytes(addr);
        }

        /// <summary>
        /// Stands for the tray program: reports each command with the address it was sent.
        /// </summary>
        public static class BtTrayDispatcher
        {
            public static void Invoke(Guid guid, string command, IntPtr data, uint size)
            {
                byte[] raw = new byte[size];
                Marshal.Copy(data, raw, 0, (int)size);
                Console.WriteLine("Tray {0}: {1} {2}", guid, command, BitConverter.ToString(raw));
            }
        }
    }
}

namespace CommApiInterop.Win32
{
    [StructLayout(LayoutKind.Sequential)]
    public struct BLUETOOTH_ADDRESS
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] rgBytes;
    }
}

namespace CommApiInterop.BtvSdk
{
    public delegate void OnDunEventDelegate(bool bConnected);

    /// <summary>
    /// Dial-up networking to one device. The stack reports each result later through OnDunEvent,
    /// posted to the caller's synchronization context.
    /// </summary>
    public class DunClient
    {
        public DunClient(BLUETOOTH_ADDRESS addr)
        {
        }

        public event OnDunEventDelegate OnDunEvent;

        public void DunConnect()
        {
            Report(true);
        }

        public void DunDisConnect()
        {
            Report(false);
        }

        void Report(bool connected)
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            context.Post(state =>
            {
                OnDunEventDelegate handler = OnDunEvent;
                if (handler != null) handler(connected);
            }, null);
        }
    }
}
