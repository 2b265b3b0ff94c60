/*
 * Carries a single measurement start time value as a double.
 */
using UniversalDataRouter.Plugin.Interface.Entities.Data;

namespace UniversalDataRouter.Plugin.Interface.Entities
{
    public class PreparationsModel
    {
        public double MeasurementStartTime { get; set; }
    }
}
