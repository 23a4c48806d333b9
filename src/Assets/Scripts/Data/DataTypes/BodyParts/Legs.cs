/*
 * Legs is a body part that also holds a left and a right leg part; copying through its second
 * constructor shares those two leg objects with the source.
 */
using System;

namespace Assets.Scripts.Data.DataTypes.BodyParts
{
    [Serializable]
    public class Legs : BodyPart
    {
        public LeftLeg LeftLeg;
        public RightLeg RightLeg;

        public Legs(string name, string path, bool isOpened, bool isEqiped, LeftLeg leftLeg, RightLeg rightLeg) : base(name, path, isOpened, isEqiped)
        {
            LeftLeg = leftLeg;
            RightLeg = rightLeg;
        }

        public Legs(Legs bodyPart) : base(bodyPart)
        {
            LeftLeg = bodyPart.LeftLeg;
            RightLeg = bodyPart.RightLeg;
        }
    }
}
