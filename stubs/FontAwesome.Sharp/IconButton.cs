// Stand-in for the FontAwesome.Sharp package, which NuGet does not serve here: only the members
// RalveNex uses. There is no icon font, so an IconButton keeps its icon settings and shows its text.
using System.Drawing;
using System.Windows.Forms;

namespace FontAwesome.Sharp
{
    public enum IconChar { Xmark, Clipboard, X, Rotate, Plug }

    public enum IconFont { Auto }

    public class IconButton : Button
    {
        public IconChar IconChar { get; set; }
        public Color IconColor { get; set; }
        public IconFont IconFont { get; set; }
        public int IconSize { get; set; }
    }
}
