using System.Drawing;
using System.Resources;

namespace Zalnetor.Upgrader.Properties
{
    /// <summary>Strongly typed access to Properties/Resources.resx.</summary>
    internal class Resources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("Zalnetor.Upgrader.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap Header { get { return (Bitmap)resourceMan.GetObject("Header"); } }

        internal static Bitmap refresh4 { get { return (Bitmap)resourceMan.GetObject("refresh4"); } }

        internal static Bitmap Footer { get { return (Bitmap)resourceMan.GetObject("Footer"); } }
    }
}
