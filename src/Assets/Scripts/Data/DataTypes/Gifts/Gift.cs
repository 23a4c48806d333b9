/*
 * Serializable record of one gift, made of an integer ID, a float value and its GiftState, all set
 * once by the constructor.
 */
using Assets.Scripts.Data.Enums;
using System;
using UnityEngine;

namespace Assets.Scripts.Data.DataTypes.Gifts
{
    [Serializable]
    public class Gift
    {
        public int ID;
        public float GiftValue;
        public GiftState GiftState;

        public Gift(int id, float giftValue, GiftState giftState)
        {
            ID = id;
            GiftValue = giftValue;
            GiftState = giftState;
        }
    }
}
