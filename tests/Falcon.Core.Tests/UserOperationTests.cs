using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.ORD;
using Falcon.Core.Providers;
using Falcon.Core.UserOperations;
using Xunit;

namespace Falcon.Core.Tests
{
    public class UserOperationTests
    {
        [Fact]
        public void StartingAnOperationKeepsPendingPointsWhenThePreviousOneKeepsThemOnExit()
        {
            var cleared = 0;
            var page = Fake.Of<IManageCurrentPage>(new Dictionary<string, Func<object[], object>> { { "ClearPendingPoints", a => { cleared++; return null; } } });
            var manager = new ManageCurrentUserOperation(page, Fake.Of<IDisplayUserMessage>(new Dictionary<string, Func<object[], object>>()));
            manager.SetCurrentOperation(Fake.Of<IUserOperation>(new Dictionary<string, Func<object[], object>> { { "get_KeepPendingPointsOnExit", a => true } }));
            var type = typeof(ManageCurrentUserOperation).GetNestedType("ManageStartUserOperation", BindingFlags.NonPublic);
            var handler = (Handles<StartUserOperation>)Activator.CreateInstance(type, manager, null, page);

            handler.Handle(new StartUserOperation(() => Fake.Of<IUserOperation>(new Dictionary<string, Func<object[], object>>())));

            Assert.Equal(0, cleared);
        }

    }
}
