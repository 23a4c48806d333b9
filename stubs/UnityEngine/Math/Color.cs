// Engine stand-in: RGBA colour value type, written for the game's scripts; not Unity.
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        // Yellow as documented for the engine: (1, 0.92, 0.016, 1).
        public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
    }
}
