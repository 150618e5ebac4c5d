namespace RalveNex.Properties
{
    internal static class Resources
    {
        private static readonly System.Resources.ResourceManager resourceManager =
            new System.Resources.ResourceManager("RalveNex.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap logo_dark => (Bitmap)resourceManager.GetObject("logo_dark");
    }
}
