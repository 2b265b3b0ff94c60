/*
 * Writes a name and comment pair into a small XML file and reads it back. It also parses server
 * XML replies whose root/status element carries a numeric code attribute. Each parse method
 * returns true on success and, on failure, returns false and hands the status text back through a
 * ref parameter.
 */
using System;
using System.Security;
using System.Xml;

namespace Parameters
{
	public class XmlPaser
	{
		public XmlPaser()
		{
		}

		public static void SaveXml(string argName,string argContent,string argPath)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// Both values go through SecurityElement.Escape, so characters such as < or & become
			// entities and cannot break the surrounding markup.
			xmlDoc.LoadXml(@"
                <info>
                    <name>"+SecurityElement.Escape(argName)+@"</name>
                    <comment>"+SecurityElement.Escape(argContent)+@"</comment>
                </info>
                ");
			xmlDoc.Save(argPath);
		}

		public static void LoadXml(ref string argName,ref string argContent,string argPath)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// With the resolver cleared, Load does not fetch external DTDs or entities that the
			// file refers to.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(argPath);
			

			// If info/name or info/comment is absent, SelectSingleNode returns null and reading
			// InnerText throws NullReferenceException.
			XmlNode xmlname = xmlDoc.SelectSingleNode("info/name");
			argName = xmlname.InnerText;
			
			XmlNode xmlcomment = xmlDoc.SelectSingleNode("info/comment");
			argContent = xmlcomment.InnerText;
		}

		public static bool ParsLoginResponse(string retxml, ref string argUserid, ref string nickname, ref string message)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml( retxml.Trim() ) ;
			XmlNode Node = xmlDoc.SelectSingleNode("root/status");
			// A missing code attribute throws here, and int.Parse throws FormatException if the
			// code text is not an integer.
			string str = Node.Attributes["code"].InnerText;
			int code = int.Parse(str);
			// Codes 301, 302 and 303 all count as a successful login; message keeps whatever value
			// the caller passed in.
			if (code == 301 || code == 302 || code == 303)
			{
				XmlNode tmpNode = xmlDoc.SelectSingleNode("root/user_id");
				argUserid = tmpNode.InnerText;
				XmlNode tmpNode1 = xmlDoc.SelectSingleNode("root/md5_user_id");
				string md5 = tmpNode1.InnerText;
				XmlNode tmpNode2 = xmlDoc.SelectSingleNode("root/nickname");
				nickname = tmpNode2.InnerText;
			}
			else
			{
				// On any other code the status element's text becomes the message, and argUserid
				// and nickname stay unchanged.
				message = Node.InnerText;
				return false;
			}
			return true; ;
		}

		public static bool ParsLogoutResponse(string retxml, ref string message)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml( retxml.Trim() ) ;
			XmlNode statusnode = xmlDoc.SelectSingleNode("root/status");
			string str = statusnode.Attributes["code"].InnerText;
			int code = int.Parse(str);
			// Only 304 counts as a successful logout, and on success message is left untouched.
			if (code != 304)
			{
				message = statusnode.InnerText;
				return false;
			}
			return true; 
		}

		public static bool ParsUploadResponse(string retxml, ref string message) 
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml( retxml.Trim() ) ;
			XmlNode Node = xmlDoc.SelectSingleNode("root/status");
			string str = Node.Attributes["code"].InnerText;
			int code = int.Parse(str);
			if (code == 600)
			{
				// Upload success is code 600 only; message is cleared so that the caller's earlier
				// value does not remain.
				message = string.Empty;
			}
			else
			{
				message = Node.InnerText;
				return false;
			}
			return true; 
		}
	}
}
