/*
 * Data classes for the player's cosmetic parts. BodyPart is the shared base with a name, a path,
 * and opened and equipped flags, plus a copy constructor that LoadProgressState uses to build
 * progress parts from static assets. BodyPartsData keeps one equipped part per slot (hat, head,
 * body, arms, legs) and a list of opened parts per slot, and Hat is the concrete hat type.
 */
using Assets.Scripts.Data.DataTypes.BodyParts;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Data.DataTypes
{
    [Serializable]
    public abstract class BodyPart : IBodyPart
    {
        public string Name;
        public string Path;
        public bool IsOpened;
        public bool IsEquiped;

        public BodyPart(string name, string path, bool isOpened, bool isEqiped)
        {
            Name = name;
            Path = path;
            IsOpened = isOpened;
            IsEquiped = isEqiped;
        }

        /// <summary>
        /// Copies the four fields into a new instance, so flags later changed on the copy leave the
        /// source object unchanged.
        /// </summary>
        public BodyPart(BodyPart bodyPart)
        {
            Name = bodyPart.Name;
            Path = bodyPart.Path;
            IsOpened = bodyPart.IsOpened;
            IsEquiped = bodyPart.IsEquiped;
        }
    }

    [Serializable]
    public class BodyPartsData
    {
        public Hat EquipedHat;
        public Head EquipedHead;
        public Body EquipedBody;
        public Arms EquipedArms;
        public Legs EquipedLegs;

        public List<Hat> OpenedHatsList = new();
        public List<Head> OpenedHeadsList = new();
        public List<Body> OpenedBodiesList = new();
        public List<Arms> OpenedArmsList = new();
        public List<Legs> OpenedLegsList = new();

        public BodyPartsData(Hat hat, Head head, Body body, Arms arms, Legs legs)
        {
            EquipedHat = hat;
            EquipedHead = head;
            EquipedBody = body;
            EquipedArms = arms;
            EquipedLegs = legs;

            // Each opened list starts with one entry, which is the same instance as the equipped
            // part, so a change made through either reference shows in both.
            OpenedHatsList.Add(EquipedHat);
            OpenedHeadsList.Add(EquipedHead);
            OpenedBodiesList.Add(EquipedBody);
            OpenedArmsList.Add(EquipedArms);
            OpenedLegsList.Add(EquipedLegs);
        }
    }

    [Serializable]
    public class Hat : BodyPart
    {
        public Hat(string name, string path, bool isOpened, bool isEqiped) : base(name, path, isOpened, isEqiped)
        {
        }

        public Hat(BodyPart bodyPart) : base(bodyPart)
        {
        }
    }
}
