using System.Drawing;

namespace zgStart.Properties
{
    internal class Resources
    {
        internal static Bitmap top => new Bitmap(typeof(Resources), "top.png");
        internal static Icon ico => new Icon(typeof(Resources), "ico.ico");
        internal static Bitmap logo_title => new Bitmap(typeof(Resources), "logo_title.png");
        internal static Bitmap pc_cloud_loading => new Bitmap(typeof(Resources), "pc_cloud_loading.gif");
    }
}
