/*
 * Plays a sound chosen by SoundType.
 */
namespace Falcon.Core.Interfaces
{
    public interface IPlaySound
    {
        void PlaySound(SoundType soundType);
    }

    public enum SoundType
    {
        Measurement,
        Camera,
        /// <summary>
        /// Alias of Camera, value 1.
        /// </summary>
        CameraShutter = Camera
    }
}
