// Plain stand-in for the host workstation framework: hosting Windows Forms controls in WPF.
using System.Windows.Controls;
using System.Windows.Forms.Integration;

namespace Micaps.Framework.Util
{
    public static class ContentPresenterExtensions
    {
        /// <summary>
        /// Shows the Windows Forms control in the presenter, inside a WindowsFormsHost.
        /// </summary>
        public static void SetContent(this ContentPresenter presenter, System.Windows.Forms.Control control)
        {
            WindowsFormsHost host = new WindowsFormsHost();
            host.Child = control;
            presenter.Content = host;
        }
    }
}
