/*
 * Handles ExportDXFFile by writing one job page as DXF to Path joined with FileName.
 * ScaleMeasuredPoints is switched off on the saver before every save. The drawing is auto-fitted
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
    public class ExportDXFFileAction : Handles<ExportDXFFile> 
    {
        private readonly ISaveToAutoCad _saveToAutoCad;

        public ExportDXFFileAction(ISaveToAutoCad saveToAutoCad)
        {
            _saveToAutoCad = saveToAutoCad;
        }

        public void Handle(ExportDXFFile args)
        {
            _saveToAutoCad.ScaleMeasuredPoints = false;
            _saveToAutoCad.SaveToDxf(Path.Combine(args.Path, args.FileName), new JobPageData(args.Page, args.Job), new DrawingOptions{AutoFit = true, DrawPlane = false, Weight = EntityWeight.None, RemoveControlPoints = args.RemoveControlPoints, ForExport = true});
        }
    }
}
