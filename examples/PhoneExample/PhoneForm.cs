/*
 * A window that dials the number typed in the first box, sends the second box's digits as touch
 * tones, and adds a line to the list each time the Phone raises one of its call events.
 */
using System;
using System.Windows.Forms;

namespace PhoneExample
{
    /// <summary>
    /// Calls a number, sends touch tones and lists the Phone's events as they fire.
    /// </summary>
    public class PhoneForm : Form
    {
        readonly Phone.Phone phone;
        readonly TextBox number = new TextBox { Text = "5551234" };
        readonly TextBox tones = new TextBox { Text = "123" };
        readonly ListBox events = new ListBox { Dock = DockStyle.Fill };

        public PhoneForm()
        {
            Text = "Phone";
            phone = new Phone.Phone(this);
            phone.IncomingCall += (s, e) => events.Items.Add("IncomingCall " + phone.IncomingNumber);
            phone.TalkingStart += (s, e) => events.Items.Add("TalkingStart " + phone.CurrentCallNumber);
            phone.TalkingEnd += (s, e) => events.Items.Add("TalkingEnd");
            Button call = new Button { Text = "Call" };
            call.Click += (s, e) => phone.Call(number.Text);
            Button send = new Button { Text = "Send" };
            send.Click += (s, e) => phone.SendDTMF(tones.Text);
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] { number, call, tones, send });
            // The list goes in before the bar because WinForms docks later-added controls first,
            // so the bar takes its top strip and the list fills the rest.
            Controls.Add(events);
            Controls.Add(bar);
            // Disposing the phone on close keeps its events from reaching the list after the
            // window is gone.
            FormClosed += (s, e) => phone.Dispose();
        }

        [STAThread]
        static void Main()
        {
            Application.Run(new PhoneForm());
        }
    }
}
