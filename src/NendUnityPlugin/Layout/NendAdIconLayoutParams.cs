/*
 * Extends the default layout string with icon settings: size, the space and title flags, and the
 * title color text.
 */
using System.Text;

namespace NendUnityPlugin.Layout
{
    internal class NendAdIconLayoutParams : NendAdDefaultLayoutParams
    {
        internal int size = 0;
        internal bool isSpaceEnabled = true;
        internal bool isTitleVisible = true;
        internal string titleColor = "#000000";

        /// <summary>
        /// The icon fields follow the five base values, so with all defaults and delimiter "," the
        /// result is "0,0,0,0,0,0,true,true,#000000".
        /// </summary>
        internal override string Join(string delimiter)
        {
            StringBuilder buf = new StringBuilder(base.Join(delimiter));
            buf.Append(delimiter);
            buf.Append(this.size);
            buf.Append(delimiter);
            // The flags are written out as lowercase text because bool's own ToString gives "True"
            // and "False".
            buf.Append(this.isSpaceEnabled ? "true" : "false");
            buf.Append(delimiter);
            buf.Append(this.isTitleVisible ? "true" : "false");
            buf.Append(delimiter);
            buf.Append(this.titleColor);

            return buf.ToString();
        }
    }
}
