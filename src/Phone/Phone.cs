using System;
using Microsoft.WindowsMobile.Telephony;
using Microsoft.WindowsMobile.Status;
using System.Windows.Forms;

namespace Phone
{
    public class Phone : IDisposable
    {
        
        /// <summary>
        /// Event that is raised when the Phone detects an incoming call
        /// </summary>
        public event EventHandler IncomingCall;

        /// <summary>
        /// Event that is raised when the Phone detects a call has been established
        /// </summary>
        public event EventHandler TalkingStart;

        /// <summary>
        /// Event that is raised when the Phone detects that the current call has ended
        /// </summary>
        public event EventHandler TalkingEnd;


        Microsoft.WindowsMobile.Telephony.Phone phone = new Microsoft.WindowsMobile.Telephony.Phone();

        SystemState incoming;
        /// <summary>
        /// Prebuilt sender arrays, passed as the sender of IncomingCall, TalkingStart and
        /// TalkingEnd so handlers can tell which event fired.
        /// </summary>
        object[] incomingCallSender;

        SystemState talking;
        object[] talkingStartSender;
        
        object[] talkingEndSender;

        Form form;

        /// <summary>
        /// The phone number that is currenlty trying to call you, blank if no pending incoming call exists.
        /// </summary>
        public string IncomingNumber = "";

        /// <summary>
        /// The phone number of the current call, blank if no call exists.
        /// </summary>
        public string CurrentCallNumber = "";

        /// <summary>
        /// Make a new Phone class, specify the parent form, the parent form becomes the active form when a call comes in.
        /// </summary>
        public Phone(Form Form)
        {
            form = Form;
            SharedNew();
        }

        /// <summary>
        /// Create a new phone class.
        /// </summary>
        public Phone()
        {
            form = null;
            SharedNew();
        }

        private void SharedNew()
        {
            // Both monitors are subscribed for the lifetime of the object and are released only in
            // Dispose.
            incoming = new SystemState(SystemProperty.PhoneIncomingCall, true);
            talking = new SystemState(SystemProperty.PhoneCallState, true);
            incomingCallSender = new object[] { this, "IncomingCall" };
            talkingStartSender = new object[] { this, "TalkingStart" };
            talkingEndSender = new object[] { this, "TalkingEnd" };
            incoming.Changed += new ChangeEventHandler(incoming_Changed);
            talking.Changed += new ChangeEventHandler(talking_Changed);

        }

        /// <summary>
        /// Returns the version of the Phone DLL
        /// </summary>
        public double DLLVersion { get { return 1.1; } }

        /// <summary>
        /// Sends the specified touch tones.
        /// </summary>
        public void SendDTMF(string DTMF)
        {
            // Touch tones go through the shell by starting a "dtmf:" target.
            System.Diagnostics.Process.Start("dtmf:" + DTMF, "");
        }

        /// <summary>
        /// Fires on every call-state change, so TalkingEnd is raised for any change while no call
        /// is talking, not only the one that ends a call. If no TalkingStart handler is attached, a
        /// talking state raises nothing and leaves CurrentCallNumber unchanged.
        /// </summary>
        private void talking_Changed(object sender, ChangeEventArgs args)
        {
            if (SystemState.PhoneCallTalking && TalkingStart != null)
            {
                CurrentCallNumber = SystemState.PhoneTalkingCallerNumber;
                // Handlers receive an object array holding this Phone and the event name as the
                // sender, and null as the EventArgs.
                TalkingStart.Invoke(talkingStartSender, null);
                if (form != null)
                {
                    form.Activate();
                }
            }
            else
            {
                if (!SystemState.PhoneCallTalking && TalkingEnd != null)
                {
                    TalkingEnd.Invoke(talkingEndSender, null);
                    if (form != null)
                    {
                        form.Activate();
                    }
                }
            }
        }

        /// <summary>
        /// The number is captured only when an IncomingCall handler is attached; with none,
        /// IncomingNumber keeps its earlier value.
        /// </summary>
        private void incoming_Changed(object sender, ChangeEventArgs args)
        {
            if (SystemState.PhoneIncomingCall && IncomingCall != null)
            {
                IncomingNumber = SystemState.PhoneIncomingCallerNumber;
                IncomingCall.Invoke(incomingCallSender, null);
                if (form != null)
                {
                    form.Activate();
                }
            }
        }


        /// <summary>
        /// Call the specified number
        /// </summary>
        public void Call(string Number)
        {
            // The parent form, if any, is brought forward right after dialling.
            phone.Talk(Number);
            if (form != null)
            {
                form.Activate();
            }
        }

        /// <summary>
        /// Properly close Phone, to prevent memory issues.
        /// </summary>
        public void Dispose()
        {
            // Handlers are dropped before the monitors are disposed, so a change that still
            // arrives finds no subscribers and raises nothing.
            IncomingCall = null;
            TalkingEnd = null;
            TalkingStart = null;

            if (incoming != null)
            {
                incoming.Dispose();
            }
            if (talking != null)
            {
                talking.Dispose();
            }
        }
    }
}
