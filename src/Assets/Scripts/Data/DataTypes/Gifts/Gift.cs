using Assets.Scripts.Data.Enums;
using System;
using UnityEngine;

namespace Assets.Scripts.Data.DataTypes.Gifts
{
    /// <summary>
    /// One daily gift; GiftState tracks it moving from Closed to Received.
    /// </summary>
    [Serializable]
    public class Gift
    {
        public int ID;
        public float GiftValue;
        public GiftState GiftState;

        public Gift(int Id, float giftValue, GiftState giftState)
        {
            ID = Id;
            GiftValue = giftValue;
            GiftState = giftState;
        }
    }
}
