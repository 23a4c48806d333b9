/*
 * Serializable class of sound, music and sensitivity floats; unlike the AudioVolume struct,
 * assigning it shares one instance rather than copying it.
 */
using System;

namespace Assets.Scripts.Data.DataTypes
{
    [Serializable]
    public class SettingsData
    {
        public float Sound;
        public float Music;
        public float Sensitivity;
        
        public SettingsData(float sound, float music, float sensitivity)
        {
            Sound = sound;
            Music = music;
            Sensitivity = sensitivity;
        }
    }
}
