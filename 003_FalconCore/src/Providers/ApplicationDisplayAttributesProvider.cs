/*
 * Builds and keeps one ApplicationDisplayAttributes object holding the job name, version text,
 * capture mode, current layer text and layer colour for display. GetDisplayAttributes creates it
 * lazily with a disconnected laser label, then refreshes it from the job data and version
 * providers on every call. RefreshAttributes does nothing until that first call has happened. The
 * nested handler calls RefreshAttributes on the injected provider whenever a JobDataSet event
 * arrives.
 */
using System;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Entities.Settings;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    [Serializable]
    public class ApplicationDisplayAttributesProvider : IProvideApplicationDisplayAttributes, IProvider
    {
        #region  Fields

        private readonly IProvideJobData _provideJobData;

        private readonly IProvideVersionInformation _provideVersionInformation;

        /// <summary>
        /// Created on the first GetDisplayAttributes call and reused afterwards, so every caller
        /// gets the same instance and sees later refreshes.
        /// </summary>
        private ApplicationDisplayAttributes _applicationDisplayAttributes;

        #endregion

        #region  Constructors and Destructors

        public ApplicationDisplayAttributesProvider(
            IProvideVersionInformation provideVersionInformation,
            IProvideJobData provideJobData)
        {
            _provideVersionInformation = provideVersionInformation;
            _provideJobData = provideJobData;
        }

        #endregion

        #region  Public Methods and Operators

        public ApplicationDisplayAttributes GetDisplayAttributes()
        {
            if (_applicationDisplayAttributes == null)
            {
                _applicationDisplayAttributes = new ApplicationDisplayAttributes();
                _applicationDisplayAttributes.LaserConnection = "Laser Disconnected";
            }
            RefreshAttributes();
            return _applicationDisplayAttributes;
        }

        public void RefreshAttributes()
        {
            // Before the first GetDisplayAttributes call there is nothing to update, so a
            // JobDataSet event that arrives earlier has no effect.
            if (_applicationDisplayAttributes == null)
            {
                return;
            }

            _applicationDisplayAttributes.JobName = _provideJobData.GetJobData().JobName;
            _applicationDisplayAttributes.VersionNumber = string.Format("Version {0}", _provideVersionInformation.VersionNumber);

            // The layer colour is looked up by its DXF code. For example, a known code on a layer
            // named Walls gives "<mode> (Layer : Walls)" in that colour. Mode is assigned only in
            // this branch, so with an unknown code it keeps its previous value.
            if (CADColors.Instance.CodeExists(_provideJobData.GetCurrentLayer().DXFColorCode))
            {
                var color = CADColors.Instance.FindByCode(_provideJobData.GetCurrentLayer().DXFColorCode);

                _applicationDisplayAttributes.Mode = _provideJobData.GetJobData().CurrentCaptureMode;
                _applicationDisplayAttributes.ModeAndColor = string.Format(
                    "{0} (Layer : {1})",
                    _provideJobData.GetJobData().CurrentCaptureMode.DisplayName(),
                    _provideJobData.GetCurrentLayer().Name);
                _applicationDisplayAttributes.ColorForModeAndColor = color.DisplayColor;
            }
            else
            {
                // With an unknown colour code the layer's own name is not used, and the text
                // always reads Layer : 0 in black.
                _applicationDisplayAttributes.ModeAndColor = string.Format(
                    "{0} (Layer : 0)",
                    _provideJobData.GetJobData().CurrentCaptureMode.DisplayName());
                _applicationDisplayAttributes.ColorForModeAndColor = System.Drawing.Color.Black;
            }
        }

        #endregion
            
        public class RefreshOnJobDataSet : Engine.Handles<JobDataSet>
        {
            #region  Fields

            private readonly IProvideApplicationDisplayAttributes _displayAttributes;

            #endregion

            #region  Constructors and Destructors

            public RefreshOnJobDataSet(IProvideApplicationDisplayAttributes displayAttributes)
            {
                _displayAttributes = displayAttributes;
            }

            #endregion

            #region  Public Methods and Operators

            public void Handle(JobDataSet args)
            {
                _displayAttributes.RefreshAttributes();
            }

            #endregion
        }
    }
}
