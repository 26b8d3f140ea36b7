/*
 * Gives typed access to one bitmap of the assembly's embedded resources, looked up by name through
 * a single ResourceManager.
 */
namespace Drarotro.Wordpress.Extensibility.Properties
{
    /// <summary>
    /// Recursos do plug-in (Properties/Resources.resx).
    /// </summary>
    internal static class Resources
    {
        private static readonly System.Resources.ResourceManager Gestor = new System.Resources.ResourceManager("Drarotro.Wordpress.Extensibility.Properties.Resources", typeof(Resources).Assembly);

        internal static System.Drawing.Bitmap Melribex_XS => (System.Drawing.Bitmap)Gestor.GetObject("Melribex_XS");
    }
}
