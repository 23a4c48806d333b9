/*
 * Serializable holder for the player's money, stored as a float.
 */
using System;

namespace Assets.Scripts.Data.DataTypes
{
    [Serializable]
    public class BankData
    {
        public float Money;

        public BankData(float value) 
        {
            Money = value;
        }
    }
}
