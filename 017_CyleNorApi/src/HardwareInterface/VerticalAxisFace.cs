namespace CyleNor.Api.HardwareInterface
{
    /// <summary>
    /// Face numbers with aliases; there is no 0 member, so default(VerticalAxisFace) is unnamed.
    /// </summary>
    public enum VerticalAxisFace : int
    {
        One = 1,
        
        Two = 2,

        /// <summary>
        /// Face1 and Face2 equal One and Two, so they compare equal to them.
        /// </summary>
        Face1 = One,

        Face2 = Two
    }
}
