/*
 * Byte-sized descriptor tag codes; members are listed out of numeric order, so declaration order
 * carries no meaning.
 */
namespace VisioForge.MediaFramework.BDA
{
    public enum DescriptorType : byte
	{
		AudioStream = 3,
		ComponentDescriptor = 80,
		ExtendedEvent = 78,
		Language = 10,
		LogicalChannel = 131,
		NetworkName = 64,
		Service = 72,
		ShortEvent = 77,
		TerrestrialDeliverySystem = 90,
		VideoStream = 2
	}
}
