using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.Controls.VideoCapture;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;
using Xunit;

// The file encryptor (internal, so reached by name) with a stand-in for its encryptor filter that counts the
// passwords it is given.
public class EncryptionTests
{
    [Fact]
    public void StringKey_Empty_FailsTheEncryption_AndSetsNoPassword()
    {
        var type = typeof(VideoCaptureCore).Assembly.GetType("VideoEncryption.VideoEncryptor");
        string output = Path.Combine(Path.GetTempPath(), "encrypted-" + Guid.NewGuid().ToString("N") + ".mp4");
        using (var encryptor = (IDisposable)Activator.CreateInstance(type, true))
        {
            var started = type.GetMethod("StartEncryption").Invoke(encryptor, new object[] { new List<string>(), output, VFEncryptionKeyType.String, string.Empty, false, null, false, null, Guid.Empty });

            Assert.False((bool)started);
        }

        File.Delete(output);
        Assert.Equal(0, Encryptor.Passwords);
    }

    [Guid("a3c05de6-0386-3c45-9d88-176e2782b12d")]
    public class Encryptor : StandInFilter, IVFCryptoConfig
    {
        public static int Passwords;

        public int put_Key(byte[] key, int length) => 0;

        public int put_Password(IntPtr password, int length)
        {
            Passwords++;
            return 0;
        }
    }
}
