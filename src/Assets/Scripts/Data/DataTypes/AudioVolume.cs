/*
 * Value type pairing a sound level with a music level, so assigning it copies both floats.
 */
namespace Assets.Scripts.Data.DataTypes
{
    public struct AudioVolume
    {
        public float Sound;
        public float Music;

        public AudioVolume(float sound, float music)
        {
            Sound = sound;
            Music = music;
        }
    }
}
