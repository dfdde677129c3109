// Stands in for the maker's library LR, which can't be had: a plain stand-in for the Windows
// shell's file operation, which moves deleted files to the desktop's trash folder.
namespace LR.Win32.Shell
{
    using System;
    using System.IO;

    [Flags]
    public enum SHFileOperationFlags
    {
        FOF_NOCONFIRMATION = 0x0010,
        FOF_ALLOWUNDO      = 0x0040,
    }

    public class SHFileOperation
    {
        /// <summary>
        /// With FOF_ALLOWUNDO each file goes to the trash folder, else it is deleted; false when a
        /// file could not be handled.
        /// </summary>
        public bool DoDelete(SHFileOperationFlags flags, string[] files)
        {
            bool done = true;
            foreach (string fname in files)
            {
                try
                {
                    if ((flags & SHFileOperationFlags.FOF_ALLOWUNDO) == 0)
                        File.Delete(fname);
                    else
                        File.Move(fname, TrashName(fname));
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    done = false;
                }
            }
            return done;
        }

        /// <summary>
        /// A free name in $XDG_DATA_HOME/Trash/files, else in ~/.local/share/Trash/files.
        /// </summary>
        private static string TrashName(string fname)
        {
            string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            if (string.IsNullOrEmpty(data))
                data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
            string trash = Path.Combine(data, "Trash", "files");
            Directory.CreateDirectory(trash);

            string name = Path.Combine(trash, Path.GetFileName(fname));
            for (int n = 2; File.Exists(name) || Directory.Exists(name); n++)
                name = Path.Combine(trash, Path.GetFileNameWithoutExtension(fname) + "." + n + Path.GetExtension(fname));
            return name;
        }
    }
}
