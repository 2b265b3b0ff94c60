/*
 * Contract for a toolbox or menu entry. It carries a category, name, weight, display type and
 * security resource, a settable Perform delegate, and a parent given as a Type. Two bool
 * predicates decide whether the entry is shown and whether it is enabled.
 */
using System;
using Falcon.Core.Activities;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
namespace Falcon.Core.Interfaces
{
    public interface IActivity
    {
        ActivityCategory Category { get; set; }
        string Name { get; set; }
        int Weight { get; set; }
        bool DisplayInToolBox { get; set; }
        Action Perform { get; set; }
        ActivityDisplayType DisplayType { get; set; }
        Type ParentActivity { get; set; }
        AbstractSecurityResource SecurityResource { get; set; }

        bool ConditionalyShow();
        bool ConditionallyEnable();

    }
}
