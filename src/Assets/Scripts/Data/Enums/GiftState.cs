/*
 * Three states a Gift can hold; Closed comes first, so it is the default value zero.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Data.Enums
{
    [Serializable]
    public enum GiftState
    {
        Closed,
        Opened,
        Recieved,
    }
}
