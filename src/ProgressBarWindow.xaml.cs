using System;
using System.Diagnostics.CodeAnalysis;
using Telbeno.Lmo.Logger;
using Telbeno.Lmo.Common;
using System.Windows;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// This class shows progress bar window when document open, save and verifying citation.
    /// </summary>
    public partial class ProgressBarWindow: IDisposable
    {
        #region Public Property.
        /// <summary>
        /// Gets or sets the progress text.
        /// </summary>
        /// <value>The progress text.</value>
        public string ProgressText {
            get {
                return this.progressBarText.Text;
            }
            set {
                this.progressBarText.Text = value;
            }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressBarWindow"/> class.
        /// </summary>
        public ProgressBarWindow()
        {
            try {
            InitializeComponent();
            // Any failure here, including in InitializeComponent, is logged and the window is
            // still returned, possibly without its spinner image.
            this.spinningPictureBox.Image = Telbeno.Lmo.Helper.Resources.PrefrencesWait;
            } catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// Cleanup the variable.
        /// </summary>
        public void Dispose(){
            try {
                Dispose(true);
            } catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Dispose()
        /// </summary>
        /// <param name="disposing">true if disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            try {
                // Only the image reference is dropped. The window itself must still be closed by
                // the caller.
                this.spinningPictureBox.Image = null;
            } catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }

        #endregion

        #region Event
        /// <summary>
        /// Called when [loaded] [the window].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            try {
            // The hosted Windows Forms PictureBox is repainted once the WPF window has loaded so
            // the animated image draws immediately.
            this.spinningPictureBox.Refresh();
            UpdateLayout();
            } catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
