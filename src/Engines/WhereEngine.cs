/*
 * Reports each existing file and then each directory that the scanner yields, through two events,
 * stopping early when a stop is requested.
 */
#region Using directives

using System.IO;
using LR;
using LR.IO;

#endregion

namespace Shell.NET.Core.Engines
{
	public class WhereEngine : ScanningEngine
	{
		public delegate void FoundFile(string name);
		public event FoundFile    OnFoundFile;

		public delegate void FoundDirectory(string name);
		public event FoundDirectory    OnFoundDirectory;

		public bool OptFilesOnly;
		public bool OptDirsOnly;

		public WhereEngine() {}

		public void DoWhere(string baseDirectory, string include, string exclude)
		{
			BaseDirectory = baseDirectory;
			Includes.Add(include);
			Excludes.Add(exclude);
			DoWhere();
		}

		public void DoWhere()
		{
			// OptFilesOnly and OptDirsOnly each suppress one pass; with both set nothing is
			// reported.
			if (!OptDirsOnly)
			{
				foreach(string f in m_scanner.FileNames)
				{
					if (ScanStopped)
						break;

					// Names that are not existing files are not reported as files.
					if (File.Exists(f))
						if (OnFoundFile != null)
							OnFoundFile(f);
				}
			}

			if (!OptFilesOnly)
			{
				foreach(string d in m_scanner.DirectoryNames)
				{
					if (ScanStopped)
						break;

					if (OnFoundDirectory != null)
						OnFoundDirectory(d);
				}
			}
		}
	}
}
