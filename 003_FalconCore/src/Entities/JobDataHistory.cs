/*
 * Captures a deep copy of a job's pages, current page id and pending points, and writes such a
 * copy back into a job. Both directions go through a JSON round trip, so a history never shares
 * lists or pages with the job it came from or the job it was applied to.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Raven.Abstractions.Extensions;
using Newtonsoft.Json;

namespace Falcon.Core.Entities
{
    public class JobDataHistory : PersistableEntity
    {
        public List<JobPage> Pages { get; set; }
        public string CurrentPageId { get; set; }

        private List<CADPoint> _pendingPoints;
        public List<CADPoint> PendingPoints
        {
            get
            {
                // The getter never returns null, even after null has been assigned or
                // deserialized.
                if (_pendingPoints == null)
                {
                    _pendingPoints = new List<CADPoint>();
                }
                return _pendingPoints;
            }
            set
            {
                _pendingPoints = value;
            }
        }

        public CaptureMode CurrentCaptureMode { get; set; }

        public void ApplyToJobData(JobData jobData)
        {
            // Cloning again lets the same history be applied more than once without the job then
            // editing this snapshot.
            var clone = Clone();
            jobData.CurrentPageId = clone.CurrentPageId;
            jobData.PendingPoints = clone.PendingPoints;
            jobData.Pages = clone.Pages;
        }

        public static JobDataHistory CreateHistory(JobData jobData)
        {
            var history = new JobDataHistory()
            {
                CurrentPageId = jobData.CurrentPageId,
                PendingPoints = jobData.PendingPoints,
                Pages = jobData.Pages
            };
            return history.Clone();
        }

        JobDataHistory Clone()
        {
            JsonSerializer serializer = JsonExtensions.CreateDefaultJsonSerializer();
            // Auto type names keep derived types held in base-typed members through the round
            // trip; Pages must be non-null, or the loop below throws.
            serializer.TypeNameHandling = TypeNameHandling.Auto;
            var sb = new System.Text.StringBuilder();
            serializer.Serialize(new JsonTextWriter(new System.IO.StringWriter(sb)), this);
            var clone = serializer.Deserialize<JobDataHistory>(new JsonTextReader(new System.IO.StringReader(sb.ToString())));
            // The copy's pages, not the live job's (which in CreateHistory are these pages), lose
            // their temporary entities.
            foreach (var page in clone.Pages)
            {
                //Clear out transient entities
                page.TemporaryEntities.Clear();
            }
            return clone;
        }
    }
}
