/*
 * Hosts the phone page. The view model is set as DataContext before InitializeComponent builds the
 * bindings.
 */
using System.Windows.Controls;

namespace Prism.Modules.Phone
{
    public partial class PhoneView : UserControl
    {
        public PhoneView(IPhoneViewModel module)
        {
            this.DataContext = module;

            InitializeComponent();
        }
    }
}
