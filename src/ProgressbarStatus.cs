using System;
using System.ComponentModel;
using System.Windows;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// Progerss bar status model.
    /// </summary>
    public class ProgressbarStatus : INotifyPropertyChanged
    {
        /// <summary>
        /// These fields back the bindable properties below. Each setter raises PropertyChanged even
        /// when the new value equals the old one.
        /// </summary>
        private string _statusId;
        private string _statusMessage;
        private string _message;
        /// <summary>
        /// Both images start out collapsed until a caller sets a state.
        /// </summary>
        private Visibility _completedImageVisibility = Visibility.Collapsed;
        private Visibility _progressImageVisibility = Visibility.Collapsed;
        /// <summary>
        /// Dcoument progress status ID
        /// </summary>
        public string StatusId
        {
            get { return _statusId; }
            set 
            {
                _statusId = value;
                OnPropertyChanged("StatusId");
            }
        }
        /// <summary>
        /// Gets or sets the status message.
        /// </summary>
        /// <value>The status message.</value>
        public string StatusMessage
        {
            get
            { return _statusMessage; }
            set
            {
                _statusMessage = value;
                OnPropertyChanged("StatusMessage");
            }
        }
        /// <summary>
        /// Progress Message
        /// </summary>
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }
        /// <summary>
        /// Gets or sets the completed image visibility.
        /// </summary>
        /// <value>The completed image visibility.</value>
        public Visibility CompletedImageVisibility { get { return _completedImageVisibility; }
            set { _completedImageVisibility = value;
            OnPropertyChanged("CompletedImageVisibility");
            }
        }
        /// <summary>
        /// Gets or sets the visibility of the in progress image.
        /// </summary>
        /// <value>The in progress.</value>
        public Visibility ProgressImageVisibility { 
            get { return _progressImageVisibility; } 
            set { _progressImageVisibility = value; 
            OnPropertyChanged("ProgressImageVisibility"); } 
        }
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property Called on change
        /// </summary>
        /// <param name="name">Name of the property.</param>
        protected void OnPropertyChanged(string name) {
            // The check avoids a null call when nothing is bound. The handler is read twice, so an
            // unsubscribe happening between the check and the call on another thread could still
            // leave it null.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(name)); 
            }
        }
    }
}
