/*
 * Edits job details on a full-screen OK/Cancel view and undoes the edits on cancel. The
 * constructor takes a deep copy of the current JobDetails. ShowView fills the view's categories
 * and announces the operation. FinishedCallback then either writes each item back to the job data
 * or restores the copy.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    public class JobDetailsPresenter : IPresenter<IJobDetailsView>, IFullScreenUserOperation
    {
        private readonly IProvideJobDetails _jobDetailsProvider;
        private readonly IProvideJobData _jobData;
        private readonly JobDatails _previousJobDetailsState;

        public JobDetailsPresenter(IJobDetailsView view, IProvideJobDetails jobDetailsProvider, IProvideJobData jobData)
        {
            _jobDetailsProvider = jobDetailsProvider;
            _jobData = jobData;
            View = view;

            // Because the copy is taken at construction, cancel returns JobDetails to its state
            // from before the view was shown.
            _previousJobDetailsState = DeepClone(_jobData.GetJobData().JobDetails);
        }

        public IJobDetailsView View { get; private set; }
        public object Parameters { private get; set; }

        public void ShowView()
        {
            View.Categories = _jobDetailsProvider.GetCategories();
            Engine.DomainEvents.Raise(new Events.FullScreenUserOperationChanged(this));

            View.LoadScreen();
        }

        public static T DeepClone<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
                // BinaryFormatter requires every object in the graph to be marked serializable, or
                // Serialize throws.
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                // The stream is rewound so that Deserialize reads from the start of what was just
                // written.
                ms.Position = 0;

                return (T)formatter.Deserialize(ms);
            }
        }

        public object GetView()
        {
            return View;
        }

        public bool ShowOkCancel { get { return true; } }
        public bool SkipClearScreen { get; set; }
        public bool ShowBrowseAutoSaveDir { get {
            return false;
        } }

        public void FinishedCallback(bool success)
        {
            if (success)
            {
                // Categories is read from the view, so this relies on ShowView having filled it.
                foreach (var display in View.Categories)
                {
                    foreach (var item in display.Items)
                    {
                        item.WriteValue(_jobData);
                    }
                }
            }
            else
            {
                // Cancel replaces the whole JobDetails reference with the snapshot.
                _jobData.GetJobData().JobDetails = _previousJobDetailsState;
            }
        }
    }
}
