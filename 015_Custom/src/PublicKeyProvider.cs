/*
 * Holds one fixed RSA public key as an XML RSAKeyValue string, with a modulus and an exponent,
 * exposed through a read-only property that returns the same constant on every read.
 */
using System.Reflection;

[Obfuscation(Feature = "renaming", Exclude = false)]
internal static class PublicKeyProvider
{
	[Obfuscation(Feature = "renaming", Exclude = false)]
	internal static string PublicKeyXml =>
		"<RSAKeyValue><Modulus>uiP8EqmuX2BDkmSE/UsliJ9yHeISrH9Y06nT5KEPuqPicl7YJPJF+NyJdIKZjlM2tSFonbogKskfo56MfIr3XxVJ1ABCJUMaxmX7glIRawfwLSS+6ckIU+T96hcIeRTBErD+RPpEWF0Flnkw/xeHDdtC4d4+ILZPg1qMKQNmPmxsPeAuW4h7dsm2MncOkV8VAV9OFVWBHxV7tEfR3PWThvvU1e21UkQ53B2cZr0GnKVJlnYkozotB+c4Aqf4C5MR/ZH8/lXNC/M6fcB+xbn2BB8W+zH8Taq2zjj9cGK0bKcTU/XFGoJ4YfDulH/dbDVwjiRwDbtWmatIqvAUyWB82Q==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
}
