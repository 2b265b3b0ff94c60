/*
 * Base class for toolbar and menu actions. It holds a category, name, weight, display flags,
 * parent type and the action to run. Subclasses can override visibility, enablement and the
 * security resource. Reading Perform raises an empty StartUserOperation event first, unless Name
 * is in a fixed exempt list.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public abstract class AbstractActivity : IActivity
    {
        /// <summary>
        /// Names for which reading Perform raises no empty StartUserOperation event. Contains
        /// matches exactly and is case-sensitive, and a null Name is not in the list.
        /// </summary>
        private readonly List<string> _invalidList;
        private Action _perform;

        protected AbstractActivity()
        {
            SecurityResource = AbstractSecurityResource.Common.Activity;

            _invalidList = new List<string> {"Undo", "Redo", "Choose Layer", "Turn Laser On", "Start New", "Turn Laser Off", "Take Measurement", "Laser Control",
                "Edit Default Layers", "Dimensions", "Show Top", "Show Bottom", "Show Default", "Online Videos", "Help" };
        }

        public ActivityCategory Category { get; set; }
        public string Name { get; set; }
        public int Weight { get; set; }
        public bool DisplayInToolBox { get; set; }
        public Action Perform
        {
            get
            {
                // Each read raises the event before the action is handed back, so the event comes
                // before anything the caller's invocation raises. Reading Perform twice raises it
                // twice.
                ClearOperation();
                return _perform;
            }

            set { _perform = value; }
        }

        public Type ParentActivity { get; set; }

        private void ClearOperation()
        {
            if (!_invalidList.Contains(Name)) DomainEvents.Raise(StartUserOperation.CreateEmpty());
        }

        public abstract ActivityDisplayType DisplayType { get; set; }

        public virtual AbstractSecurityResource SecurityResource { get; set; }

        public virtual bool ConditionalyShow()
        {
            return true;
        }

        public virtual bool ConditionallyEnable()
        {
            return true;
        }
    }
}
