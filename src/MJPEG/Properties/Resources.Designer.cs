namespace MJPEG.Properties
{
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The images of Resources.resx, embedded as MJPEG.Properties.Resources.resources.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("MJPEG.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap About
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("About", resourceCulture);
            }
        }

        internal static Bitmap IXVIVAN2
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("IXVIVAN2", resourceCulture);
            }
        }
    }
}
