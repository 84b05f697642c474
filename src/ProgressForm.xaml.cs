using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Input;
using Telbeno.Lmo.Helper.ViewModels;
using Telbeno.Lmo.Common;
using Telbeno.Lmo.Logger;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// This Window shows progress bar while saving, opening document, verifying citation, getting citation,
    /// updating TOA, preparing TOA and Checking Quote
    /// </summary>
    public partial class ProgressForm : Window, IDisposable
    {

        #region Private variables
        /// <summary>
        /// The cancel source
        /// </summary>
        private CancellationTokenSource cancelSource;
        /// <summary>
        /// The cancel token
        /// </summary>
        private CancellationToken cancelToken;
        /// <summary>
        /// The last percent
        /// </summary>
        private double lastPercent = 0;
        /// <summary>
        /// The last status
        /// </summary>
        private string lastStatus;
        /// <summary>
        /// Set from the XAML DataContext in the main constructor. The parameterless constructor
        /// later replaces DataContext with the form itself but keeps this reference.
        /// </summary>
        private ProgressFormViewModel _viewModel;

        #endregion

        #region Delegtes
        /// <summary>
        /// Define the event handler to setup the progress bar.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        public delegate void DoWorkEventHandler(object sender, DoWorkEventArgs e);
        /// <summary>
        /// Define Delegate for RunWorkerCompleted Event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        public delegate void RunWorkerCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);
        #endregion

        #region public variables

        /// <summary>
        /// Gets or sets the argument.
        /// </summary>
        /// <value>The argument.</value>
        public object Argument
        {
            get;
            set;
        }

        public RunWorkerCompletedEventArgs Result
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether a cancellation has been requested.
        /// </summary>
        /// <value><c>true</c> if [cancellation pending]; otherwise, <c>false</c>.</value>
        public bool CancellationPending
        {
            get
            {
                return worker.CancellationPending;
            }
        }

        /// <summary>
        /// Gets or sets the cancelling text.
        /// </summary>
        /// <value>The cancelling text.</value>
        public string CancellingText { get; set; }

        /// <summary>
        /// Gets or sets the default status text.
        /// </summary>
        /// <value>The default status text.</value>
        public string DefaultStatusText { get; set; }

        /// <summary>
        /// Gets or sets the screen result.
        /// </summary>
        /// <value>The screen result.</value>
        public bool ScreenResult
        {
            get;
            set;
        }

        public CancellationToken CancelToken
        {
            get { return cancelToken; }
            set { cancelToken = value; }
        }
        /// <summary>
        /// Gets or sets the Progress bar operation.
        /// </summary>
        /// <value>
        /// The operation.
        /// </value>
        public DocumentOperation Operation { get; set; }

        /// <summary>
        /// Static, so it is shared by every ProgressForm. WindowLoaded resets it to true, and each
        /// progress report copies it to the Cancel button.
        /// </summary>
        public static bool IsCancelEnabled = true;
        #endregion

        #region public events
        /// <summary>
        /// Occurs when [do work].
        /// </summary>
        public event DoWorkEventHandler DoWork;
        /// <summary>
        /// Occurs when [work completed].
        /// </summary>
        public event RunWorkerCompletedEventHandler WorkCompleted;
        #endregion
        /// <summary>
        /// Hold all the background method.
        /// </summary>
        public BackgroundWorker worker { get; set; }
        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public ProgressFormViewModel ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = value; }
        }
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ProgressForm"/> class.
        /// </summary>
        public ProgressForm() : this(DocumentOperation.Default, true)
        {
            try {
            InitializeComponent();
            DataContext = this;
            DefaultStatusText = CommonFunctions.GetFromResource("DefaultStatusText");
            CancellingText = CommonFunctions.GetFromResource("CancellingText");

            if (_viewModel != null)
            {
                _viewModel.DefaultStatusText = DefaultStatusText;
                _viewModel.CancellingText = CancellingText;
            }
            } catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ProgressForm"/> class.
        /// </summary>
        /// <param name="docOperation">The docOperation.</param>
        /// <param name="isWorkerNeeded">if set to <c>true</c> a background worker is created.</param>
        public ProgressForm(DocumentOperation docOperation, bool isWorkerNeeded = true)
        {
            try {
              Operation = docOperation;
              InitializeComponent();
              // Captures the view model created by the XAML before any later code replaces
              // DataContext.
              if (_viewModel == null)
              {
                  _viewModel = this.DataContext as ProgressFormViewModel;
              }
              switch (docOperation)
              {
                  case DocumentOperation.ClearCitations:
                  case DocumentOperation.CreateCitation:
                      btnCancel.Visibility = Visibility.Collapsed;
                      break;
                  case DocumentOperation.WordendInitialization:
                  case DocumentOperation.VerifyAndFillCitationFields:
                  case DocumentOperation.GetCitedDocuments:
                      btnCancel.Visibility = Visibility.Collapsed;
                      Uri strUri = new Uri("pack://application:,,,/Telbeno.Lmo.Helper;component/Images/LNlogo.ico", UriKind.RelativeOrAbsolute);
                      this.Icon = BitmapFrame.Create(strUri);
                      break;
                  default:
                      btnCancel.Visibility = Visibility.Visible;
                      break;
               }
              // Default and VerifyAndFillCitationFields show plain text. The first else-if can
              // only match GetCitedDocuments, because Default is already taken here.
              if (docOperation.Equals(DocumentOperation.Default) || docOperation.Equals(DocumentOperation.VerifyAndFillCitationFields))
              {
                  progressBarText.Visibility = Visibility.Visible;
              }
              else if (docOperation.Equals(DocumentOperation.Default) || docOperation.Equals(DocumentOperation.GetCitedDocuments))
              {
                  progressBarText.Visibility = Visibility.Visible;
              }
              else if (docOperation.Equals(DocumentOperation.GetResecurityServerUrl)) {
                  LNTitleIconPanel.Visibility = Visibility.Collapsed;
                  wordRakePanel.Visibility = Visibility.Visible;
                  progressIndicator.IsIndeterminate = false;
                  progressIndicator.Value = progressIndicator.Minimum;
              }
              else
              {
                  // Every other operation shows the staged status list instead of the plain text.
                  progressStatus.GetStatus(docOperation);
                  progressStatus.Visibility = Visibility.Visible;
                  progressBarText.Visibility = Visibility.Collapsed;
              }


              #region worker

              // Without a worker, nothing starts on load. SetProgress and CancellationPending then
              // throw because worker is null.
              if (isWorkerNeeded)
              {
                  worker = new BackgroundWorker();
                  worker.WorkerReportsProgress = true;
                  worker.WorkerSupportsCancellation = true;
                  worker.DoWork += worker_DoWork;
                  worker.ProgressChanged += worker_ProgressChanged;
                  worker.RunWorkerCompleted += worker_RunWorkerCompleted;
              }

              #endregion
              
            } catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        #endregion

        #region WINDOW EVENTS
        /// <summary>
        /// Window loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            try {
            // Clears the result of any earlier run before a new one starts.
            Result = null;
            progressIndicator.Value = progressIndicator.Minimum;
            IsCancelEnabled = true;
            lastStatus = DefaultStatusText;
            lastPercent = progressIndicator.Minimum;
            _viewModel.SetDefaultValues(progressIndicator.Minimum);
                // A handler is attached on every load. If Loaded fires more than once, each status
                // change is handled once per attachment.
                _viewModel.ProgressBarStatusChanged += ViewModel_ProgressBarStatusChanged;

            // A fresh source is made per load. The token is linked to the worker so that
            // cancelling through CancelToken also asks the worker to stop.
            cancelSource = new CancellationTokenSource();
            CancelToken = cancelSource.Token;

                      if(worker!=null)
                       {
                           CancelToken.Register(() => { worker.CancelAsync(); });
                           // The work starts only once the window has loaded, so progress reports
                           // always have a visible window to update.
                           worker.RunWorkerAsync(Argument);
                       }
            UpdateLayout();
            } catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Work done.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (DoWork != null)
            {
                // Runs on a pool thread. Handlers must not touch UI elements directly and should
                // report through SetProgress.
                DoWork(this, e);
            }
        }

        /// <summary>
        /// Worker Progress Changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            btnCancel.IsEnabled = IsCancelEnabled;

            // Percentages outside 1 to 100 leave the bar as it is. A report of 0, as sent by
            // SetProgress(string), only updates the status text.
            if (e.ProgressPercentage >= pbStatus.Minimum && e.ProgressPercentage <= pbStatus.Maximum && e.ProgressPercentage > 0)
            {
                pbStatus.IsIndeterminate = false;//Set to false so it displays progress properly
                pbStatus.Value = e.ProgressPercentage;
            }
            if (e.UserState != null)
            {
                // Status text is ignored once cancellation is pending, so a stale stage cannot
                // replace the cancelling state.
                if (!worker.CancellationPending && progressStatus.HasStatusData)
                {
                    // The exact type is compared, so subclasses of ProgressUserState fall through
                    // to ToString.
                    if (e.UserState.GetType() == typeof(ProgressUserState))
                        progressStatus.UpdateStatus(((ProgressUserState)e.UserState).UserState);
                    else
                        progressStatus.UpdateStatus(e.UserState.ToString());
                }
            }
        }


        /// <summary>
        /// Worker RunWorkerCompleted.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result and ScreenResult are set before WorkCompleted is raised, so handlers see
            // this run's outcome.
            Result = e;

            if (e.Error != null)
            {
                ScreenResult = false;
            }
            else if (e.Cancelled || CancelToken.IsCancellationRequested)
            {
                ScreenResult = false;
            }
            else
            {
                ScreenResult = true;
            }

            if (WorkCompleted != null)
            {
                WorkCompleted(this, e);
            }
            // The window closes on every outcome, which ends a ShowDialog call made by the caller.
            Close();
        }
        /// <summary>
        /// Views the model_ progress bar status changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Telbeno.Lmo.Helper.ViewModels.ProgressEventArgs"/> instance containing the event data.</param>
        void ViewModel_ProgressBarStatusChanged(object sender, Telbeno.Lmo.Helper.ViewModels.ProgressEventArgs e)
        {
            if (e.ProgressPercentage >= pbStatus.Minimum && e.ProgressPercentage <= pbStatus.Maximum && e.ProgressPercentage > 0)
            {
                pbStatus.IsIndeterminate = false;//Set to false so it displays progress properly
                pbStatus.Value = e.ProgressPercentage;
            }
            if (e.UserState != null)
            {
                if (progressStatus.HasStatusData)
                {
                    if (e.UserState.GetType() == typeof(ProgressUserState))
                        progressStatus.UpdateStatus(((ProgressUserState)e.UserState).UserState);
                    else
                        progressStatus.UpdateStatus(e.UserState.ToString());
                }
            }
        }

        #endregion

        #region UI EVENTS

        /// <summary>
        /// Clicked the cancle button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (worker != null)
            worker.CancelAsync();
            // cancelSource is only created in WindowLoaded, so clicking before load would throw.
            // Cancelling it also runs the registered CancelAsync.
            cancelSource.Cancel();
            // Signals the view model's own token too, for work that listens to it rather than to
            // the worker.
            _viewModel.CancelSource.Cancel();
            btnCancel.IsEnabled = false;
        }
        
        
        /// <summary>
        /// Clicked for minimize the window.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Minimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        #endregion

        #region Public Function
        /// <summary>
        /// Sets the progress.
        /// </summary>
        /// <param name="status">Message you want to display in stage message when the method invoke.</param>
        public void SetProgress(string status)
        {
            // Percentage 0 is reported so only the status text changes and the bar is left alone.
            worker.ReportProgress(0,status);
        }
        /// <summary>
        /// Sets the progress.  
        /// </summary>
        /// <param name="percent">The percent.</param>
        public void SetProgress(int percent)
        {
            // Repeated values are dropped to avoid flooding the UI thread. For example, 40, 40, 41
            // reports 40 and then 41.
            if (percent != lastPercent)
            {
                lastPercent = percent;
                worker.ReportProgress(percent);
            }
        }
        /// <summary>
        /// Sets the progress.
        /// </summary>
        /// <param name="percent">The percent.</param>
        /// <param name="status">The status.</param>
        public void SetProgress(int percent, string status)
        {
            // A report is sent if the percentage changes, or if the status changes while no cancel
            // is pending. For example, after 40/"A", a call of 40/"B" reports, and 40/"B" again
            // does not.
            if (percent != lastPercent || (status != lastStatus && !worker.CancellationPending))
            {
                lastPercent = percent;
                lastStatus = status;
                worker.ReportProgress(percent, status);
            }
        }

        #endregion
        
        /// <summary>
        /// Handles the MouseLeftButtonDown event for <see cref="ProgressForm"/> Window, 
        /// to allow drag & drop of the Popup Window.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove needs the left button to be down. If it is not, the exception is logged
                // and ignored.
                base.OnMouseLeftButtonDown(e);
                this.DragMove();
            }
            catch (Exception ex) {
                AddInTrace.WriteException(ex);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Cleanup the variable.
        /// </summary>
        public void Dispose()
        {
            // Does not close the window or stop work in progress. It only releases the worker and
            // the token source.
            if (worker != null)
            {
                worker.Dispose();
            }
            if (cancelSource != null)
            {
                cancelSource.Dispose();
            }
        }

        #endregion
    }
}
