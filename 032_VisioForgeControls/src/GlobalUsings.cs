// 036 holds the one copy of these classes (037 and 036's other folders hold other copies): every file here uses 036's.
global using DSHelper = VisioForge.MediaFramework.Helpers.DSHelper;
global using FilCatNode = VisioForge.MediaFramework.FilCatNode;
global using VFFilterList = VisioForge.MediaFramework.VFFilterList;
global using VFGraphCallbacks = VisioForge.MediaFramework.VFGraphCallbacks;
global using VFMeritManager = VisioForge.MediaFramework.VFMeritManager;
global using VFPin = VisioForge.MediaFramework.VFPin;
global using VFPinList = VisioForge.MediaFramework.VFPinList;
