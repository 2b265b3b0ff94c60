/*
 * Models a saved job: JobData holds pages, layers, images, capture state and customer details, and
 * the extension class derives summaries and auto-save wrappers from it. The job, its details and
 * images are marked [Serializable], which the BinaryFormatter in PageHistory.DeepClone requires,
 * while Json.NET attributes and a ShouldSerialize method shape the JSON form separately. Form
 * controls attached at runtime are left out of binary copies. Pages and Layers are not created by
 * the constructor and must be assigned before members that walk them are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Entities.CAD;
using Newtonsoft.Json;

namespace Falcon.Core.Entities
{
    [Serializable]
    public class JobData : PersistableEntity
    {
        /// <summary>
        /// NonSerialized keeps WinForms controls out of binary copies, so a cloned or deserialized
        /// JobData returns null from GetControls until SetControls is called again.
        /// </summary>
        [NonSerialized]
        private Control.ControlCollection _controls;

        private List<CADPoint> _pendingPoints;

        public JobData()
        {
            Images = new List<JobImage>();
            JobDetails = new JobDatails();
            AllowPoint = true;
        }

        public Control.ControlCollection GetControls()
        {
            return _controls;
        }

        public void SetControls(Control.ControlCollection controls)
        {
            _controls = controls;
        }

        public bool AllowPoint { get; set; }

        public string JobName { get; set; }

        public List<JobPage> Pages { get; set; }

        public string CurrentPageId { get; set; }
        public int CurrentPageNumber { get; set; }

        [JsonIgnore]
        public JobPage CurrentPage
        {
            // Returns null when no page has the Id held in CurrentPageId.
            get { return Pages.FirstOrDefault(x => x.Id == CurrentPageId); }
            // Replaces the slot of the page whose Id equals CurrentPageId, not value.Id; if no
            // page matches, the assignment is dropped.
            set
            {
                int i = -1;
                foreach (JobPage page in Pages)
                {
                    if (page.Id == CurrentPageId)
                    {
                        i = Pages.IndexOf(page);
                    }
                }
                if (i != -1)
                    Pages[i] = value;
            }
        }

        /// <summary>
        /// Created on first read, so the getter never returns null, even after null is assigned.
        /// </summary>
        public List<CADPoint> PendingPoints
        {
            get
            {
                if (_pendingPoints == null)
                {
                    _pendingPoints = new List<CADPoint>();
                }

                return _pendingPoints;
            }
            set { _pendingPoints = value; }
        }

        public CaptureMode CurrentCaptureMode { get; set; }

        public string CurrentLayerId { get; set; }

        public List<CADLayer> Layers { get; set; }

        public FullExportSettings FullExportSettings { get; set; }

        public List<JobImage> Images { get; set; }

        /// <summary>
        /// Json.NET calls ShouldSerialize{Property} methods by convention; returning false means
        /// Images is never written to JSON, though binary serialization still includes it.
        /// </summary>
        public bool ShouldSerializeImages()
        {
            return false;
        }

        public JobDatails JobDetails { get; set; }

        public bool IsDirty { get; set;  }
        

        public bool FlipZDimension { get; set; }
    }

    [Serializable]
    public class JobDatails
    {
        private string _agreement;

        public JobDatails()
        {
            AdditionalJobDetails = new Dictionary<string, object>();
        }

        public string CompanyName { get; set; }

        public string ContactName { get; set; }
        public string PhoneNumber { get; set; }

        public string AddressLine1 { get; set; }


        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostalCode { get; set; }

        public DateTime? TemplateDate { get; set; }

        public DateTime? InstallDate { get; set; }

        public string Notes { get; set; }

        public string Agreement
        {
            get
            {
                // Null or empty text reads back as a default sentence, so the getter never returns
                // null or empty.
                if (string.IsNullOrEmpty(_agreement)) return "Customer agreement goes here.";
                return _agreement;
            }
            set { _agreement = value; }
        }

        [JsonIgnore]
        public byte[] Signature { get; set; }


        /// <summary>
        /// Base64 form of Signature for JSON, since the byte array itself is JsonIgnore; invalid
        /// Base64 on set throws FormatException.
        /// </summary>
        public string SignatureData
        {
            get
            {
                if (Signature == null)
                    return null;
                return Convert.ToBase64String(Signature);
            }
            set
            {
                if (value == null)
                    Signature = null;
                else
                {
                    Signature = Convert.FromBase64String(value);
                }
            }
        }

        public Dictionary<string, object> AdditionalJobDetails { get; set; }

        public bool CustomerAgrees { get; set; }

        /// <summary>
        /// Get-or-create: a missing key gets a new T stored under it, and a key holding another
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        public T GetAdditionalJobDetails<T>(string key) where T : class, new()
        {
            if (!AdditionalJobDetails.ContainsKey(key))
            {
                AdditionalJobDetails.Add(key, new T());
            }
            return (T) AdditionalJobDetails[key];
        }
    }

    [Serializable]
    public class JobImage
    {
        public JobImage()
        {
            // Each new image gets a fresh GUID string Id.
            Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }

        public byte[] ImageData { get; set; }

        public string Description { get; set; }
        public string FileName { get; set; }
    }

    [Serializable]
    public class FullExportSettings
    {
        public string Directory { get; set; }
        public bool RemoveExisting { get; set; }
    }

    /// <summary>
    /// JobId refers to the summarized JobData, while the inherited Id belongs to the summary
    /// itself.
    /// </summary>
    public class JobDataSummary : PersistableEntity
    {
        public string JobId { get; set; }

        public string JobName { get; set; }

        public int ImageCount { get; set; }
        public int PageCount { get; set; }
        public int EntityCount { get; set; }

    }

    public static class JobDataSummaryExtensions
    {
        public static JobDataSummary CreateSummary(this JobData data)
        {
            JobDataSummary summary = new JobDataSummary();
            summary.UpdateSummary(data);
            return summary;
        }

        /// <summary>
        /// Recounts from scratch; EntityCount sums each page's own entities and its
        /// additional-detail container entities, e.g. two pages with 3 entities and 1 container
        /// entity each give 8. Pages and Images must be non-null.
        /// </summary>
        public static void UpdateSummary(this JobDataSummary summary, JobData data)
        {
            summary.JobId = data.Id;
            summary.JobName = data.JobName;

            summary.PageCount = data.Pages.Count;
            summary.ImageCount = data.Images.Count;
            summary.EntityCount = 0;
            data.Pages.ForEach(x =>
            {
                summary.EntityCount += x.Entities.Count;
                summary.EntityCount += x.GetAdditionalDetailsEntities().Count();
            });
        }

        public static AutoSaveJobData CreateAutoSaveData(this JobData data)
        {
            AutoSaveJobData saveData = new AutoSaveJobData();
            // Stores the same JobData reference, not a copy, so later edits to the job show
            // through the wrapper.
            saveData.Data = data;
            return saveData;
        }

        public static AutoSaveJobDataSummary CreateAutoSaveSummary(this AutoSaveJobData data)
        {
            AutoSaveJobDataSummary summary = new AutoSaveJobDataSummary();
            // Links the summary to the auto-save by its Id and summarizes the wrapped job as it is
            // at this moment.
            summary.AutoSaveJobDataId = data.Id;
            summary.Summary = data.Data.CreateSummary();
            return summary;
        }    

    }

    public class AutoSaveJobDataSummary : PersistableEntity
    {
        public JobDataSummary Summary { get; set; }
        public string AutoSaveJobDataId { get; set; }
    }

    public class AutoSaveJobData : PersistableEntity
    {
        public JobData Data { get; set; }
    }

   
}
