using System;

namespace Telbeno.Lmo.Helper.ViewModels
{
    /// <summary>
    /// A progress report: the percentage done and the stage reached.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int progressPercentage, object userState)
        {
            ProgressPercentage = progressPercentage;
            UserState = userState;
        }

        public int ProgressPercentage { get; private set; }

        /// <summary>
        /// Gets the stage: a ProgressUserState or a stage label.
        /// </summary>
        public object UserState { get; private set; }
    }
}
