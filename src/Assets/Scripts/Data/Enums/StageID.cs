/*
 * Four stage values numbered 0 to 3 from Easy to Extremely; Easy is the default.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Data.Enums
{    
    [Serializable]
    public enum StageID
    {
        Easy,
        Medium,
        Hard,
        Extremely,
    }
}
