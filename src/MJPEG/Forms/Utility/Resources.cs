namespace MJPEG.Forms.Utility
{
    using System.Resources;

    /// <summary>
    /// The main window's status texts, from Resources.resx embedded as
    /// MJPEG.Forms.Utility.Resources.resources.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan = new ResourceManager("MJPEG.Forms.Utility.Resources", typeof(Resources).Assembly);

        internal static string CheckOn
        {
            get { return resourceMan.GetString("CheckOn"); }
        }

        internal static string ViewWhileRecording
        {
            get { return resourceMan.GetString("ViewWhileRecording"); }
        }
    }
}
