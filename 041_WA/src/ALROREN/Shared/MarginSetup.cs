/*
 * Holds page margins and orientation and moves them to and from an IniFile section. Reading
 * accepts either the legacy LMargin/RMargin/TMargin/BMargin keys, deleting them afterwards, or the
 * LeftMargin-style keys that WriteToINI writes. A read followed by a write therefore moves old
 * entries to the new names.
 */
namespace ALROREN.Shared {
  public class MarginSetup {
    public float Left;
    public float Right;
    public float Top;
    public float Bottom;
    public int Orientation;

    public MarginSetup() {
      // Each margin starts at 0.5 when no value is given.
      Left = Right = Top = Bottom = 0.5f;
    }

    public MarginSetup(float defaultMargin) {
      Left = Right = Top = Bottom = defaultMargin;
    }

    public void ReadFromINI(IniFile ini, string groupName) {
      // The presence of LMargin alone picks the layout, and a missing RMargin, TMargin or BMargin
      // keeps the current value. The float defaults bind to the generic GetValue with T as float.
      if (ini.KeyExists(groupName, "LMargin")) {
        Left = (float) ini.GetValue(groupName, "LMargin", Left);
        Right = (float) ini.GetValue(groupName, "RMargin", Right);
        Top = (float) ini.GetValue(groupName, "TMargin", Top);
        Bottom = (float) ini.GetValue(groupName, "BMargin", Bottom);
        ini.RemoveKey(groupName, "LMargin");
        ini.RemoveKey(groupName, "RMargin");
        ini.RemoveKey(groupName, "TMargin");
        ini.RemoveKey(groupName, "BMargin");
      }
      else {
        Left = (float) ini.GetValue(groupName, "LeftMargin", Left);
        Right = (float) ini.GetValue(groupName, "RightMargin", Right);
        Top = (float) ini.GetValue(groupName, "TopMargin", Top);
        Bottom = (float) ini.GetValue(groupName, "BottomMargin", Bottom);
      }
      Orientation = ini.GetValue(groupName, "Orientation", Orientation);
    }

    public void WriteToINI(IniFile ini, string groupName) {
      Global.WriteFloat(ini, groupName, "LeftMargin", Left);
      Global.WriteFloat(ini, groupName, "RightMargin", Right);
      Global.WriteFloat(ini, groupName, "TopMargin", Top);
      Global.WriteFloat(ini, groupName, "BottomMargin", Bottom);
      ini.SetValue(groupName, "Orientation", Orientation);
    }
  }
}
