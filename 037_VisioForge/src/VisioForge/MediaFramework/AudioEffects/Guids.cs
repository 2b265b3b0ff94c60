#pragma warning disable 1591

namespace VisioForge.MediaFramework.AudioEffects
{
    /// <summary>
    /// Const members are compiled into each calling assembly, so changing an IID string means
    /// rebuilding those callers as well.
    /// </summary>
    public static class Guids
    {
        #region IID

        /// <summary>
        /// These are const strings rather than Guid values because attribute arguments, such as a
        /// GuidAttribute on an interface, must be compile-time constants, and a Guid can never be
        /// const.
        /// </summary>
        public const string IID_IDCAmplify = "3FB0116F-52EE-4286-BF3A-65C0055EAA45";
        public const string IID_IDCBandPass = "0D608545-CEAE-4E19-A6B4-CE516D415C71";
        public const string IID_IDCChannelOrder = "567017E8-EBC3-444A-BAAC-7BEA3841EF2E";
        public const string IID_IDCCompressor = "E93CF724-B897-4A50-825B-AC8FFDCA937B";
        public const string IID_IDCDownMix = "9496B84F-BC7B-4230-889D-1ADCC790D237";
        public const string IID_IDCDynamicAmplify = "0B60A7EC-A76F-4526-AE29-FF1FD8EA7DC3";
        public const string IID_IDCEchoDelay = "F5803607-1B25-422C-B55A-22305FC40C37";
        public const string IID_IDCEqualizer = "14D4A709-77ED-459B-B1E9-E4E4C84261BD";
        public const string IID_IDCFlanger = "EB6F78D4-A20D-4115-8924-89A3571DD587";
        public const string IID_IDCHighPass = "614F092A-50E0-4BEF-9CD3-B390EB5958A8";
        public const string IID_IDCLowPass = "FCAE49B0-005F-4F21-8B7F-555AB3196073";
        public const string IID_IDCNotch = "35D3996E-A312-4A8D-BEBA-05A26DBB2F34";
        /// <summary>
        /// This is the non-DMO parametric equalizer, paired by name with DCFilterType.ParametricEQ
        /// = 29, and distinct from IID_IDCDMOParamEQ further down.
        /// </summary>
        public const string IID_IDCParametricEQ = "A51C1B92-5C17-40FB-A1E2-685F329D97CF";
        public const string IID_IDCPhaseInvert = "0102BF81-AEFC-4ACC-9135-DAF0669151BD";
        public const string IID_IDCPhaser = "0CFA4706-977A-4B8C-B12F-DDB29B873C3F";
        public const string IID_IDCPitchScale = "3484EA9C-4598-469C-9EDB-4AEF85D835A8";
        public const string IID_IDCPitchShift = "96979014-AD4E-49F9-A9DE-3BD3A55A4454";
        public const string IID_IDCSound3D = "E83F7666-DD0A-4358-A0F0-75E1B8F52062";
        public const string IID_IDCTempo = "E25E423C-866D-49CD-B950-CE12A17ED26D";
        public const string IID_IDCTrebleEnhancer = "45694F89-26E6-48EC-B2CD-22D7E74BD1C3";
        public const string IID_IDCTrueBass = "74EB17C2-ED23-4175-B5B7-26395030BF5D";

        // DMO
        public const string IID_IDCDMOChorus = "2F99E23A-5D6E-4B51-8269-49C46ADC745C";
        /// <summary>
        /// The DMO interface ids line up by name with the DirectSound class ids below, for example
        /// DMOEcho with GUID_DSFX_STANDARD_ECHO.
        /// </summary>
        public const string IID_IDCDMOCompressor = "A5BA9E24-E017-48D2-9446-E42E5E1C9DCB";
        public const string IID_IDCDMODistortion = "A09AE606-B22B-4C1B-8ACF-45285BC30925";
        public const string IID_IDCDMOEcho = "22F654FD-7829-4BB8-9380-14EC6279D6D8";
        public const string IID_IDCDMOFlanger = "50CEC6C5-0A67-4BBA-BEC5-A59D86DFC12B";
        public const string IID_IDCDMOGargle = "0F5FDB37-E3EA-4556-98E4-790345E28D8D";
        public const string IID_IDCDMOI3DL2Reverb = "22D00724-2D31-47E8-A5C4-3FF732224C9B";
        public const string IID_IDCDMOParamEQ = "414E947F-0327-4D2F-B3CC-5AAEAB8EC4F2";
        public const string IID_IDCDMOWavesReverb = "CB0809E2-8436-475A-B37E-F21BACDD5014";

        #endregion

        // Class ids of the standard DirectSound effect DMOs (dsound.h), which the DSP.DirectSound effects create.
        public static readonly System.Guid GUID_DSFX_STANDARD_GARGLE = new System.Guid("DAFD8210-5711-4B91-9FE3-F75B7AE279BF");
        /// <summary>
        /// These static readonly fields are parsed once when the type initializes. If a literal
        /// could not be parsed, the failure would surface as a TypeInitializationException on first
        /// use.
        /// </summary>
        public static readonly System.Guid GUID_DSFX_STANDARD_CHORUS = new System.Guid("EFE6629C-81F7-4281-BD91-C9D604A95AF6");
        public static readonly System.Guid GUID_DSFX_STANDARD_FLANGER = new System.Guid("EFCA3D92-DFD8-4672-A603-7420894BAD98");
        public static readonly System.Guid GUID_DSFX_STANDARD_ECHO = new System.Guid("EF3E932C-D40B-4F51-8CCF-3F98F1B29D5D");
        public static readonly System.Guid GUID_DSFX_STANDARD_DISTORTION = new System.Guid("EF114C90-CD1D-484E-96E5-09CFAF912A21");
        public static readonly System.Guid GUID_DSFX_STANDARD_COMPRESSOR = new System.Guid("EF011F79-4000-406D-87AF-BFFB3FC39D57");
        public static readonly System.Guid GUID_DSFX_STANDARD_PARAMEQ = new System.Guid("120CED89-3BF4-4173-A132-3CB406CF3231");
        public static readonly System.Guid GUID_DSFX_STANDARD_I3DL2REVERB = new System.Guid("EF985E71-D5C7-42D4-BA4D-2D073E2E96F4");
        /// <summary>
        /// Unlike the others, this name has no STANDARD part. It pairs with IID_IDCDMOWavesReverb
        /// and with DCFilterType.DMOWavesReverb = 28.
        /// </summary>
        public static readonly System.Guid GUID_DSFX_WAVES_REVERB = new System.Guid("87FC0268-9A55-4360-95AA-004A1D9DE26C");
    }
}
