using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Diagnostics;
using Falcon.Core.IOC;

namespace Falcon.Core.Events
{
}
