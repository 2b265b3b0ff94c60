/*
 * Keeps an INI file in memory as a dictionary of sections, each one mapping keys to raw strings;
 * the constructor loads it once if the file exists. The typed GetValue overloads look up the raw
 * text and convert it. They fall back to the caller's default when the section or key is missing
 * or the text does not convert. SetValue overloads turn values into text and create sections when
 * needed. Nothing reaches disk until UpdateFile rewrites the whole file from memory. Section and
 * key lookups use the default string comparer, so they are case-sensitive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ALROREN.Shared {
  public class IniFile {
    readonly string fileName;
    readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

    public IniFile(string fName) {
      fileName = fName;
      if (File.Exists(fileName)) LoadValues();
    }

    /// <summary>
    /// Reads line by line after trimming: blank lines and lines starting with ';' are skipped and
    /// not kept, and key lines that come before the first section header are dropped.
    /// </summary>
    void LoadValues() {
      var sectionName = "";
      Dictionary<string, string> thisSection = null;
      var textReader = File.OpenText(fileName);
      var s = textReader.ReadLine();

      while (s != null) {
        s = s.Trim();
        if (s != "" && s[0] != ';') {
          if (s.StartsWith("[") && s.EndsWith("]")) {
            sectionName = s.Substring(1, s.Length - 2);
            // A repeated section header merges its keys into the section that was read first.
            if (sections.ContainsKey(sectionName)) {
              LogHelper.LogInfo("Duplicate section in " + fileName + ": " + sectionName);
              thisSection = sections[sectionName];
            }
            else {
              thisSection = new Dictionary<string, string>();
              sections.Add(sectionName, thisSection);
            }
          }
          else if (thisSection != null) {
            var keyName = s;
            var value = "";
            // Splits at the first '=', so 'Path = a=b' gives the key 'Path' and the value 'a=b'; a
            // line with no '=' becomes a key with an empty value.
            var pos = s.IndexOf("=", StringComparison.Ordinal);
            if (pos >= 0) {
              keyName = s.Substring(0, pos).Trim();
              value = s.Substring(pos + 1).Trim();
            }
            // For a repeated key the first value is kept and later ones are only logged.
            if (thisSection.ContainsKey(keyName)) {
              LogHelper.LogInfo("Duplicate key in " + fileName + ": section:" + sectionName + " key:" + keyName);
            }
            else {
              thisSection.Add(keyName, value);
            }
          }
        }
        s = textReader.ReadLine();
      }
      textReader.Close();
    }

    public void UpdateFile() {
      // Overwrites the file from memory, so skipped comment lines and the old layout are lost;
      // each section is followed by a blank line.
      var writer = File.CreateText(fileName);

      foreach (var sectionKVP in sections) {
        writer.WriteLine("[" + sectionKVP.Key + "]");
        foreach (var valueKVP in sectionKVP.Value) {
          writer.WriteLine(valueKVP.Key + "=" + valueKVP.Value);
        }
        writer.WriteLine("");
      }

      writer.Close();
    }

    /// <summary>
    /// Returns null when either the section or the key is missing; the public overloads treat null
    /// as the signal to return their default.
    /// </summary>
    string GetValue(string section, string key) {
      Dictionary<string, string> thisSection;
      string s;
      if (sections.TryGetValue(section, out thisSection))
        if (thisSection.TryGetValue(key, out s))
          return s;
      return null;
    }

    public string GetValue(string section, string key, string defaultValue) {
      var s = GetValue(section, key);
      if (s == null) return defaultValue;
      try {
        return Convert.ToString(s);
      }
      catch {
        return defaultValue;
      }
    }

    public bool GetValue(string section, string key, bool defaultValue) {
      var s = GetValue(section, key);
      if (s == null) return defaultValue;
      try {
        // Only the exact text '1' or 'True' reads as true, so 'true' or 'yes' gives false rather
        // than the default.
        return s == "1" || s == bool.TrueString;
      }
      catch {
        return defaultValue;
      }
    }

    public int GetValue(string section, string key, int defaultValue) {
      var s = GetValue(section, key);
      if (s == null) return defaultValue;
      try {
        // Parses with the current culture, unlike the double overload.
        return Convert.ToInt32(s);
      }
      catch {
        return defaultValue;
      }
    }

    public double GetValue(string section, string key, double defaultValue) {
      var s = GetValue(section, key);
      if (s == null) return defaultValue;
      try {
        // The invariant culture matches how SetValue(double) writes, so '0.5' reads back the same
        // under any locale.
        return Convert.ToDouble(s, CultureInfo.InvariantCulture);
      }
      catch {
        return defaultValue;
      }
    }

    public DateTime GetValue(string section, string key, DateTime defaultValue) {
      var s = GetValue(section, key);
      if (s == null) return defaultValue;
      try {
        return Convert.ToDateTime(s);
      }
      catch {
        return defaultValue;
      }
    }

    /// <summary>
    /// The value read as T through the typed GetValue of that type (bool, int, double, DateTime,
    /// string); any other type is converted from the text, and text that does not convert gives
    /// the default.
    /// </summary>
    public T GetValue<T>(string section, string key, T defaultValue) {
      object result;
      // Each listed type goes through its matching typed overload and is boxed into result; the
      // order of these checks decides which overload runs.
      if (typeof(T) == typeof(bool)) result = GetValue(section, key, Convert.ToBoolean(defaultValue));
      else if (typeof(T) == typeof(int)) result = GetValue(section, key, Convert.ToInt32(defaultValue));
      else if (typeof(T) == typeof(double)) result = GetValue(section, key, Convert.ToDouble(defaultValue));
      else if (typeof(T) == typeof(DateTime)) result = GetValue(section, key, Convert.ToDateTime(defaultValue));
      else if (typeof(T) == typeof(string)) result = GetValue(section, key, defaultValue as string);
      else {
        var s = GetValue(section, key);
        if (s == null) return defaultValue;
        try {
          // Any other type, such as float, is converted from the text with the invariant culture,
          // and text that fails to convert returns the default.
          result = Convert.ChangeType(s, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
        catch {
          return defaultValue;
        }
      }
      return (T)result;
    }

    public void SetValue(string section, string key, string value) {
      Dictionary<string, string> thisSection;
      if (!sections.TryGetValue(section, out thisSection)) {
        thisSection = new Dictionary<string, string>();
        sections.Add(section, thisSection);
      }
      string s;
      if (thisSection.TryGetValue(key, out s)) thisSection[key] = value;
      else thisSection.Add(key, value);
    }

    public void SetValue(string section, string key, bool value) {
      // Writes '1' or '0', which the bool reader maps back to true or false.
      SetValue(section, key, value ? "1" : "0");
    }

    public void SetValue(string section, string key, int value) {
      SetValue(section, key, value.ToString());
    }

    public void SetValue(string section, string key, double value) {
      SetValue(section, key, value.ToString(CultureInfo.InvariantCulture));
    }

    void SetValue(string section, string key, DateTime value) {
      SetValue(section, key, value.ToString(CultureInfo.InvariantCulture));
    }

    bool SectionExists(string section) {
      return sections.ContainsKey(section);
    }

    public void RemoveSection(string section) {
      if (SectionExists(section)) sections.Remove(section);
    }

    /// <summary>
    /// Returns false when the section is missing, without creating it.
    /// </summary>
    public bool KeyExists(string section, string key) {
      return SectionExists(section) && sections[section].ContainsKey(key);
    }

    public void RemoveKey(string section, string key) {
      // Does nothing when the section or key is missing.
      if (KeyExists(section, key)) sections[section].Remove(key);
    }

  }
}
