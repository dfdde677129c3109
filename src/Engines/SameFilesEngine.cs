/*
 * Compares files under one directory with their counterparts under another, either by text lines
 * or by raw bytes, and reports each pair through events and running totals. The directory overload
 * fills the inherited scanner and maps every listed name from dir1 to dir2 with
 * FileLib.ReplacePath. It then passes each pair to the two-file SameFiles, which picks
 * SameTextFiles or SameBinaryFiles by OptBinary and raises the identical or different event. Both
 * comparers call FileExist first, so a missing counterpart raises OnFileNotFound and also counts
 * as a difference.
 */
namespace Shell.NET.Core.Engines
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using LR;
    using LR.IO;
    using LR.Text;

    /// <summary>
    /// Compare the files of a directory with the files of the same relative name
    /// in another directory, line by line (text mode) or byte by byte (binary mode),
    /// and report identical, different and missing files.
    /// </summary>
    public class SameFilesEngine : ScanningEngine
    {
        // ----------------------------------------------------------------
        // attributes
        // ----------------------------------------------------------------
        public bool OptBinary;
        public bool OptReportSame;
        public bool OptReportDiff;
        public bool OptErrorCode;

        public event IdenticalFiles OnIdenticalFiles
        {
            add { m_eventIdenticalFiles += value; }
            remove { m_eventIdenticalFiles -= value; }
        }
        public event DifferentFiles OnDifferentFiles
        {
            add { m_eventDifferentFiles += value; }
            remove { m_eventDifferentFiles -= value; }
        }
        public event FileNotFound   OnFileNotFound
        {
            add { m_eventFileNotFound += value; }
            remove { m_eventFileNotFound -= value; }
        }
        private IdenticalFiles m_eventIdenticalFiles;
        private DifferentFiles m_eventDifferentFiles;
        private FileNotFound   m_eventFileNotFound;

        // Public attributes
        public LineCompare TextLineComparer = new LineCompare();

        // stats
        protected int m_statFilesDifferents;
        protected int m_statFilesIdenticals;
        // end
        
        // ============================================================
        // Construction
        // ============================================================
        /// <summary>
        /// constructor
        /// </summary>
        public SameFilesEngine()
        {
        }


        // ============================================================
        // Delegates used for Event Handlers
        // ============================================================
        public delegate void IdenticalFiles(string name1, string name2);
        public delegate void DifferentFiles(string name1, string name2);
        public delegate void FileNotFound  (string name);


        // Stats
        public int StatTotalDifferents
        {
            get { return m_statFilesDifferents; }
        }
        public int StatTotalIdenticals
        {
            get { return m_statFilesIdenticals; }
        }
        // end

        // ============================================================
        // Methods
        // ============================================================
        public bool SameFiles(string file1, string file2)
        {
            bool same;
            if (OptBinary)
                same = SameBinaryFiles(file1, file2);
            else
                same = SameTextFiles(file1, file2);

            if (same)
            {
                // The identical event is suppressed when OptReportDiff is set, and the different
                // event below is suppressed when OptReportSame is set. Each option therefore keeps
                // only the other kind of report.
                if(!OptReportDiff && m_eventIdenticalFiles != null)
                    m_eventIdenticalFiles(file1, file2);
            }
            else
            {
                if (!OptReportSame && m_eventDifferentFiles != null)
                    m_eventDifferentFiles(file1, file2);
            }
            return same;
        }

        public bool SameFiles(string dir1, string dir2, string filepattern)
        {
            return SameFiles(dir1, dir2, new string[] {filepattern});
        }

        public bool SameFiles(string dir1, string dir2, string[] files)
        {
            return SameFiles(dir1, dir2, files, 0);
        }

        /// <summary>
        /// first skips leading entries of files. With four entries and first 2, only files[2] and
        /// files[3] become include patterns.
        /// </summary>
        public bool SameFiles(string dir1, string dir2, string[] files, int first)
        {
            bool same = true;

            // Sets the scanner's base directly. Include patterns are added to any that are already
            // present.
            m_scanner.BaseDirectory = dir1;
            for (int i=first; i<files.Length; i++)
                m_scanner.Includes.Add(files[i]);

            // All three counters restart here, so the statistics describe only this call.
            m_statFilesCount = 0;
            m_statFilesDifferents = 0;
            m_statFilesIdenticals = 0;

            foreach(string fname in m_scanner.FileNames)
            {
                if (ScanStopped)
                    break;

                ForwardProcessingFile(fname);
                // The counterpart is the name under dir2 that ReplacePath derives from fname's
                // place under dir1.
                String path = FileLib.ReplacePath(fname, dir1, dir2);

                try {
                    if (!SameFiles(fname, path))
                    {
                        m_statFilesDifferents++;
                        // With OptErrorCode the first difference ends the scan and returns false.
                        // Later files are not compared, and the counters cover only what was seen
                        // up to that point.
                        if (OptErrorCode)
                            return false;
                        same = false;
                    }
                    else
                        m_statFilesIdenticals++;
                }
                catch (LR.IO.FileException e)
                {
                    // A pair that raised an error counts as neither identical nor different.
                    if (!ForwardFileError(fname, e))
                        throw new ScanAbortedException(e);
                }
            }

            return same;
        }

        public bool SameTextFiles(string file1, string file2)
        {
            if (!FileExist(file1, file2))
                return false;

            // The first reader is opened outside the try. If opening the second one throws, the
            // finally still closes the first.
            StreamReader reader1 = FileLib.OpenTextFileForRead(file1);
            StreamReader reader2 = null;
            bool same = true;
            try
            {
                reader2 = FileLib.OpenTextFileForRead(file2);
                while (same)
                {
                    string lr1 = reader1.ReadLine();
                    string lr2 = reader2.ReadLine();
                    // Both readers at end means every line matched. If only one file has ended,
                    // null is passed for its line and TextLineComparer decides the outcome.
                    if (lr1 == null && lr2 == null)
                        break;
                    if (!TextLineComparer.SameLine(lr1, lr2))
                    {
                        same = false;
                        break;
                    }
                }
            }
            finally
            {
                reader1.Close();
                if (reader2 != null)
                    reader2.Close();
            }
            return same;
        }

        public bool SameBinaryFiles(string file1, string file2)
        {
            if (!FileExist(file1, file2))
                return false;

            FileInfo f1 = new FileInfo(file1);
            FileInfo f2 = new FileInfo(file2);
            // Different lengths settle the answer without reading any bytes.
            if (f1.Length != f2.Length)
                return false;

            FileStream reader1 = FileLib.OpenBinaryFileForRead(file1);
            FileStream reader2 = null;
            // Files are read in 10 KiB chunks. Two 25,600-byte files are read as 10,240, 10,240
            // and 5,120 bytes, and then a read of 0 ends the loop.
            byte[] buffer1  = new byte[10*1024];
            byte[] buffer2  = new byte[10*1024];
            bool same = true;
            try
            {
                reader2 = FileLib.OpenBinaryFileForRead(file2);
                while (same)
                {
                    int n1 = reader1.Read(buffer1, 0, buffer1.Length);
                    int n2 = reader2.Read(buffer2, 0, buffer2.Length);
                    // Unequal read counts from the two streams are treated as a difference.
                    if (n1 != n2)
                    {
                        same = false;
                        break;
                    }
                    if (n1 < 1)
                        break;

                    for (int i=0; i<n1; i++)
                    {
                        if (buffer1[i] != buffer2[i])
                        {
                            same = false;
                            // This break leaves only the inner loop; same being false then ends
                            // the outer loop.
                            break;
                        }
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }
            finally
            {
                reader1.Close();
                if (reader2 != null)
                    reader2.Close();
            }
            return same;
        }

        /// <summary>
        /// file1 is checked first, so when both files are missing only file1 is reported.
        /// </summary>
        private bool FileExist(string file1, string file2)
        {
            if (!File.Exists(file1))
            {
                if (m_eventFileNotFound != null)
                    m_eventFileNotFound(file1);
                return false;
            }
            if (!File.Exists(file2))
            {
                if (m_eventFileNotFound != null)
                    m_eventFileNotFound(file2);
                return false;
            }
            return true;
        }


    }
}
