using Microsoft.Practices.Composite.Presentation.Commands;

namespace Prism.Modules.Phone
{
    /// <summary>
    /// User Interface (UI) logic for the phone and dial-up networking features.
    /// </summary>
    public interface IPhoneViewModel
    {
        /// <summary>
        /// Gets or sets the open phone command.
        /// </summary>
        DelegateCommand<object> OpenCommand { get; set; }
        /// <summary>
        /// Connects or disconnects dial-up networking for the selected device.
        /// </summary>
        DelegateCommand<object> DNUCommand { get; set; }
    }
}
