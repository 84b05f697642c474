using System;
using System.Windows.Interop;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;
using Telbeno.Lmo.Common;
using Telbeno.Lmo.Logger;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// Class to show and malnage ProgreesBar for search.This class shows progress bar when user click on search
    /// and stops when search is complete.
    /// </summary>
    public class ProgressBarManger : IDisposable
    {
        #region Instance Variable

        /// <summary>
        /// Static, so every manager instance shares one open flag: while any instance has a window
        /// open, none of them will show another.
        /// </summary>
        private static bool _isProgressBarOpen=false;
        private DispatcherTimer timer;

        #endregion

        #region Public Variable
        /// <summary>
        /// Gets a value indicating whether [progress bar active].
        /// </summary>
        /// <value><c>true</c> if [progress bar active]; otherwise, <c>false</c>.</value>
        public bool isProgressBarOpen
        {
            get
            {
                return _isProgressBarOpen;
            }
        }
        /// <summary>
        /// Gets the running reference of Progress bar window
        /// </summary>
        /// <value>The running PBW.</value>
        public ProgressBarWindow RunningPBW { get; private set; }
        /// <summary>
        /// Gets or sets the form handle.
        /// </summary>
        /// <value>The form handle.</value>
        public IntPtr FormHandle
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ProgressBarManger"/> class.
        /// </summary>
        public ProgressBarManger()
        {
            try {
            // The timeout is read from configuration in whole seconds. If it is missing or not a
            // number, the exception is logged and the timer stays null, so the window has no
            // timeout.
            int progressBarClosingTime = Int32.Parse(TelbenoConfiguration.TelbenoConfigurationInstance.
                                                          GetSingleValue("ProgressBarTimeout"),
                                                          System.Globalization.CultureInfo.CurrentCulture);
            timer = new DispatcherTimer();
            timer.Tick += TimerTick;
            // A configured value of 5 gives an interval of 00:00:05, after which the tick closes
            // the window.
            timer.Interval = new TimeSpan(0, 0, progressBarClosingTime);
            } catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        #endregion

        #region private function
        /// <summary>
        /// Hide the progress bar method.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void TimerTick(object sender, EventArgs e)
        {
            try
            {
                // The flag is checked before anything else so that a tick arriving after
                // ClearProgressControl has run does nothing.
                if (_isProgressBarOpen)
                {
                    _isProgressBarOpen = false;
                    // The close runs through the window's dispatcher, so it still reaches the
                    // window's thread when the tick fires on another thread. Invoke blocks until
                    // the window has been closed.
                    RunningPBW.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                                                delegate () {
                                                    try {
                                                        RunningPBW.Close();
                                                        RunningPBW.Dispose();
                                                        RunningPBW = null;
                                                    } catch (Exception ex) {
                                                        AddInTrace.WriteException(ex);
                                                    }
                                                }
                                                ));
                    // The timer is stopped only after a close, so it keeps ticking harmlessly
                    // while the flag is false.
                    timer.Stop();
                }
            }
            catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        #endregion

        #region public function
        /// <summary>
        /// Show the progress Bar.
        /// </summary>
        public void ShowProgressControl()
        {
            try
            {
                if (!_isProgressBarOpen)
                {
                    ProgressBarWindow pb = new ProgressBarWindow();
                    _isProgressBarOpen = true;
                    this.RunningPBW = pb;
                    System.Windows.Interop.WindowInteropHelper helper = new WindowInteropHelper(pb);
                    this.FormHandle = helper.Handle;
                    // The timer is started before ShowDialog because ShowDialog blocks. The
                    // timeout can then close the modal window and let this call return.
                    timer?.Start();
                    RunningPBW.ShowDialog();
                }
            }
            catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Shows the progress control. 
        /// </summary>
        /// <param name="IsModalDialog">if set to <c>true</c> [is modal dialog].</param>
        public void ShowProgressControl(bool IsModalDialog)
        {
            try
            {
                if (!_isProgressBarOpen)
                {
                    ProgressBarWindow pb = new ProgressBarWindow();
                    _isProgressBarOpen = true;
                    this.RunningPBW = pb;
                    WindowInteropHelper helper = new WindowInteropHelper(pb);
                    FormHandle = helper.Handle;
                    // Started before ShowDialog, which blocks, so the timeout also closes a modal window.
                    timer?.Start();
                    if (IsModalDialog)
                    {
                        RunningPBW.ShowDialog();
                    }
                    else
                    {
                        RunningPBW.Show();
                    }
                }
            }
            catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Shows the progress window topmost and without a timeout.
        /// </summary>
        public void ShowProcessBarControl()
        {
            try
            {
                if (!_isProgressBarOpen)
                {
                    RunningPBW = new ProgressBarWindow();
                    _isProgressBarOpen = true;
                    RunningPBW.Topmost = true;
                    WindowInteropHelper helper = new WindowInteropHelper(RunningPBW);
                    FormHandle = helper.Handle;
                    // Pumps pending Windows Forms messages so the host UI is processed before the
                    // topmost window appears.
                    System.Windows.Forms.Application.DoEvents();
                    RunningPBW.Show();
                }
            }
            catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Clear the progress control.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect")]
        public void ClearProgressControl()
        {
            try
            {
                // Only the manager that showed the window closes it and clears the shared flag.
                if (_isProgressBarOpen && RunningPBW != null)
                {
                    // The flag is cleared first so a timer tick racing with this call finds
                    // nothing to close.
                    _isProgressBarOpen = false;
                    RunningPBW.Close();
                    RunningPBW.Dispose();
                    RunningPBW = null;
                    timer?.Stop();
                    GC.Collect();
                }
            }
            catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// Cleanup the variable.
        /// </summary>
        public void Dispose() {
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
        }

        #endregion

    }
}
