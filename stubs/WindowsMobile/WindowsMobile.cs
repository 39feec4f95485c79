// Stand-in for the Windows Mobile device (Microsoft.WindowsMobile.Telephony and .Status), which
// can't be had here: it holds the phone's state, with only the members that Phone.cs calls, and
// Network, the one extra entry that lets a caller play the network's side.
using System;
using System.Collections.Generic;

namespace Microsoft.WindowsMobile.Telephony
{
    public class Phone
    {
        /// <summary>
        /// Places a call, which the network answers at once: the number becomes the talking one.
        /// </summary>
        public void Talk(string number)
        {
            Status.SystemState.Set(Status.SystemProperty.PhoneCallState, true, number);
        }
    }
}

namespace Microsoft.WindowsMobile.Status
{
    public enum SystemProperty
    {
        PhoneIncomingCall = 0,
        PhoneCallState = 1,
    }

    public class ChangeEventArgs : EventArgs
    {
    }

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs args);

    /// <summary>
    /// Watches one property: Changed fires when it changes, until Dispose.
    /// </summary>
    public class SystemState : IDisposable
    {
        // Indexed by SystemProperty: whether a call rings in or is talking, and its number.
        static readonly bool[] active = new bool[2];
        static readonly string[] numbers = { "", "" };
        static readonly List<SystemState> live = new List<SystemState>();

        readonly SystemProperty property;

        public event ChangeEventHandler Changed;

        public SystemState(SystemProperty property, bool track)
        {
            this.property = property;
            lock (live) live.Add(this);
        }

        public void Dispose()
        {
            lock (live) live.Remove(this);
        }

        public static bool PhoneIncomingCall { get { return active[0]; } }
        public static string PhoneIncomingCallerNumber { get { return numbers[0]; } }
        public static bool PhoneCallTalking { get { return active[1]; } }
        public static string PhoneTalkingCallerNumber { get { return numbers[1]; } }

        internal static void Set(SystemProperty property, bool on, string number)
        {
            int i = (int)property;
            if (active[i] == on && numbers[i] == number) return;
            active[i] = on;
            numbers[i] = number;
            SystemState[] watchers;
            lock (live) watchers = live.ToArray();
            foreach (SystemState state in watchers)
            {
                ChangeEventHandler handler = state.Changed;
                if (state.property == property && handler != null) handler(state, new ChangeEventArgs());
            }
        }
    }

    /// <summary>
    /// The network's side: a call rings in from a number, or the current call ends.
    /// </summary>
    public static class Network
    {
        public static void Ring(string number)
        {
            SystemState.Set(SystemProperty.PhoneIncomingCall, true, number);
        }

        public static void EndCall()
        {
            SystemState.Set(SystemProperty.PhoneIncomingCall, false, "");
            SystemState.Set(SystemProperty.PhoneCallState, false, "");
        }
    }
}
