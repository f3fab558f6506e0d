namespace Brimeto.Ssi.Samples.SampleAppCE.Properties
{
    /// <summary>
    ///     A strongly-typed resource class for looking up the program's resources.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("Brimeto.Ssi.Samples.SampleAppCE.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap BrimetoBitmap
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BrimetoBitmap"); }
        }
    }
}
