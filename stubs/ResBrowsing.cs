// Stands in for the maker's library LR, which can't be had: browses the resources of a .resx or a
// compiled .resources file.
namespace LR.Tools.ResBrowsing
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using LR.Drawing;

    public class ResourceBrowserEntry
    {
        public Type Type;
        /// <summary>
        /// An icon is given as an IconImage, any other value as read.
        /// </summary>
        public object Value;

        public ResourceBrowserEntry(object value)
        {
            Type  = value == null ? null : value.GetType();
            Value = value is Icon ? new IconImage((Icon)value) : value;
        }
    }

    public class ResourceBrowser
    {
        public delegate void ResourceFoundEventHandler(ResourceBrowser browser, string name, int level, ResourceBrowserEntry entry);
        public event ResourceFoundEventHandler ResourceFound;

        /// <summary>
        /// Kept for callers; .resx and .resources files hold no further embedded resource files.
        /// </summary>
        public bool BrowseEmbedded;

        /// <summary>
        /// A browser for a .resx or a .resources file, null for any other file.
        /// </summary>
        public static ResourceBrowser GetInstance(string fname)
        {
            string ext = Path.GetExtension(fname).ToLowerInvariant();
            return ext == ".resx" || ext == ".resources" ? new ResourceBrowser() : null;
        }

        /// <summary>
        /// Raises ResourceFound once for each resource of the file.
        /// </summary>
        public void Browse(string fname)
        {
            IResourceReader reader;
            if (Path.GetExtension(fname).ToLowerInvariant() == ".resx")
                reader = new System.Resources.ResXResourceReader(fname);
            else
                reader = new ResourceReader(fname);

            using (reader)
            {
                foreach (DictionaryEntry resource in reader)
                    if (ResourceFound != null)
                        ResourceFound(this, (string)resource.Key, 0, new ResourceBrowserEntry(resource.Value));
            }
        }
    }
}
