/*
 * Gives derived classes typed access to the shared Config instance: each reader fetches the raw
 * string for a section and key and converts it with System.Convert, and the writer stores text
 * unchanged.
 */
using System;
using Util;

namespace Parameters
{
    public abstract class ConfigBase
    {
        protected string ReadStringValue(string section, string key)
        {
            return Config.Instance.Read(section, key);
        }

        protected int ReadIntValue(string section, string key)
        {
            return Convert.ToInt32(Config.Instance.Read(section, key));
        }

        protected float ReadFloatValue(string section, string key)
        {
            return Convert.ToSingle(Config.Instance.Read(section, key));
        }

        protected bool ReadBooleanValue(string section, string key)
        {
            // Only true or false text, in any letter case, parses here; a value such as 1 or yes
            // throws FormatException.
            return Convert.ToBoolean(Config.Instance.Read(section, key));
        }

        protected void WriteStringValue(string section, string key, string value)
        {
            Config.Instance.Write(section, key, value);
        }
    }
}
