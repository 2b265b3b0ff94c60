/*
 * Side-bar settings for drawing. The chosen entity type and the keep-last-point flag are saved in
 * settings. The Clear Pending button runs whatever action the owning operation assigns to it.
 */
using System;

using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
	public class DrawEntityDetails : UserOperationDetails
    {

        public DrawEntityDetails()
        {
            DisplaySideBar = true;
            Instructions ="Choose an entity type and then tap snap points to draw the entity.";
		}

        [Choice(Label = "Entity Type:")]
        [SaveInSettings]
        public DrawEntityType EntityType { get; set; }

        [Boolean(Label = "Keep Last Point:")]
        [SaveInSettings]
        public bool KeepLastPoint { get;  set; }

        [Button(Label = "Clear Pending")]
        public Action<object> ClearPending { get; set; }
    }
}
