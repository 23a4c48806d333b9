using System;
using UnityEngine;

namespace Assets.Scripts.Data.DataTypes
{
    /// <summary>
    /// A position that can be saved in progress; converts back to a Vector3.
    /// </summary>
    [Serializable]
    public class Vector3Serialize
    {
        public float x;
        public float y;
        public float z;

        public Vector3Serialize(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3 ToVector3()
        {
            return new Vector3(x, y, z);
        }
    }
}
