/*
 * Arms is a body part that also holds a left and a right arm part; its copy constructor assigns
 * the source's two arm references rather than cloning them.
 */
using System;

namespace Assets.Scripts.Data.DataTypes.BodyParts
{
    [Serializable]
    public class Arms : BodyPart
    {
        public LeftArm LeftArm;
        public RightArm RightArm;

        public Arms(string name, string path, bool isOpened, bool isEqiped, LeftArm leftArm, RightArm rightArm) : base(name, path, isOpened, isEqiped)
        {
            LeftArm = leftArm;
            RightArm = rightArm;
        }

        public Arms(Arms bodyPart) : base(bodyPart)
        {
            LeftArm = bodyPart.LeftArm;
            RightArm = bodyPart.RightArm;
        }
    }
}
