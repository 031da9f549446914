using System.Drawing;

namespace DrareNex.Properties
{
    internal static class Resources
    {
        internal static Icon TrayIcon
        {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("DrareNex.Properties.TrayIcon.ico")); }
        }
    }
}
