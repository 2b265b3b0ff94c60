/*
 * Byte-backed levelling modes, covering both on/off states and suspend, resume and calibrate
 * commands.
 */
namespace CyleNor.Api.HardwareInterface
{
    public enum LevelMode : byte
    {
        Disabled = 0x44,
      
        Enabled = 0x45,
      
        Immediate = 0x49,
      
        Suspend = 0x4C,
      
        Resume = 0x55,
      
        Calibrate = 0x43
    }
}
