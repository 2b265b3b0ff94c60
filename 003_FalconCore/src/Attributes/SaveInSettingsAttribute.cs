/*
 * Marker attribute with no members; SplitLineDetails puts it on its Distance property.
 */
using System;

namespace Falcon.Core.Attributes
{
    public class SaveInSettingsAttribute: Attribute
    {
    }
}
