using System;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Falcon.Core.Providers;

namespace Falcon.Core.Events
{
    /// <summary>
    /// Asks for a new user operation to become current. The operation is built only when the
    /// event is handled: Create resolves it from the container, CreateEmpty gives the empty
    /// operation that ends the one in progress.
    /// </summary>
    public class StartUserOperation : IDomainEvent
    {
        private readonly Func<IUserOperation> _generate;

        public StartUserOperation(Func<IUserOperation> generate)
        {
            _generate = generate;
        }

        /// <summary>
        /// Text handed to the operation when it starts.
        /// </summary>
        public string Arguments { get; set; }

        public IUserOperation GenerateOperation()
        {
            return _generate();
        }

        public static StartUserOperation Create<T>() where T : IUserOperation
        {
            return new StartUserOperation(() => CoreEngine.Instance.Resolve<T>());
        }

        public static StartUserOperation CreateEmpty()
        {
            return new StartUserOperation(() => new EmptyUserOperation());
        }
    }
}
