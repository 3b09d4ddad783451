/*
 * Holds ad placement values, a gravity code and four edge offsets, and joins them into one
 * delimited string in the fixed order gravity, left, top, right, bottom. Subclasses extend the
 * string by overriding Join.
 */
using System.Text;

namespace NendUnityPlugin.Layout
{
    internal class NendAdDefaultLayoutParams
    {
        internal int gravity = 0;
        internal float left = 0.0f;
        internal float top = 0.0f;
        internal float right = 0.0f;
        internal float bottom = 0.0f;

        /// <summary>
        /// With delimiter "," and only gravity 5 and top 10 set, the result is "5,0,10,0,0"; the
        /// float values are formatted with the current culture.
        /// </summary>
        internal virtual string Join(string delimiter)
        {
            StringBuilder buf = new StringBuilder();
            buf.Append(gravity);
            buf.Append(delimiter);
            buf.Append(left);
            buf.Append(delimiter);
            buf.Append(top);
            buf.Append(delimiter);
            buf.Append(right);
            buf.Append(delimiter);
            buf.Append(bottom);

            return buf.ToString();
        }
    }
}
