using System.Drawing;
using System.Resources;

namespace MyVocabulary.Properties
{
    /// <summary>
    /// The images of Properties/Resources.resx that the Vocabulary window's toolbar and menu show.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager(typeof(Resources));

        internal static Bitmap Sort
        {
            get { return (Bitmap)resourceManager.GetObject("Sort"); }
        }

        internal static Bitmap SortDesc
        {
            get { return (Bitmap)resourceManager.GetObject("SortDesc"); }
        }

        internal static Bitmap Search
        {
            get { return (Bitmap)resourceManager.GetObject("Search"); }
        }
    }
}
