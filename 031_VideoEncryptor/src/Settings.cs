/*
 * Holds application options as public static fields and persists them with the SOAP formatter.
 * Save writes every public static field of the given type as a name/value row in a two-column
 * array. Load reads that array back and assigns the values by position, using a binder that limits
 * which types may be created. Both methods return false instead of throwing on any failure.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.CompilerServices;
using VisioForge.Types;

namespace VideoEncryptor
{
  public static class Settings
  {
    public static string OutputFolder;
    public static string LicenseKey;
    public static bool UseCustomOutputFolder;
    public static bool JoinFiles;
    public static bool UseNVENC;
    public static string Password;
    public static VFH264Level MP4_Video_Level;
    public static VFH264Profile MP4_Video_Profile;
    public static VFH264TargetUsage MP4_Video_Target_Usage;
    public static VFH264TimeType MP4_Video_Sequential_Timing;
    public static VFH264RateControl MP4_Video_RateControl;
    public static VFH264MBEncoding MP4_Video_MBEncoding;
    public static int MP4_Video_Bitrate;
    public static bool MP4_Video_GOP;
    public static bool MP4_Video_Deblocking;
    public static bool MP4_Video_BitrateAuto;
    public static int MP4_Video_IDR_Period;
    public static int MP4_Video_P_Period;
    public static VFAACVersion MP4_Audio_AAC_Version;
    public static VFAACObject MP4_Audio_AAC_Object;
    public static VFAACOutput MP4_Audio_AAC_Output;
    public static int MP4_Audio_AAC_Bitrate;
    public static VFH264PictureType MP4_Video_PictureType;
    public static VFMP4AudioEncoder MP4_Audio_Format;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Save(Type static_class, string filename)
    {
      try
      {
        // The order GetFields returns sets the row order, and Load depends on that same order
        // because it pairs rows with fields by index.
        FieldInfo[] fields = static_class.GetFields(BindingFlags.Static | BindingFlags.Public);
        object[,] serializationObj = new object[fields.Length, 2];
        int num = 0;
        foreach (FieldInfo fieldInfo in fields)
        {
          serializationObj[num, 0] = fieldInfo.Name;
          serializationObj[num, 1] = fieldInfo.GetValue(null);
          ++num;
        }
        // FileMode.Create replaces any existing file before writing.
        Stream serializationStream = File.Open(filename, FileMode.Create);
        new SoapFormatter().Serialize(serializationStream, serializationObj);
        serializationStream.Close();
        return true;
      }
      catch
      {
        return false;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Load(Type static_class, string filename)
    {
      try
      {
        FieldInfo[] fields = static_class.GetFields(BindingFlags.Static | BindingFlags.Public);
        Stream serializationStream = File.Open(filename, FileMode.Open);
        SoapFormatter formatter = new SoapFormatter();
        formatter.Binder = new SettingsBinder();
        object[,] objArray = formatter.Deserialize(serializationStream) as object[,];
        serializationStream.Close();
        // If the row count differs from the field count, the whole file is rejected and every
        // field is left unchanged.
        if (objArray.GetLength(0) != fields.Length)
          return false;
        int index = 0;
        foreach (FieldInfo fieldInfo in fields)
        {
          // When a row's stored name does not match the field at the same index, that row is
          // skipped and the field keeps its current value.
          if (fieldInfo.Name == objArray[index, 0] as string)
            fieldInfo.SetValue(null, objArray[index, 1]);
          ++index;
        }
        return true;
      }
      catch
      {
        return false;
      }
    }

    private sealed class SettingsBinder : SerializationBinder
    {
      public override Type BindToType(string assemblyName, string typeName)
      {
        Type type = Type.GetType(typeName + ", " + assemblyName, false);
        // Allows only primitives, enums, strings, and one- or two-dimensional object arrays. Any
        // other type, or a name that does not resolve, throws here, and Load's catch turns that
        // into false.
        if (type == null || !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object[]) || type == typeof(object[,])))
          throw new SerializationException("Unexpected type in settings file: " + typeName);
        return type;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static Settings()
    {
      // Default output goes to the user's Videos folder; every field not set here keeps its type
      // default until Load succeeds.
      Settings.OutputFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
      Settings.Password = "1847925-ASDE-4H5N-72D0-KRDJL69CNWQ2";
    }
  }
}
