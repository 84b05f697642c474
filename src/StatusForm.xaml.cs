using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telbeno.Lmo.Common;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// Shows the stages of a document operation, each marked done or in progress.
    /// </summary>
    public partial class StatusForm : UserControl
    {
        private readonly ObservableCollection<ProgressbarStatus> _statusList = new ObservableCollection<ProgressbarStatus>();

        public StatusForm()
        {
            InitializeComponent();
            statusList.ItemsSource = _statusList;
        }

        /// <summary>
        /// Gets a value indicating whether stages are shown.
        /// </summary>
        public bool HasStatusData
        {
            get { return _statusList.Count > 0; }
        }

        /// <summary>
        /// Shows the title of an operation and its stages, none of them started.
        /// </summary>
        /// <param name="operation">The operation.</param>
        public void GetStatus(DocumentOperation operation)
        {
            operationTitle.Text = ProgressbarResource.ResourceManager.GetString(operation.ToString(), ProgressbarResource.Culture);
            _statusList.Clear();
            foreach (var stage in new[] { ProgressUserState.PreparingDocument, ProgressUserState.ProcessingDocument, ProgressUserState.MarkEntites })
            {
                _statusList.Add(new ProgressbarStatus { StatusId = stage, Message = stage });
            }
        }

        /// <summary>
        /// Marks the stage with the given label in progress and the stages before it done. An
        /// unknown label changes nothing.
        /// </summary>
        /// <param name="status">The label of the stage reached.</param>
        public void UpdateStatus(string status)
        {
            var reached = _statusList.ToList().FindIndex(stage => stage.StatusId == status);
            if (reached < 0)
            {
                return;
            }
            for (var index = 0; index < _statusList.Count; index++)
            {
                _statusList[index].CompletedImageVisibility = index < reached ? Visibility.Visible : Visibility.Collapsed;
                _statusList[index].ProgressImageVisibility = index == reached ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
