/*
 * Declares an event data type that holds no members.
 */
using UniversalDataRouter.Plugin.Interface.Entities.Data;

namespace UniversalDataRouter.Plugin.Interface.Entities
{
    public class EventDataModel
    {

    }
}
