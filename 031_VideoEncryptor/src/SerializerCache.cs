/*
 * Caches one XmlSerializer per type, keyed by the type's full name in a shared Hashtable. The lock
 * makes lookup and creation a single step, so concurrent callers asking for the same type get the
 * same instance.
 */
using System.Collections;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System;

namespace VideoEncryptor
{
  internal class SerializerCache
  {
    private static readonly Hashtable Hash = new Hashtable();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static XmlSerializer GetSerializer(Type type)
    {
      lock (SerializerCache.Hash)
      {
        XmlSerializer xmlSerializer = SerializerCache.Hash[(object) type.FullName] as XmlSerializer;
        if (xmlSerializer == null)
        {
          xmlSerializer = new XmlSerializer(type);
          SerializerCache.Hash[(object) type.FullName] = (object) xmlSerializer;
        }
        return xmlSerializer;
      }
    }
  }
}
