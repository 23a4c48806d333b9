/*
 * Body part type with no fields of its own; both constructors only forward their arguments to the
 * base.
 */
using System;

namespace Assets.Scripts.Data.DataTypes.BodyParts
{
    [Serializable]
    public class Body : BodyPart
    {
        public Body(string name, string path, bool isOpened, bool isEqiped) : base(name, path, isOpened, isEqiped)
        {
        }
        public Body(BodyPart bodyPart) : base(bodyPart)
        {
        }
    }
}
