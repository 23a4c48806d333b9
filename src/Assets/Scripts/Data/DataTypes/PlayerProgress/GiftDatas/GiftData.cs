/*
 * Serializable gift progress made of a RecieveData string, a CurrentDay counter and a Gift list;
 * the constructor keeps the caller's list reference, so edits to that list show here too.
 */
using Assets.Scripts.Data.DataTypes.Gifts;
using Assets.Scripts.Data.Enums;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Scripts.Data.DataTypes.PlayerProgress.GiftDatas
{
    [Serializable]
    public class GiftData
    {
        public string RecieveData;
        public int CurrentDay;
        public List<Gift> Gifts;

        public GiftData(string recieveData, List<Gift> gifts, int currentDay)
        {
            RecieveData = recieveData;
            Gifts = gifts;
            CurrentDay = currentDay;
        }
    }
}
