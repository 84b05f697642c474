using System;
using System.Threading;

namespace Telbeno.Lmo.Helper.ViewModels
{
    /// <summary>
    /// View model of the progress window, for work that reports through it rather than through
    /// the window's background worker.
    /// </summary>
    public class ProgressFormViewModel
    {
        /// <summary>
        /// Raised on each report of the work.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressBarStatusChanged;

        public string DefaultStatusText { get; set; }

        public string CancellingText { get; set; }

        /// <summary>
        /// Gets the percentage last reported.
        /// </summary>
        public double ProgressPercentage { get; private set; }

        /// <summary>
        /// Gets the source the window cancels when the user cancels the work.
        /// </summary>
        public CancellationTokenSource CancelSource { get; private set; }

        /// <summary>
        /// Starts a new run: the given percentage and a new cancel source.
        /// </summary>
        /// <param name="progressPercentage">The percentage to start at.</param>
        public void SetDefaultValues(double progressPercentage)
        {
            ProgressPercentage = progressPercentage;
            CancelSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Reports progress of the work.
        /// </summary>
        /// <param name="progressPercentage">The percentage done.</param>
        /// <param name="userState">The stage reached: a ProgressUserState or a stage label.</param>
        public void ReportProgress(int progressPercentage, object userState)
        {
            ProgressPercentage = progressPercentage;
            if (ProgressBarStatusChanged != null)
            {
                ProgressBarStatusChanged(this, new ProgressEventArgs(progressPercentage, userState));
            }
        }
    }
}
