/*
 * Handles ExportDWGFile by writing one job page to Path joined with FileName, using the same
 * SaveToDxf call as the DXF export. Measured points are not scaled. The drawing is auto-fitted
 * without the plane or line weights and flagged for export, with control points removed on
 * request.
 */
using System.IO;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Providers;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public class ExportDWGFileAction : Handles<ExportDWGFile>
    {
        private readonly ISaveToAutoCad _saveToAutoCad;

        public ExportDWGFileAction(ISaveToAutoCad saveToAutoCad)
        {
            _saveToAutoCad = saveToAutoCad;
        }

        public void Handle(ExportDWGFile args)
        {
            _saveToAutoCad.ScaleMeasuredPoints = false;
            _saveToAutoCad.SaveToDxf(Path.Combine(args.Path, args.FileName), new JobPageData(args.Page, args.Job), new DrawingOptions { AutoFit = true, DrawPlane = false, Weight = EntityWeight.None, RemoveControlPoints = args.RemoveControlPoints, ForExport = true});
        }
    }
}
