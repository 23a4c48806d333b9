/*
 * Shop entry pairing a body part with a price and an icon; the constructor leaves IsSelect at its
 * default of false.
 */
using Assets.Scripts.Data.DataTypes;
using System;
using UnityEngine;

namespace Assets.Scripts.Data.ShopData
{
    [Serializable]
    public class ShopItem
    {
        public BodyPart BodyPart;
        public float Price;
        public Sprite Icon;
        public bool IsSelect;


        public ShopItem(BodyPart bodyPart, float price, Sprite icon)
        {
            BodyPart = bodyPart;
            Price = price;
            Icon = icon;
        }
    }
}
