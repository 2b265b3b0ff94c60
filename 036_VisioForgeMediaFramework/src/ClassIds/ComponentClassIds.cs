/*
 * Holds thirty string constants, each written as a GUID in the hyphenated 8-4-4-4-12 hexadecimal
 * form with uppercase letters and no braces. The class has no logic; it only gives these fixed
 * texts names that other code can refer to.
 */
namespace ClassIds
{
	/// <summary>
	/// The class is internal, so only this assembly can see it. Because the members are const, the
	/// compiler copies each value into every place that uses it, so a changed value reaches only
	/// the using code that is rebuilt.
	/// </summary>
	internal static class ComponentClassIds
    {
		/// <summary>
		/// Names run from ClassId01 to ClassId30 with a two-digit suffix. The suffix says nothing
		/// about the value, and no two values repeat.
		/// </summary>
		public const string ClassId01 = "3FB0116F-52EE-4286-BF3A-65C0055EAA45";

		public const string ClassId02 = "0D608545-CEAE-4E19-A6B4-CE516D415C71";

		public const string ClassId03 = "567017E8-EBC3-444A-BAAC-7BEA3841EF2E";

		public const string ClassId04 = "E93CF724-B897-4A50-825B-AC8FFDCA937B";

		public const string ClassId05 = "9496B84F-BC7B-4230-889D-1ADCC790D237";

		public const string ClassId06 = "0B60A7EC-A76F-4526-AE29-FF1FD8EA7DC3";

		public const string ClassId07 = "F5803607-1B25-422C-B55A-22305FC40C37";

		public const string ClassId08 = "14D4A709-77ED-459B-B1E9-E4E4C84261BD";

		public const string ClassId09 = "EB6F78D4-A20D-4115-8924-89A3571DD587";

		public const string ClassId10 = "614F092A-50E0-4BEF-9CD3-B390EB5958A8";

		public const string ClassId11 = "FCAE49B0-005F-4F21-8B7F-555AB3196073";

		public const string ClassId12 = "35D3996E-A312-4A8D-BEBA-05A26DBB2F34";

		public const string ClassId13 = "A51C1B92-5C17-40FB-A1E2-685F329D97CF";

		public const string ClassId14 = "0102BF81-AEFC-4ACC-9135-DAF0669151BD";

		public const string ClassId15 = "0CFA4706-977A-4B8C-B12F-DDB29B873C3F";

		public const string ClassId16 = "3484EA9C-4598-469C-9EDB-4AEF85D835A8";

		public const string ClassId17 = "96979014-AD4E-49F9-A9DE-3BD3A55A4454";

		public const string ClassId18 = "E83F7666-DD0A-4358-A0F0-75E1B8F52062";

		public const string ClassId19 = "E25E423C-866D-49CD-B950-CE12A17ED26D";

		public const string ClassId20 = "45694F89-26E6-48EC-B2CD-22D7E74BD1C3";

		public const string ClassId21 = "74EB17C2-ED23-4175-B5B7-26395030BF5D";

		public const string ClassId22 = "2F99E23A-5D6E-4B51-8269-49C46ADC745C";

		public const string ClassId23 = "A5BA9E24-E017-48D2-9446-E42E5E1C9DCB";

		public const string ClassId24 = "A09AE606-B22B-4C1B-8ACF-45285BC30925";

		public const string ClassId25 = "22F654FD-7829-4BB8-9380-14EC6279D6D8";

		public const string ClassId26 = "50CEC6C5-0A67-4BBA-BEC5-A59D86DFC12B";

		public const string ClassId27 = "0F5FDB37-E3EA-4556-98E4-790345E28D8D";

		public const string ClassId28 = "22D00724-2D31-47E8-A5C4-3FF732224C9B";

		public const string ClassId29 = "414E947F-0327-4D2F-B3CC-5AAEAB8EC4F2";

		public const string ClassId30 = "CB0809E2-8436-475A-B37E-F21BACDD5014";
    }
}
