/*
 * Runs a grep over a folder in a window built on ScannerAppBaseForm. The constructor sets up a
 * GrepEngine, stores it in m_engine and calls SetupEngine. Scan clears the list, runs DoGrep and
 * then queues the stats dialog. The engine reports each matching line through OnLineMatch, which
 * adds it to the results list on the window thread. Main takes the folder, the pattern and one or
 * more include patterns from the command line.
 */
namespace Shell.NET.Example
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Shell.NET.Core.Engines;
    using Shell.NET.Core.Forms;

    /// <summary>
    /// A grep window: Search lists the lines that match the pattern in the files of the folder
    /// that match the include patterns, then shows how many files were scanned.
    /// </summary>
    public class GrepForm : ScannerAppBaseForm
    {
        public GrepForm(string folder, string pattern, string[] includes)
        {
            Text = "Grep " + pattern;
            m_listResults.Columns.Add("File", 300);
            m_listResults.Columns.Add("Line", 50);
            m_listResults.Columns.Add("Text", 260);

            GrepEngine grep = new GrepEngine();
            grep.Pattern = pattern;
            grep.BaseDirectory = folder;
            grep.Includes.AddRange(includes);
            grep.OnLineMatch += new GrepEngine.LineMatch(OnLineMatch);
            m_engine = grep;
            SetupEngine();
        }

        protected override void Scan()
        {
            // The list is a control, so the clear goes through OnWindowThread, and results from an
            // earlier search are removed before DoGrep reports new ones.
            OnWindowThread(m_listResults.Items.Clear);
            ((GrepEngine)m_engine).DoGrep();
            // BeginInvoke queues ShowStats on the window's thread and returns at once, so the
            // modal dialog opens only after DoGrep has finished, and shows the final
            // StatTotalFiles.
            BeginInvoke(new MethodInvoker(ShowStats));
        }

        private void OnLineMatch(string fname, int lineno, string line)
        {
            // The item is built on the calling thread; only the Add is passed to the window
            // thread. The line number is formatted with the invariant culture, so its text does
            // not follow the culture chosen in Options.
            ListViewItem item = new ListViewItem(new string[] { fname, lineno.ToString(CultureInfo.InvariantCulture), line });
            OnWindowThread(delegate { m_listResults.Items.Add(item); });
        }

        private void ShowStats()
        {
            using (GrepStatsForm stats = new GrepStatsForm(m_engine.StatTotalFiles))
                stats.ShowDialog(this);
        }

        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: GrepExample.exe folder pattern include...");
                return;
            }
            Application.Run(new GrepForm(args[0], args[1], args.Skip(2).ToArray()));
        }
    }

    public class GrepStatsForm : StatsBaseForm
    {
        public GrepStatsForm(int files)
        {
            Text = "Grep";
            m_txtFilesCount.Text = files.ToString(CultureInfo.InvariantCulture);
        }
    }
}
