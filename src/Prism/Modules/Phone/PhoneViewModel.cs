/*
 * Backs the phone page. It decides which phone and dial-up networking controls are visible from a
 * registry switch, the services supported locally, and the remote device's class and services. It
 * also runs two commands. The open command copies the remote device address into unmanaged memory
 * and passes it to the tray dispatcher. The dial-up command drives a DunClient for the same
 * address; the client's callback sets DunStatus and re-enables the command, which stays disabled
 * while a connect is pending.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using CommApiInterop;
using CommApiInterop.BtvSdk;
using CommApiInterop.Win32;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Win32;
using Win7UI.Infrastructure;

namespace Prism.Modules.Phone
{
    /// <summary>
    /// View model which match the PhoneView.
    /// Content : phone features and dial-up networking of the remote device.
    /// </summary>
    public class PhoneViewModel : NotificationObject, IPhoneViewModel
    {       
        /// <summary>
        /// These are 16-bit service class identifiers. They are passed to CommData.isLocalSupport
        /// for local support and to ApplicationInfo.IsServiceSupport for the remote device.
        /// </summary>
        const int PhonebookAccessPceServiceClass_UUID16 = 0x112e;
        const int SimAccessServiceClass_UUID16 = 0x112d;
        const int PhonebookAccessPseServiceClass_UUID16 = 0x112f;
        const int HandsfreeAudioGatewayServiceClass_UUID16 = 0x111f;
        const int SerialPortServiceClass_UUID16 = 0x1101;
        const int MessageAccessServerServiceClass_UUID16 = 0x1132;
        const int DialupNetworkingServiceClass_UUID16 = 0x1103;

        /// <summary>
        /// Target passed to the tray dispatcher by OpenExecute.
        /// </summary>
        static readonly Guid BttrayGuid = new Guid("9FA24ACB-2576-4788-8221-46F24E7603A7");

        public const int COD_MINOR_BIT_OFFSET = 2;
        /// <summary>
        /// 0x3F &lt;&lt; 2 gives 0xFC, which selects a six-bit minor field starting at bit 2 of the
        /// device class.
        /// </summary>
        public const int COD_MINOR_MASK = (0x003F << COD_MINOR_BIT_OFFSET);

        private DelegateCommand<object> openCommand;
        private DelegateCommand<object> dnuCommand;

        /// <summary>
        /// Bound to the remote address at construction. Its OnDunEvent callback is the only place
        /// where DunStatus changes.
        /// </summary>
        private CommApiInterop.BtvSdk.DunClient Client;
        private BLUETOOTH_ADDRESS addr;
        private DeviceConnectionStatus dunStatus;
        /// <summary>
        /// Backs CanDnuExecute. It is cleared while a connect is pending.
        /// </summary>
        private bool dunEnable;

        /// <summary>
        /// view model constructor for initialize.
        /// </summary>
        public PhoneViewModel()
        {
            // CanOpenExecute and CanDnuExecute decide whether the bound buttons are enabled.
            OpenCommand = new DelegateCommand<object>(OpenExecute, CanOpenExecute);
            DNUCommand = new DelegateCommand<object>(DnuExecute, CanDnuExecute);

            Dispatcher=System.Windows.Application.Current.Dispatcher;

            addr =new BLUETOOTH_ADDRESS();
            // The remote address comes from ApplicationInfo.Instance and is converted to the raw
            // byte form the DunClient expects.
            addr.rgBytes = CommApi.ToRaw8BloothAddress(ApplicationInfo.Instance.Address.addr);
            Client = new CommApiInterop.BtvSdk.DunClient(addr);
            Client.OnDunEvent += (new OnDunEventDelegate(OnDunEvent));
            // The initial state is disconnected, so the first DnuExecute call connects.
            dunStatus = DeviceConnectionStatus.DEVCIE_STATE_DISCONNECT;
            dunEnable = true;           
        }

        //call back from the dial-up networking client
       protected void OnDunEvent(bool bConnected)
       {
           // Re-enabling the command undoes the disable set by DnuExecute's connect branch. Each
           // callback maps true to connected and false to disconnected.
           this.DunEnable=true;
           this.DunStatus = bConnected ? DeviceConnectionStatus.DEVCIE_STATE_CONNECTED : DeviceConnectionStatus.DEVCIE_STATE_DISCONNECT;
       }

        #region IPhoneViewModel members

        /// <summary>
        /// Gen dispatcher.
        /// </summary>
        private Dispatcher Dispatcher
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the open phone command.
        /// </summary>
        public DelegateCommand<object> OpenCommand
        {
            get
            {
                return this.openCommand;
            }
            set
            {
                // PropertyChanged is raised only on a real change, so assigning the same command
                // does nothing.
                if (this.openCommand != value)
                {
                    this.openCommand = value;
                    this.RaisePropertyChanged("OpenCommand");
                }
            }
        }

       public DelegateCommand<object> DNUCommand
        {
            get
            {
                return this.dnuCommand;
            }
            set
            {
                if (this.dnuCommand != value)
                {
                    this.dnuCommand = value;
                    this.RaisePropertyChanged("DNUCommand");
                }
            }
        }
       public DeviceConnectionStatus DunStatus
       {
           get
           {
               return this.dunStatus;
           }
           private set
           {
               // The setter is private, so only OnDunEvent can change the status shown to the UI.
               if (dunStatus != value)
               {
                   dunStatus = value;
                   this.RaisePropertyChanged("DunStatus");
               }
           }
       }

        #endregion

        #region private member

       /// <summary>
       /// if show phone command.
       /// </summary>
       /// <returns>true if shown.</returns>
       private bool isShowPBAP()
       {
           RegistryKey regLocal = Registry.LocalMachine;
           string sPath = @"Software\pritebex\VistaAddon";
           // "0" is the fallback passed in. Only the exact string "1" hides the phonebook UI.
           string v = CommData.ReadValueFromReg(regLocal, sPath, "HidePBAP", "0");
           if (v.Equals("1"))
           {
               return false;
           }
           return true;
       }

        private static uint GET_COD_MINOR(uint code)
        {
            // For example, class 0x20C & 0xFC = 0x0C, and shifting right by 2 gives a minor of 3.
            return ((code & COD_MINOR_MASK) >> COD_MINOR_BIT_OFFSET);
        }

        private bool NeedPhoneUI()
        {
            // All three stages must pass. First, the registry switch allows it and both the SIM
            // access and phonebook PCE services are supported locally. Second, the device class
            // matches. Third, the remote device offers at least one suitable service.
            if (isShowPBAP()
                && CommData.isLocalSupport(SimAccessServiceClass_UUID16)
                && CommData.isLocalSupport(PhonebookAccessPceServiceClass_UUID16))
            {
                // The major class must be 2, or the major must be 1 with a minor of 5. For
                // example, major 1 with minor 3 returns false here.
                if (CommData.GET_COD_MAJOR(ApplicationInfo.Instance.DeviceInfo.DeviceClass) == 2
                    || (CommData.GET_COD_MAJOR(ApplicationInfo.Instance.DeviceInfo.DeviceClass) == 1
                    && GET_COD_MINOR(ApplicationInfo.Instance.DeviceInfo.DeviceClass) == 5))
                {
                    // Handsfree audio gateway counts only if both sides support it. The other
                    // listed services only need remote support.
                    if (ApplicationInfo.Instance.IsServiceSupport(PhonebookAccessPseServiceClass_UUID16)
                        || (CommData.isLocalSupport(HandsfreeAudioGatewayServiceClass_UUID16) && ApplicationInfo.Instance.IsServiceSupport(HandsfreeAudioGatewayServiceClass_UUID16))
                        || (ApplicationInfo.Instance.IsServiceSupport(SimAccessServiceClass_UUID16) || ApplicationInfo.Instance.IsServiceSupport(SerialPortServiceClass_UUID16)
                                || ApplicationInfo.Instance.IsServiceSupport(MessageAccessServerServiceClass_UUID16)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// if system is Vista.
        /// </summary>
        /// <returns>true if vista.</returns>
        private bool isVista()
        {
            OperatingSystem os = Environment.OSVersion;  // 操作系统
            // Matches only Windows NT version 6.0. A later version such as 6.1 returns false.
            if (os.Platform == PlatformID.Win32NT && os.Version.Major == 6 && os.Version.Minor == 0)
            {
                return true;
            }

            return false;
        }        

        #endregion

       #region Visibility members

       /// <summary>
       /// Gets phonefeature support visibility.
       /// </summary>
       public Visibility PhoneFeatrueSupported
       {
           get
           {
               // The ternary applies to the whole OR. The page is shown when either the
               // PbapSupported test or the DunSupported test passes. None of these Visibility
               // properties raise change notification, so they are evaluated only when a binding
               // reads them.
               return NeedPhoneUI() || (ApplicationInfo.Instance.IsServiceSupport(DialupNetworkingServiceClass_UUID16) && !isVista()) ? Visibility.Visible : Visibility.Collapsed;
           }
       }

       /// <summary>
       /// Gets pbap support visibility.
       /// </summary>
       public Visibility PbapSupported
       {
           get
           {
               // Uses the same three-stage test as NeedPhoneUI.
               return NeedPhoneUI() ? Visibility.Visible : Visibility.Collapsed;
           }
       }

       /// <summary>
       /// Gets DunSupported support visibility.
       /// </summary>
       public Visibility DunSupported
       {
           get
           {
               // Hidden on NT 6.0 even when the remote device offers dial-up networking.
               return ApplicationInfo.Instance.IsServiceSupport(DialupNetworkingServiceClass_UUID16) && !isVista() ? Visibility.Visible : Visibility.Collapsed;
           }
       }

        #endregion

        #region IPhoneViewModel members

        // Can always invoke the phone command.
        private bool CanOpenExecute(object param)
        {

            return true;
        }

        // Sends the phone command for the device to the tray.
        private void OpenExecute(object param)
        {
            BLUETOOTH_ADDRESS addr;

            // A local address is built from ApplicationInfo.Instance on every call, hiding the
            // field of the same name.
            addr = new BLUETOOTH_ADDRESS();
            addr.rgBytes = CommApi.ToRaw8BloothAddress(ApplicationInfo.Instance.Address.addr);
           
             int iSize = Marshal.SizeOf(addr);
            // The structure is copied into unmanaged memory of exactly its marshalled size, and
            // iSize is passed along so the receiver knows how many bytes to read.
            IntPtr iptemp = Marshal.AllocHGlobal(iSize);

            Marshal.StructureToPtr(addr, iptemp, true);
            CommApi.BtTrayDispatcher.Invoke(BttrayGuid, "PROCESS_PHONE_COMMAND", iptemp, (uint)iSize);
            // The buffer is freed after Invoke returns.
            Marshal.FreeHGlobal(iptemp);
        }

        private bool CanDnuExecute(object param)
        {

            // When this is false, the dial-up button is disabled until OnDunEvent sets it back to
            // true.
            return dunEnable;
        }

        // Connects or disconnects dial-up networking.
        private void DnuExecute(object param)
        {
            // Any status other than DEVCIE_STATE_DISCONNECT, including connected, takes the
            // disconnect branch.
            if (dunStatus == DeviceConnectionStatus.DEVCIE_STATE_DISCONNECT)
            {
                Client.DunConnect();
                // Only the connect branch disables the command, which blocks repeat connects until
                // the client reports back.
                DunEnable = false;
            }
            else
                Client.DunDisConnect();
        }

        private bool DunEnable
        {
            get
            {
                return this.dunEnable;
            }
            set
            {
                if (dunEnable != value)
                {
                    dunEnable = value;
                    // Without this notification, WPF would not query CanDnuExecute again and the
                    // button state would not change.
                    this.DNUCommand.RaiseCanExecuteChanged();
                }
            }
        }
        #endregion
    }
}
