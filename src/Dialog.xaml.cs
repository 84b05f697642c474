using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using TelbenoLogger = Telbeno.Lmo.Logger;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// Interaction logic for Dialog.xaml
    /// </summary>
    public partial class Dialog : Window
    {
        /// <summary>
        /// Gets or sets ProgressHeader
        /// </summary>
        public string ProgressHeader
        {
            get
            {
                // These properties read and write the named controls directly, so they need the UI
                // thread and a completed InitializeComponent.
                return txtHeader.Text;
            }

            set
            {
                txtHeader.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets Message
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return txtMessage.Text;
            }

            set
            {
                txtMessage.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets ButtonContent
        /// </summary>
        public string ButtonContent
        {
            get
            {
                // Throws when the button has no content.
                return btnClose.Content.ToString();
            }

            set
            {
                btnClose.Content = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the Dialog class
        /// </summary>
        public Dialog()
        {
            try
            {
                // A failure here is only logged, which can leave the window partly built.
                InitializeComponent();

                // Once the window is initialised, Load the image to PictureBox Control                            
                spinningPictureBox.Image = Telbeno.Lmo.Helper.Resources.PrefrencesWait;
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        ///  Loaded event method.It invokes when form is loaded.
        /// </summary>        
        /// <param name="sender">Object sender</param>
        /// <param name="e">RoutedEventArgs object</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The picture box is repainted once the window has loaded, and the layout is
                // updated to match.
                spinningPictureBox.Refresh();
                UpdateLayout();
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }
                        
        /// <summary>
        /// Close button click event
        /// </summary>
        /// <param name="sender">Close button</param>
        /// <param name="e">RoutedEventArgs object</param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hiding keeps the window alive so the same instance can be shown again; a closed
                // WPF window cannot be reopened.
                Hide();
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
            }
        }
    }
}
