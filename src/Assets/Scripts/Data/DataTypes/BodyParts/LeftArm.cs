/*
 * Body part referenced by Arms, with no extra fields and no copy constructor.
 */
using System;

namespace Assets.Scripts.Data.DataTypes.BodyParts
{
    [Serializable]
    public class LeftArm : BodyPart
    {
        public LeftArm(string name, string path, bool isOpened, bool isEqiped) : base(name, path, isOpened, isEqiped)
        {
        }
    }
}
