using System;

namespace VisioForge.MediaFramework.DSP.DirectSound
{
    /// <summary>
    /// Class ids of the standard DirectSound effect DMOs (dsound.h).
    /// </summary>
    public static class Guids
    {
        public static readonly Guid GUID_DSFX_STANDARD_GARGLE = new Guid("DAFD8210-5711-4B91-9FE3-F75B7AE279BF");

        public static readonly Guid GUID_DSFX_STANDARD_CHORUS = new Guid("EFE6629C-81F7-4281-BD91-C9D604A95AF6");

        public static readonly Guid GUID_DSFX_STANDARD_FLANGER = new Guid("EFCA3D92-DFD8-4672-A603-7420894BAD98");

        public static readonly Guid GUID_DSFX_STANDARD_ECHO = new Guid("EF3E932C-D40B-4F51-8CCF-3F98F1B29D5D");

        public static readonly Guid GUID_DSFX_STANDARD_DISTORTION = new Guid("EF114C90-CD1D-484E-96E5-09CFAF912A21");

        public static readonly Guid GUID_DSFX_STANDARD_COMPRESSOR = new Guid("EF011F79-4000-406D-87AF-BFFB3FC39D57");

        public static readonly Guid GUID_DSFX_STANDARD_PARAMEQ = new Guid("120CED89-3BF4-4173-A132-3CB406CF3231");

        public static readonly Guid GUID_DSFX_STANDARD_I3DL2REVERB = new Guid("EF985E71-D5C7-42D4-BA4D-2D073E2E96F4");

        public static readonly Guid GUID_DSFX_WAVES_REVERB = new Guid("87FC0268-9A55-4360-95AA-004A1D9DE26C");
    }
}
