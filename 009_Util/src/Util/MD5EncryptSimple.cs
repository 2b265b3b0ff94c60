using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Util
{
	//MD5加密
/// <summary>
/// md5 方法提供了与md5 php相同功能的接口
/// </summary>
public class MD5EncryptSimple
{

    /// <summary>
    /// Only static members are used, so no instances are created.
    /// </summary>
    private MD5EncryptSimple()
    {
        //no operate
    }

    /// <summary>
    /// "x2" gives two lowercase hex digits per byte, so 0x0A becomes "0a" and a 16-byte hash
    /// becomes 32 characters, matching PHP md5 output.
    /// </summary>
    private static readonly String m_strHexFormat = "x2";

    /// <summary>
    /// 计算出待加密字符串的md5 hash值
    /// 默认不使用二进制格式进行输出 md5(binaryString,true/false) 指定不同格式
    /// </summary>
    /// <param name="str">待加密的字符串</param>
    /// <returns>加密后的字符串</returns>
    public static String md5(String str)
    {
        // Encoding.Default is the system ANSI code page on .NET Framework, so non-ASCII text can
        // hash differently on other machines; pass an explicit encoding to fix the bytes.
        return (String)md5(str, false, Encoding.Default);
    }

    /// <summary>
    /// 计算出待加密字符串的md5 hash值
    /// </summary>
    /// <param name="str">待加密的字符串</param>
    /// <param name="raw_output">是否输出二进制格式的MD5字符</param>
    /// <returns>加密后的字符串</returns>
    public static Object md5(String str, bool raw_output)
    {
        return md5(str, raw_output, Encoding.Default);
    }

    /// <summary>
    /// 计算出待加密字符串的md5 hash值
    /// </summary>
    /// <param name="str">待加密的字符串</param>
    /// <param name="raw_output">是否输出二进制格式的MD5字符</param>
    /// <param name="charEncoder">字符串编码方式</param>
    /// <returns>加密后的字符串</returns>
    public static Object md5(String str, bool raw_output, Encoding charEncoder)
    {
        // The result is a String when raw_output is false and the 16-byte Byte[] otherwise, so
        // callers must cast according to the flag.
        return (raw_output == false)
            ? md5str(str, charEncoder) : (Object)md5raw(str, charEncoder);
    }

    /// <summary>
    /// 计算出待加密字符串的MD5字符
    /// </summary>
    /// <param name="str">待加密的字符串</param>
    /// <returns>加密后的字符串</returns>
    protected static String md5str(String str)
    {
        return md5str(str, Encoding.Default);
    }

    /// <summary>
    /// 计算出待加密字符串的MD5字符
    /// </summary>
    /// <param name="str">待加密的字符串</param>
    /// <param name="charEncoder">字符串编码方式</param>
    /// <returns>加密后的字符串</returns>
    protected static String md5str(String str, Encoding charEncoder)
    {

        var hashStr = md5raw(str, charEncoder);
        var len = hashStr.Length;
        var builder = new StringBuilder(32);
        for (int i = 0; i < len; i++)
        {
            builder.Append(hashStr[i].ToString(m_strHexFormat));
        }
        return builder.ToString();
    }

    /// <summary>
    /// 默认的md5哈希值
    /// </summary>
    /// <param name="str">待加密的字符串</param>
    /// <returns>加密后的字符串</returns>
    protected static Byte[] md5raw(String str)
    {
        return md5raw(str, Encoding.Default);
    }

    /// <summary>
    /// 计算出待加密字符串的MD5字符
    /// </summary>
    /// <param name="str">待加密的字符串</param>
    /// <param name="charEncoder">字符串编码方式</param>
    /// <returns>加密后的字符串</returns>
    protected static Byte[] md5raw(String str, Encoding charEncoder)
    {
        MD5 md5obj = MD5.Create();
        var encodedData = charEncoder.GetBytes(str);
        var result = md5obj.ComputeHash(encodedData);
        return result;
    }

    /// <summary>
    /// 计算出待加密字符串的md5 hash值
    /// </summary>
    /// <param name="idata">待加密的数据</param>
    /// <returns>加密后的字符串</returns>
    public static String md5(Byte[] idata)
    {
        // The bytes are hashed as given, with no text encoding step.
        var hashStr = md5raw(idata);
        var len     = hashStr.Length;
        var builder = new StringBuilder(32);

        for (int i = 0 ; i < len ; ++i)
        {
            builder.Append(hashStr[i].ToString(m_strHexFormat));
        }

        return builder.ToString();
    }

    /// <summary>
    /// 计算出待加密字符串的MD5值
    /// </summary>
    /// <param name="idata">待加密的数据</param>
    /// <returns>加密后的字符串</returns>
    protected static Byte[] md5raw(Byte[] idata)
    {
        MD5 md5obj          = MD5.Create();
        var result          = md5obj.ComputeHash(idata);
        return result;
    }
}
}
