// Stands in for the maker's library LR, which can't be had: the icon that resource browsing gives.
namespace LR.Drawing
{
    using System.Drawing;
    using System.IO;

    public class IconImage
    {
        private Icon m_icon;

        public IconImage(Icon icon)
        {
            m_icon = icon;
        }

        /// <summary>
        /// Writes the icon as an .ico file.
        /// </summary>
        public void Save(string fname)
        {
            using (FileStream stream = File.Create(fname))
                m_icon.Save(stream);
        }
    }
}
