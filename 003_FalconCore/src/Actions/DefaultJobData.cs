/*
 * Fills a new job with defaults when JobDataCreated is raised. It gets the name "New Job" and a
 * single page "Page 1" with id "0" made current. It also gets Line capture mode and a copy of each
 * default layer, and the first layer becomes current. IsDirty is cleared last, so these defaults
 * do not count as unsaved changes.
 */
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public class DefaultJobData : Handles<JobDataCreated>
    {
        private readonly IProvideDefaultLayers _defaultLayerProvider;

        public DefaultJobData(IProvideDefaultLayers defaultLayerProvider)
        {
            _defaultLayerProvider = defaultLayerProvider;
        }

        public void Handle(JobDataCreated args)
        {
            args.JobData.JobName = "New Job";
            var jobPage = new JobPage(0.ToString());
            jobPage.Name = "Page 1";
            args.JobData.Pages = new List<JobPage>();
            args.JobData.Pages.Add(jobPage);
            args.JobData.CurrentPageId = jobPage.Id; 
            args.JobData.CurrentCaptureMode = CaptureMode.Line;
            AddDefaultLayers(args.JobData);
            // First throws when the layer provider returns no layers, because the list is then
            // empty.
            args.JobData.CurrentLayerId = args.JobData.Layers.First().Id;

            args.JobData.IsDirty = false;
        }

        private void AddDefaultLayers(JobData jobData)
        {
            jobData.Layers = new List<CADLayer>();
            foreach (var defaultLayer in _defaultLayerProvider.GetDefaultLayers())
            {
                var layer = new CADLayer
                {
                    Name = defaultLayer.Name,
                    DXFColorCode = defaultLayer.DXFColorCode,
                    Dashed = defaultLayer.Dashed,
                    LineType = defaultLayer.LineType,
                    Visible = defaultLayer.Visible
                };
                // The default layer's Id is copied, so CurrentLayerId points at an id from the
                // default layer set.
                layer.Id = defaultLayer.Id;
                jobData.Layers.Add(layer);
            }
        }
    }
}
