/*
 * Contract for one job-detail entry that holds two expression strings and an Instance, and reads
 * from or writes to an IProvideJobData; Weight is its only settable member.
 */
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities.Settings
{
    public interface IJobDetailsItem
    {
        int Weight { get; set; }
        string JobDetailsSettingsExpression { get; }
        string SettingCollectorExpression { get; }
        object Instance { get; }
        void ReadValue(IProvideJobData jobDetails);
        void WriteValue(IProvideJobData userSettings);
    }
}
