/*
 * Maps a bool to Visibility: true gives Visible and false gives Collapsed, so a hidden element
 * takes no layout space. ConvertBack is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Prism.Modules.Vdp
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class VisibleConverter :IValueConverter 
    {
        public VisibleConverter()            
        {                               
        }
        
         public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
         {
             // Unboxing throws for null or for any value that is not a bool.
             bool myValue=(bool)value;           
                if(myValue==true)
		          return Visibility.Visible;
                else
                   return Visibility.Collapsed;
            
         }
        
         public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
         {
            throw new NotSupportedException();
         }
    }
}
