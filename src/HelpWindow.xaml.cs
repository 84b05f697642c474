/*
 * Window that, after loading its XAML, navigates its embedded browser to the URL passed to the
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;


namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// Interaction logic for HelpWindow.xaml
    /// </summary>
    public partial class HelpWindow : Window
    {
        public HelpWindow(string url)
        {
            InitializeComponent();
            HelpWebBrowser.Navigate(url);
        }
        
    }
}
