using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    /// <summary>
    /// Takes a history point before an action is taken so that undo functionality can occur
    /// </summary>
    public class BeforeMeasurementProcessedAction : Handles<BeforeActionProcessed>
    {
        private readonly IProvideHistory _historyProvider;

        /// <summary>
        /// Creates a new instance of the <see cref="BeforeMeasurementProcessedAction"/> class.
        /// </summary>
        /// <param name="historyProvider">The history provider used to for maintaing the history stack</param>
        public BeforeMeasurementProcessedAction(IProvideHistory historyProvider)
        {
            _historyProvider = historyProvider;
        }

        /// <summary>
        /// Handles the specified arguments.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public void Handle(BeforeActionProcessed args)
        {
            // Each BeforeActionProcessed event records one point, so one undo step returns to the
            // state just before that action.
            _historyProvider.TakeHistoryPoint();
        }
    }
}
