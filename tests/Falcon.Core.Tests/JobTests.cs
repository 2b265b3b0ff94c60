using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Diagnostics;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Persistance;
using Falcon.Core.Presenters;
using Xunit;

namespace Falcon.Core.Tests
{
    public class JobTests
    {
        [Fact]
        public void JobSavedThroughDocumentStoreReopensWithItsDrawing()
        {
            var dataDir = Path.Combine(Path.GetTempPath(), "falcon-store-" + Guid.NewGuid().ToString("N"));
            var version = Fake.Of<IProvideVersionInformation>(new Dictionary<string, Func<object[], object>>
            {
                { "get_UserDataDirectory", a => dataDir }
            });
            var store = new FalconDocumentStore(version, new DiagnosticsLogger());

            var job = new JobData { JobName = "Kitchen", Pages = new List<JobPage>(), Layers = new List<CADLayer>() };
            var page = new JobPage("page-1");
            page.Entities.Add(new CADLine(new CADPoint(0, 0, 0), new CADPoint(10, 0, 0)) { LayerId = "L1" });
            page.Entities.Add(new CADArc(new CADPoint(10, 0, 0), new CADPoint(15, 5, 0), new CADPoint(20, 0, 0)));
            job.Pages.Add(page);

            using (var session = store.GetSession())
            {
                session.Store(job);
                session.SaveChanges();
            }

            JobData reopened;
            using (var session = store.GetSession())
                reopened = session.Load<JobData>(job.Id);

            Assert.True(reopened != null, "not found under " + dataDir + ": " + string.Join(",", Directory.Exists(dataDir) ? Directory.GetFiles(dataDir, "*", SearchOption.AllDirectories) : new string[0]));
            Assert.Equal("Kitchen", reopened.JobName);
            var entities = reopened.Pages.Single().Entities;
            var line = Assert.IsType<CADLine>(entities[0]);
            Assert.Equal(10, line.Point2.X);
            Assert.Equal("L1", line.LayerId);
            var arc = Assert.IsType<CADArc>(entities[1]);
            Assert.Equal(5, arc.MidPoint.Y);
        }

        [Fact]
        public void WrongLicenceKeyIsRefusedAndAddsNoProfile()
        {
            var messages = new List<string>();
            EventHandler<EnterKeyEventHandler> keyEntered = null;
            var view = Fake.Of<ISetLicenseKeysView>(new Dictionary<string, Func<object[], object>>
            {
                { "add_KeyEntered", a => { keyEntered += (EventHandler<EnterKeyEventHandler>)a[0]; return null; } }
            });
            var machine = Fake.Of<IGetMachineCode>(new Dictionary<string, Func<object[], object>> { { "GetMachineCode", a => "MACHINE-1" } });
            var userMessage = Fake.Of<IDisplayUserMessage>(new Dictionary<string, Func<object[], object>>
            {
                { "DisplayMessage", a => { messages.Add((string)a[0]); return null; } }
            });
            var keyUtility = new LicenseKeyUtility();
            var settings = new UserSettingManager(keyUtility);
            settings.Initialize(new UserSettings());

            var presenter = new SetLicenseKeyViewPresenter(view, machine, keyUtility, settings, userMessage, new DiagnosticsLogger());
            presenter.ShowView();

            // a profile key encrypted for another machine, and text that is no key at all
            keyEntered(this, new EnterKeyEventHandler { Key = keyUtility.Encrypt(AbstractUserProfile.AvailableProfiles[0].Key, "OTHER-MACHINE") });
            keyEntered(this, new EnterKeyEventHandler { Key = "not-a-key" });

            Assert.Equal(new[] { "Invalid Key", "Invalid Key" }, messages);
            Assert.Empty(settings.Settings.ProfileKeys);
        }
    }
}
