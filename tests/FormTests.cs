/*
 * Drives the scanner window end to end: a GrepForm subclass wires a GrepEngine into
 * ScannerAppBaseForm, the tests press its Search and Stop buttons, and WaitFor polls the window's
 * state while pumping messages so that work posted to the window thread gets done. Gate is a
 * signal the subclass waits on for each named file, so a test can freeze a scan at a known file
 * before pressing Stop. The last test checks the statistics dialog on its own.
 */
namespace Shell.NET.Core.Tests
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using LR.IO;
    using LR.Windows.Forms.Specialized;
    using Shell.NET.Core.Engines;
    using Shell.NET.Core.Forms;
    using Xunit;

    public class FormTests
    {
        /// <summary>
        /// A grep window, derived as a tool program derives it, that lets no thread but its own
        /// touch its controls; Gate holds the scan at a file.
        /// </summary>
        private class GrepForm : ScannerAppBaseForm
        {
            /// <summary>
            /// Starts set, so scans run freely; a test resets it to hold the scan in
            /// OnProcessingFile and sets it again to let the scan go on.
            /// </summary>
            public readonly ManualResetEventSlim Gate = new ManualResetEventSlim(true);
            /// <summary>
            /// Volatile because the tests poll it through WaitFor.
            /// </summary>
            public volatile int Scans;
            public int Errors;

            public GrepForm(string dir, params string[] includes)
            {
                // With this on, WinForms throws when a control is used from a thread other than
                // the one that created it, so any such access in the base form fails the test.
                Control.CheckForIllegalCrossThreadCalls = true;
                GrepEngine grep = new GrepEngine();
                grep.Pattern = "foo";
                grep.BaseDirectory = dir;
                grep.Includes.AddRange(includes);
                // Each match goes through OnWindowThread instead of being added to the list
                // directly.
                grep.OnLineMatch += (f, n, l) => OnWindowThread(() => m_listResults.Items.Add(l));
                m_engine = grep;
                SetupEngine();
                Show();
            }

            public int Results
            {
                get { return m_listResults.Items.Count; }
            }

            public bool Done
            {
                // Both the scan's end and an emptied current-file label are required, so a test
                // cannot pass in the moment between the two.
                get { return !Scanning && m_lblCurrentFile.Text == ""; }
            }

            public string CurrentFile
            {
                get { return m_lblCurrentFile.Text; }
            }

            public void Click(bool stop)
            {
                (stop ? (Button)m_btnStop : m_btnSearch).PerformClick();
            }

            protected override void Scan()
            {
                Scans++;
                ((GrepEngine)m_engine).DoGrep();
            }

            protected override void OnProcessingFile(string fname)
            {
                // The base call comes first, so CurrentFile already names the file while the scan
                // waits at Gate; an empty name never waits.
                base.OnProcessingFile(fname);
                if (fname != "")
                    Gate.Wait();
            }

            /// <summary>
            /// Answers No, as the user does to the question whether to go on.
            /// </summary>
            protected override void OnFileError(string fname, FileException e, ref bool abort)
            {
                // Setting abort as well as ScanStopped ends the scan at the first failing file.
                Errors++;
                ScanStopped = true;
                abort = true;
            }
        }

        private static void WaitFor(Func<bool> done)
        {
            // Runs at most 500 rounds of 10 ms, about five seconds, each pumping the message queue
            // so posted updates reach the controls; the assert after the loop checks once more.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        [Fact]
        public void SearchListsMatchesOnceThenClearsCurrentFile()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("a.txt", "foo\nbar\nfoo\n");
                dir.Write("b.txt", "foo\n");
                using (GrepForm form = new GrepForm(dir.Root, "*.txt"))
                {
                    form.Click(false);
                    form.Click(false);
                    WaitFor(() => form.Scans == 1 && form.Done);
                    Assert.Equal(3, form.Results);
                }
            }
        }

        [Fact]
        public void StopEndsScanAndSearchScansAgain()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("a.txt", "foo\n");
                dir.Write("b.txt", "foo\n");
                using (GrepForm form = new GrepForm(dir.Root, "*.txt"))
                {
                    // With Gate reset the scan halts at a.txt; Stop is pressed there, then Gate is
                    // released, and only a.txt's one match is listed.
                    form.Gate.Reset();
                    form.Click(false);
                    WaitFor(() => form.CurrentFile.EndsWith("a.txt"));
                    form.Click(true);
                    form.Gate.Set();
                    WaitFor(() => form.Done);
                    Assert.Equal(1, form.Results);

                    // A new search does not clear the list: the second scan adds both files'
                    // matches to the one left over, giving 1 + 2 = 3.
                    form.Click(false);
                    WaitFor(() => form.Scans == 2 && form.Done);
                    Assert.Equal(3, form.Results);
                }
            }
        }

        [Fact]
        public void FileErrorAnsweredNoEndsScanQuietly()
        {
            using (TempDir dir = new TempDir())
            {
                dir.Write("a.txt", "foo\n");
                // missing.txt comes first, so its error stops the scan before a.txt is read: one
                // error, no results.
                using (GrepForm form = new GrepForm(dir.Root, "missing.txt", "a.txt"))
                {
                    form.Click(false);
                    WaitFor(() => form.Scans == 1 && form.Done);
                    Assert.Equal(1, form.Errors);
                    Assert.Equal(0, form.Results);
                }
            }
        }

        [Fact]
        public void StatsDialogShowsPictureAndOkCloses()
        {
            StatsBaseForm stats = new StatsBaseForm();
            Assert.NotNull(stats.Controls.OfType<PictureBox>().Single().Image);
            stats.Show();
            // A form shown with Show is disposed when it closes, so IsDisposed shows the OK button
            // closed the dialog.
            stats.Controls.OfType<OkButton>().Single().PerformClick();
            Assert.True(stats.IsDisposed);
        }
    }
}
