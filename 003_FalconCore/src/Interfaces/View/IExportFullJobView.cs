/*
 * Hosted view for exporting a job: file list, job name, output directory, a remove-existing flag,
 * and events for name and path changes.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces.View
{
    public interface IExportFullJobView : IHostedView
    {
        List<ViewFile> Files { get; set; }
        string JobName { get; set; }
        string OutputDiectory { get; set; }
        bool RemoveExistingFiles { get; set; }
        event EventHandler JobNameChanged;
        event EventHandler JobPathChanged;
    }
}
