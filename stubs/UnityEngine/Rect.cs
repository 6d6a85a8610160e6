/*
 * Stand-in for Unity's UnityEngine.Rect, which cannot be had here: a plain rectangle, enough for
 * the mod to find the type by name and for the stand-ins to pass it to Widgets.Label.
 */
namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
