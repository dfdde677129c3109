// Stands in for the maker's library LR, which can't be had: the text helpers that the engines call.
namespace LR
{
    using System;
    using System.Text;

    public class TextUtil
    {
        /// <summary>
        /// Each tab becomes the spaces that reach the next tab stop, one every tabSize columns.
        /// </summary>
        public static string TabsToSpaces(string line, int tabSize)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in line)
            {
                if (c == '\t')
                    sb.Append(' ', tabSize - sb.Length % tabSize);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A run of two or more spaces that ends on a tab stop becomes one tab.
        /// </summary>
        public static string SpacesToTabs(string line, int tabSize)
        {
            string expanded = TabsToSpaces(line, tabSize);
            StringBuilder sb = new StringBuilder();
            for (int start = 0; start < expanded.Length; start += tabSize)
            {
                string column = expanded.Substring(start, Math.Min(tabSize, expanded.Length - start));
                string kept = column.TrimEnd(' ');
                if (column.Length == tabSize && column.Length - kept.Length > 1)
                    sb.Append(kept).Append('\t');
                else
                    sb.Append(column);
            }
            return sb.ToString();
        }
    }

}

namespace LR.Text
{
    public class LineCompare
    {
        /// <summary>
        /// A null line (its file has ended) equals only another null line.
        /// </summary>
        public virtual bool SameLine(string line1, string line2)
        {
            return line1 == line2;
        }
    }
}
