// 036 holds the one copy of these classes: DSHelper stands in 036 under two namespaces (Helpers is the one the
// capture files call), and VFPinList is used by pieces that don't import VisioForge.MediaFramework.
global using DSHelper = VisioForge.MediaFramework.Helpers.DSHelper;
global using VFPinList = VisioForge.MediaFramework.VFPinList;
