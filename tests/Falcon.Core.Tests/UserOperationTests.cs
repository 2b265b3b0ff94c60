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

        [Fact]
        public void CombiningPagesCarriesTheSourceOrdDetailsToADestinationWithNone()
        {
            CADPoint P(double x, double y) => new CADPoint(x, y, 0);
            var source = new JobPage("src") { Name = "Source" };
            var destination = new JobPage("dst") { Name = "Destination" };
            var picks = new[] { P(0, 0), P(10, 0), P(0, 5), P(100, 0), P(110, 0), P(100, 5) };
            source.Entities.AddRange(picks.Take(3));
            destination.Entities.AddRange(picks.Skip(3));
            var details = new ORDDetails(P(1, 1), new CADPoint(1, 1, 3));
            details.WallGroups.Add(new ORDWallGroup());
            source.AddAdditionalDetails(ORDDetails.DETAILS_KEY, details);
            var job = new JobData { Pages = new List<JobPage> { source, destination }, CurrentPageId = "src" };

            Func<object[], object> run = a => ((Func<UpdateJobResult>)a[0])();
            var current = Fake.Of<IManageCurrentPage>(new Dictionary<string, Func<object[], object>>
            {
                { "UpdateJob", run }, { "UpdateJobWithoutHistory", run },
                { "CurrentLayers", a => new List<CADLayer> { new CADLayer() } },
                { "AdditionalDetailsExist", a => destination.AdditionalDetailsExist((string)a[0]) },
                { "AddAdditionalDetails", a => { destination.AddAdditionalDetails((string)a[0], (PersistableEntity)a[1]); return null; } }
            });
            var jobData = Fake.Of<IProvideJobData>(new Dictionary<string, Func<object[], object>> { { "GetJobData", a => job } });
            var operation = new CombinePagesUserOperation(current, jobData, Fake.Of<IDisplayUserMessage>(new Dictionary<string, Func<object[], object>>()));

            foreach (var point in picks.Take(5))
                operation.CADEntitySelected(new CADEntitySelected(point, point, point));
            // the sixth pick combines, then ends the operation through handlers this container cannot build
            Record.Exception(() => operation.CADEntitySelected(new CADEntitySelected(picks[5], picks[5], picks[5])));

            Assert.True(destination.AdditionalDetailsExist(ORDDetails.DETAILS_KEY));
            Assert.Single(destination.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY).WallGroups);
        }
    }
}
