/*
 * Copies each file handed over by the FPEngine loop to a destination built from OptDest. The
 * destination either keeps the file's path relative to BaseDirectory or puts every file in one
 * folder, optionally renamed to a sequence number. ProcessFile links the steps: GetTargetName
 * builds and prepares the target name, CanWrite decides about an existing target (possibly through
 * the OnOverwrite handler), and the virtual CopyFile does the copy. A subclass in this document
 * replaces CopyFile with an event. The only state carried from file to file is m_seq, the next
 * sequence number.
 */
namespace Shell.NET.Core.Engines
{
    using System;
    using System.IO;
    using LR;
    using LR.IO;

    /// <summary>
    /// Copy all files of a directory into an other directory. Same files are overwritten
    /// without asking by default. Options allow to change this behavior.
    /// </summary>
    public class FPECopy : FPEngine
    {
        // ----------------------------------------------------------------
        // attributes
        // ----------------------------------------------------------------
        public bool   OptOverwrite;
        public string OptDest = "";
        public bool   OptSingleOutputDir;
        public bool   OptSeqOutput = true;
        public event  Overwrite OnOverwrite
        {
            add { m_eventOverwrite += value; }
            remove { m_eventOverwrite -= value; }
        }
        private Overwrite m_eventOverwrite;
        /// <summary>
        /// Next number used for OptSeqOutput names. Nothing here resets it, so a reused instance
        /// continues the numbering where it stopped.
        /// </summary>
        private long m_seq = 1;

        // ============================================================
        // Delegates used for Event Handlers
        // ============================================================
        public delegate void Overwrite(string name, ref bool confirmed);


        public FPECopy()
        {
        }
        protected override void ProcessFile(string fname)
        {
            string destname = GetTargetName(fname);
            if (!CanWrite(destname)) return;

            // When CanWrite refuses, this returns before copying, but FPEngine.DoProcessFile still
            // counts the file and raises OnDone once this method returns.
            CopyFile(fname, destname);
        }
        protected virtual void CopyFile(string src, string dst)
        {
            try {
                // The overwrite flag is true because CanWrite has already decided whether an
                // existing target may be replaced.
                File.Copy(src, dst, true);
            }
            catch (IOException e)
            {
                throw new CopyFileException(src, dst, e);
            }
        }

        protected string GetTargetName(string fname)
        {
            return GetTargetName(fname, true);
        }

        /// <summary>
        /// With check false the name is only computed and its directory is not prepared, but m_seq
        /// still advances in sequential mode.
        /// </summary>
        protected string GetTargetName(string fname, bool check)
        {
            // normalize source dir
            string srcdir = BaseDirectory;
            // An unset or empty BaseDirectory falls back to the process working directory, so
            // relative paths are measured from there.
            if (srcdir == null || srcdir.Equals(""))
                srcdir = Environment.CurrentDirectory;

            // normalize source filename
            string srcfname = FileLib.RelativeName(srcdir, fname);

            // extract the basename
            string basename = Path.GetFileName(fname);
            string fileExt = Path.GetExtension(fname);
            string reldir   = Path.GetDirectoryName(srcfname);

            // apply options
            string newname = null;
            // Without OptSingleOutputDir the target is OptDest, then the source's relative
            // directory, then its name. For example, if RelativeName yields sub\a.txt and OptDest
            // is out, the target is out\sub\a.txt.
            if (OptSingleOutputDir)
            {
                if (OptSeqOutput)
                {
                    // Example: with OptSeqOutput on, a.txt and then b.cs become 1.txt and 2.cs in
                    // OptDest. The base name is dropped and only the extension is kept.
                    basename = m_seq.ToString(System.Globalization.CultureInfo.InvariantCulture) + fileExt;
                    m_seq++;
                }
                newname = Path.Combine(OptDest, basename);
            }
            else
                newname = Path.Combine(Path.Combine(OptDest, reldir), basename);

            if (check)
                FileLib.CheckFileDir(newname);

            return newname;
        }

        protected bool CanWrite(string fname)
        {
            if (!File.Exists(fname)) return true;

            // An existing target is overwritten without asking when OptOverwrite is set or when no
            // OnOverwrite handler is attached. Otherwise the handler must set confirmed to true.
            if (!OptOverwrite && m_eventOverwrite != null)
            {
                bool confirmed = false;
                m_eventOverwrite(fname, ref confirmed);
                if (!confirmed) return false;
            }

            FileLib.EnsureReadWrite(fname);
            return true;
        }
    }
}
