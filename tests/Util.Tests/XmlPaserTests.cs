using System;
using System.IO;
using Parameters;
using Xunit;

public class XmlPaserTests
{
    [Fact]
    public void SaveXml_ThenLoadXml_KeepsMarkupCharacters()
    {
        string path = Path.GetTempFileName();
        try
        {
            XmlPaser.SaveXml("a<b & \"c\"", "x > y", path);
            string name = null, comment = null;
            XmlPaser.LoadXml(ref name, ref comment, path);
            Assert.Equal("a<b & \"c\"", name);
            Assert.Equal("x > y", comment);
        }
        finally { File.Delete(path); }
    }

    [Fact]
    public void ParsLoginResponse_SuccessCodeFillsUser()
    {
        // Leading whitespace before the declaration is trimmed away.
        string xml = "\r\n  <?xml version=\"1.0\"?><root><status code=\"302\">ok</status><user_id>42</user_id><md5_user_id>m</md5_user_id><nickname>Ann</nickname></root>";
        string id = null, nick = null, msg = "kept";
        Assert.True(XmlPaser.ParsLoginResponse(xml, ref id, ref nick, ref msg));
        Assert.Equal("42", id);
        Assert.Equal("Ann", nick);
        Assert.Equal("kept", msg);
    }

    [Fact]
    public void ParsLoginResponse_OtherCodeGivesStatusTextAsMessage()
    {
        string id = "old", nick = null, msg = null;
        Assert.False(XmlPaser.ParsLoginResponse("<root><status code=\"300\">bad password</status></root>", ref id, ref nick, ref msg));
        Assert.Equal("bad password", msg);
        Assert.Equal("old", id);
    }

    [Fact]
    public void ParsLogoutResponse_OnlyCode304Succeeds()
    {
        string msg = null;
        Assert.True(XmlPaser.ParsLogoutResponse("<root><status code=\"304\">bye</status></root>", ref msg));
        Assert.Null(msg);
        Assert.False(XmlPaser.ParsLogoutResponse("<root><status code=\"301\">not logged in</status></root>", ref msg));
        Assert.Equal("not logged in", msg);
    }

    [Fact]
    public void ParsUploadResponse_Code600ClearsMessage()
    {
        string msg = "old";
        Assert.True(XmlPaser.ParsUploadResponse("<root><status code=\"600\">done</status></root>", ref msg));
        Assert.Equal(string.Empty, msg);
        Assert.False(XmlPaser.ParsUploadResponse("<root><status code=\"601\">too big</status></root>", ref msg));
        Assert.Equal("too big", msg);
    }

    [Fact]
    public void Parse_ThrowsOnMalformedReplies()
    {
        string msg = null;
        Assert.Throws<NullReferenceException>(() => XmlPaser.ParsUploadResponse("<root><status>no code</status></root>", ref msg));
        Assert.Throws<FormatException>(() => XmlPaser.ParsLogoutResponse("<root><status code=\"abc\"/></root>", ref msg));
        Assert.ThrowsAny<System.Xml.XmlException>(() => XmlPaser.ParsLogoutResponse("<root><status", ref msg));
    }
}
