/*
 * Tracks the user operation currently in effect and forwards entity selection and measurement
 * events to it. The nested classes implement Handles<T> for domain events and pass each one to an
 * IManageCurrentUserOperation. Starting an operation clears the previous one, which disposes it
 * and may drop temporary items. It then builds the new operation from the event and clears pending
 * points unless either operation keeps them, before making the new one current. CurrentOperation
 * never returns null because it creates an EmptyUserOperation on demand. Setting or clearing an
 * operation raises UserOperationChanged.
 */
using System;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    public class ManageCurrentUserOperation: IManageCurrentUserOperation
    {
        public ManageCurrentUserOperation(IManageCurrentPage manageCurrentPage,IDisplayUserMessage displayUserMessage)
        {
            _manageCurrentPage = manageCurrentPage;
            _displayUserMessage = displayUserMessage;
        }

        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly IDisplayUserMessage _displayUserMessage;

        #region ManageStartUserOperation

        /// <summary>
        /// Handles StartUserOperation by replacing the current operation with one generated from
        /// the event's arguments.
        /// </summary>
        internal class ManageStartUserOperation: Handles<StartUserOperation>, IDisposable
        {
            private IManageCurrentUserOperation _currentUserOperation;
            private readonly IProvideDevice _deviceProvider;
            private readonly IManageCurrentPage _currentPageManager;


            public ManageStartUserOperation(IManageCurrentUserOperation currentUserOperation, IProvideDevice deviceProvider, IManageCurrentPage currentPageManager)
            {
                _currentUserOperation = currentUserOperation;
                _deviceProvider = deviceProvider;
                _currentPageManager = currentPageManager;
            }

            public void Handle(StartUserOperation args)
            {
                // The previous operation's exit setting is read before the clear, which disposes
                // it, may drop temporary items and leaves the empty placeholder as current.
                bool keepPendingOnExit = _currentUserOperation.KeepPendingOnExit();
                _currentUserOperation.ClearUserOperation();
                IUserOperation userOperation = args.GenerateOperation();
                userOperation.Arguments = args.Arguments;

                // Pending points survive if either the new operation keeps them or the old one
                // asked to keep them on exit. For example, an old operation with
                // KeepPendingPointsOnExit true keeps them even when the new one has
                // KeepPendingPoints false.
                if (!userOperation.KeepPendingPoints && !keepPendingOnExit)
                {
                    _currentPageManager.ClearPendingPoints();
                }
                _currentUserOperation.SetCurrentOperation(userOperation);
            }

            /// <summary>
            /// After Dispose the reference is null, so a later Handle call would throw
            /// NullReferenceException; the other handlers below behave the same way.
            /// </summary>
            public void Dispose()
            {
                _currentUserOperation = null;
            }
        }

        #endregion ManageStartUserOperation

        #region EntitySelected

        /// <summary>
        /// Single-entity selection reaches the outer CADEntitySelected, which turns exceptions into
        /// an error message.
        /// </summary>
        internal class EntitySelected : Handles<CADEntitySelected>, IDisposable
        {
            private IManageCurrentUserOperation _currentUserOperation;


            public EntitySelected(IManageCurrentUserOperation currentUserOperation)
            {
                _currentUserOperation = currentUserOperation;
            }

            public void Handle(CADEntitySelected args)
            {
                _currentUserOperation.CADEntitySelected(args);
            }

            public void Dispose()
            {
                _currentUserOperation = null;
            }
        }

        #endregion EntitySelected

        #region EntitiesSelected

        /// <summary>
        /// Multi-entity selection is forwarded without any exception handling, so errors reach the
        /// event raiser.
        /// </summary>
        public class EntitiesSelected : Handles<CADEntitiesSelected>, IDisposable
        {
            private IManageCurrentUserOperation _currentUserOperation;


            public EntitiesSelected(IManageCurrentUserOperation currentUserOperation)
            {
                _currentUserOperation = currentUserOperation;
            }

            public void Handle(CADEntitiesSelected args)
            {
                _currentUserOperation.CADEntitiesSelected(args);
            }

            public void Dispose()
            {
                _currentUserOperation = null;
            }
        }

        #endregion EntitiesSelected

        #region MeasurementReceived

        internal class MeasurementReceived : Handles<MeasurementRecieved>, IDisposable
        {
            private IManageCurrentUserOperation _currentUserOperation;


            public MeasurementReceived(IManageCurrentUserOperation currentUserOperation)
            {
                _currentUserOperation = currentUserOperation;
            }

            public void Handle(MeasurementRecieved args)
            {
                _currentUserOperation.MeasurementRecieved(args);
            }

            public void Dispose()
            {
                _currentUserOperation = null;
            }
        }


        #endregion MeasurementReceived

        #region JobDataSet

        /// <summary>
        /// A JobDataSet event ends the current operation through ClearUserOperation.
        /// </summary>
        internal class JobDataSet : Handles<Falcon.Core.Events.JobDataSet>, IDisposable
        {
            private IManageCurrentUserOperation _currentUserOperation;


            public JobDataSet(IManageCurrentUserOperation currentUserOperation)
            {
                _currentUserOperation = currentUserOperation;
            }

            public void Handle(Falcon.Core.Events.JobDataSet args)
            {
                _currentUserOperation.ClearUserOperation();
            }
           

            public void Dispose()
            {
                _currentUserOperation = null;
            }
        }



        #endregion JobDataSet

        /// <summary>
        /// Created on demand. After ClearUserOperation nulls the field, the next read yields a
        /// fresh EmptyUserOperation.
        /// </summary>
        public IUserOperation CurrentOperation
        {
            get
            {
                if (_userOperation == null)
                {
                    _userOperation = new EmptyUserOperation();
                }
                return _userOperation;
            }
        }

        /// <summary>
        /// Passing null is allowed. The event is built from CurrentOperation, so it then carries a
        /// new EmptyUserOperation.
        /// </summary>
        public void SetCurrentOperation(IUserOperation userOperation)
        {
            _userOperation = userOperation;
            DomainEvents.Raise(new UserOperationChanged(CurrentOperation));
        }

        /// <summary>
        /// True for any operation other than the empty placeholder.
        /// </summary>
        public bool IsOperationSelected
        {
            get
            {
                return !(CurrentOperation is EmptyUserOperation);
            }
        }

        public bool KeepPendingOnExit()
        {
            if (CurrentOperation == null)
                return false;
            else
                return CurrentOperation.KeepPendingPointsOnExit;
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
            CurrentOperation.CADEntitiesSelected(args);
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
            CurrentOperation.MeasurementRecieved(args);
        }

        public void ClearUserOperation()
        {
            // Taken from the field, not the property, so the placeholder is never created just to
            // be disposed.
            IDisposable disposable = _userOperation as IDisposable;
            // Read through CurrentOperation, so a first operation finds the empty placeholder.
            bool keepPendingPoints = CurrentOperation.KeepPendingPoints;

            if (disposable != null)
            {
                disposable.Dispose();
            }

            _userOperation = null;

            // Temporary items are kept only when the outgoing operation has KeepPendingPoints set.
            if (!keepPendingPoints)
            {
                _manageCurrentPage.ClearTemporaryItems();
            }

            DomainEvents.Raise(new UserOperationChanged(CurrentOperation));
        }

        /// <summary>
        /// Exceptions from the operation are caught and shown as an error message with the full
        /// exception text, instead of propagating.
        /// </summary>
        public void CADEntitySelected(CADEntitySelected args)
        {
            try
            {
                CurrentOperation.CADEntitySelected(args);
            }
            catch (Exception e)
            {
                _displayUserMessage.DisplayMessage(e.ToString(), DisplayMessageImage.Error, true);
            }
        }

        private IUserOperation _userOperation;
    }
}
