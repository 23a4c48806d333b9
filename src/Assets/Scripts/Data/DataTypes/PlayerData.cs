/*
 * Serializable player state holding movement speed, jump force and the body part set; new profiles
 * start with speed 2 and jump force 10.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Data.DataTypes
{
    [Serializable]
    public class PlayerData
    {
        public float Speed;
        public float JumpForce;

        public BodyPartsData BodyPartsData;

        public PlayerData(float speed, float jumpForce, BodyPartsData bodyPartsData)
        {
            Speed = speed;
            JumpForce = jumpForce;
            BodyPartsData = bodyPartsData;
        }
    }
}
