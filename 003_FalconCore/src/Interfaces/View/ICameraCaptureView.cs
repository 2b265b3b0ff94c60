/*
 * Camera capture view that holds job images and raises ImageAdded with ImageAddedEventArgs.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces.View
{
    public interface ICameraCaptureView
    {
        event EventHandler<ImageAddedEventArgs> ImageAdded;

        List<JobImage> JobImages { get; set; }
    }
}
