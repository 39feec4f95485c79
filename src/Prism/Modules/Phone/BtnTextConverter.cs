/*
 * Turns a DeviceConnectionStatus into display text for WPF bindings. Convert unboxes the value,
 * picks the resource key that matches the state and reads the string from the application's
 * resource dictionary through GetStringFromResource. A missing key or a non-string resource gives
 * an empty string rather than an error. ConvertBack is not supported, so bindings using this
 * converter must be one-way.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Prism.Modules.Phone
{
    /// <summary>
    /// The states fall into two groups, STATUS_* and DEVCIE_STATE_*. Convert looks each member up
    /// under a resource key written out as exactly the same text, typos included, so the resource
    /// dictionary must use these spellings.
    /// </summary>
    public enum DeviceConnectionStatus
    {
        STATUS_CONNECTED = 0,
        STATUS_DISCONNECTED = 1,
        STATUS_CONNECTING = 2,
        DEVCIE_STATE_CONNECTED = 3,
        DEVCIE_STATE_DISCONNECT = 4,
        DEVCIE_STATE_CONNECTING = 5,
        DEVCIE_STATE_DISCONNECTING = 6,
        DEVCIE_STATE_DISABLED = 7,
    }

    [ValueConversion(typeof(DeviceConnectionStatus), typeof(string))]
    public class BtnTextConverter : IValueConverter
    {
        public BtnTextConverter()                        
        {                               
        }


         private string GetStringFromResource(string id)
         {
             // The as-cast gives null both when the key is absent and when the resource is not a
             // string, and both cases end as an empty string.
             string res = Application.Current.Resources[id] as string; //get string from resource

             return (res != null) ? res : string.Empty;
         }

         public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
         {
             // The direct cast throws InvalidCastException for any value that is not a boxed
             // DeviceConnectionStatus, and a null value throws as well.
             DeviceConnectionStatus con = (DeviceConnectionStatus)value;
             string rtxt;

             switch (con)
             {
                 case DeviceConnectionStatus.STATUS_CONNECTED:
                     rtxt = GetStringFromResource("STATUS_CONNECTED");
                     break;

                 case DeviceConnectionStatus.STATUS_DISCONNECTED:
                     rtxt = GetStringFromResource("STATUS_DISCONNECTED");
                     break;

                 case DeviceConnectionStatus.STATUS_CONNECTING:
                     rtxt = GetStringFromResource("STATUS_CONNECTING");
                     break;

                
                 case DeviceConnectionStatus.DEVCIE_STATE_CONNECTED:
                     rtxt = GetStringFromResource("DEVCIE_STATE_CONNECTED");
                     break;

                 case DeviceConnectionStatus.DEVCIE_STATE_CONNECTING:
                     rtxt = GetStringFromResource("DEVCIE_STATE_CONNECTING");
                     break;

                 case DeviceConnectionStatus.DEVCIE_STATE_DISCONNECT:
                     rtxt = GetStringFromResource("DEVCIE_STATE_DISCONNECT");
                     break;

                 case DeviceConnectionStatus.DEVCIE_STATE_DISCONNECTING:
                     rtxt = GetStringFromResource("DEVCIE_STATE_DISCONNECTING");
                     break;

                 case DeviceConnectionStatus.DEVCIE_STATE_DISABLED:
                     rtxt = GetStringFromResource("DEVCIE_STATE_DISABLED");
                     break;

                 // Reached for integers outside 0 to 7 that were cast to the enum, such as
                 // (DeviceConnectionStatus)9.
                 default:
                     throw new ArgumentException("BtnTextConverter");
             }


             return rtxt;
         }

         public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
         {
            throw new NotSupportedException();
         }
    }
}
