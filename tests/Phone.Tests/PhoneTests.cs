/*
 * Checks which Phone events fire and which numbers it keeps, with the WindowsMobile stub's Network
 * class playing the network's side; xUnit builds a new fixture for each test.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Status;
using Xunit;

namespace Phone.Tests
{
    public class PhoneTests : IDisposable
    {
        readonly Form form = new Form();
        readonly Phone phone;

        public PhoneTests()
        {
            // The stub keeps call state in static arrays shared across tests and drops a Set that
            // changes nothing, so ending any leftover call first gives each test an idle start,
            // before a Phone exists to hear it.
            Network.EndCall();
            phone = new Phone(form);
        }

        public void Dispose()
        {
            phone.Dispose();
            form.Dispose();
        }

        [Fact]
        public void CallRaisesTalkingStartWithTheDialledNumber()
        {
            object sender = null;
            phone.TalkingStart += (s, e) => sender = s;
            phone.Call("5551234");
            Assert.Equal("5551234", phone.CurrentCallNumber);
            // The handler's sender is expected to be an array holding the phone and the event's
            // name, not the phone itself.
            Assert.Equal(new object[] { phone, "TalkingStart" }, sender);
        }

        [Fact]
        public void CallRingingInRaisesIncomingCallWithItsNumber()
        {
            bool raised = false;
            phone.IncomingCall += (s, e) => raised = true;
            Network.Ring("5559876");
            Assert.True(raised);
            Assert.Equal("5559876", phone.IncomingNumber);
        }

        [Fact]
        public void EndOfCallRaisesTalkingEnd()
        {
            phone.Call("5551234");
            bool raised = false;
            phone.TalkingEnd += (s, e) => raised = true;
            Network.EndCall();
            Assert.True(raised);
        }

        [Fact]
        public void SendDtmfStartsTheDtmfTarget()
        {
            // The test command links stubs/dtmf as "dtmf:12#" in the working folder.
            File.Delete("dtmf.log");
            phone.SendDTMF("12#");
            // Polls up to 50 times at 100 ms, about five seconds in all, for the log to appear.
            for (int i = 0; i < 50 && !File.Exists("dtmf.log"); i++) Thread.Sleep(100);
            Assert.Equal("12#", File.ReadAllText("dtmf.log").Trim());
        }

        [Fact]
        public void NoEventFiresAfterDispose()
        {
            int raised = 0;
            phone.IncomingCall += (s, e) => raised++;
            phone.TalkingStart += (s, e) => raised++;
            phone.TalkingEnd += (s, e) => raised++;
            phone.Dispose();
            Network.Ring("5559876");
            phone.Call("5551234");
            Network.EndCall();
            Assert.Equal(0, raised);
        }

        [Fact]
        public void NumbersAreKeptOnlyWithAHandlerAttached()
        {
            Network.Ring("5559876");
            phone.Call("5551234");
            // No handler is attached in this test, so both numbers stay empty even though a call
            // rang in and another was placed.
            Assert.Equal("", phone.IncomingNumber);
            Assert.Equal("", phone.CurrentCallNumber);
        }
    }
}
