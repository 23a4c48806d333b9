/*
 * Body part referenced by Legs, adding no fields and offering only the four-value constructor.
 */
using System;

namespace Assets.Scripts.Data.DataTypes.BodyParts
{
    [Serializable]
    public class LeftLeg : BodyPart
    {
        public LeftLeg(string name, string path, bool isOpened, bool isEqiped) : base(name, path, isOpened, isEqiped)
        {
        }
    }
}
