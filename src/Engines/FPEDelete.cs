/*
 * Deletes files one at a time, either through the Windows shell to the Recycle Bin or outright,
 * after clearing a read-only flag, and counts each kind of removal separately for the current run.
 */
#region Using directives

using System.IO;
using LR;
using LR.IO;
using LR.Win32;

#endregion

namespace Shell.NET.Core.Engines
{
	public class FPEDelete : FPEngine
	{
		protected int   m_statFilesDeleted;
		protected int   m_statFilesRecycled;

		public int StatTotalDeleted
		{
			get { return m_statFilesDeleted; }
		}

		public int StatTotalRecycled
		{
			get { return m_statFilesRecycled; }
		}

		public bool OptNoReadOnly;
		public bool OptRecycle = true;

		public FPEDelete()
		{
		}

		public override void DoFileProcessing()
		{
			// Both counters are zeroed before the base run starts, so the totals cover only this
			// run.
			m_statFilesDeleted  = 0;
			m_statFilesRecycled = 0;

			base.DoFileProcessing();
		}

		protected override void ProcessFile(string fname)
		{
			FileInfo fi = null;

			try
			{
				fi = new FileInfo(fname);
				if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					// With OptNoReadOnly a read-only file is skipped silently; otherwise its flag
					// is cleared so the removal is not refused.
					if (OptNoReadOnly)
						return;
	
					FileAttributes fa = fi.Attributes & (~FileAttributes.ReadOnly);
					File.SetAttributes(fname, fa);
				}
			}
			catch (IOException e)
			{
				throw new LR.IO.DeleteFileException(fname, e);
			}

			try
			{
				// A counter rises only after the removal returns without throwing.
				if (OptRecycle)
				{
					MoveToRecycle(fname);
					m_statFilesRecycled++;
				}
				else
				{
					File.Delete(fname);
					m_statFilesDeleted++;
				}
			}
			catch (IOException e)
			{
				throw new LR.IO.DeleteFileException(fname, e);
			}
		}

		private void MoveToRecycle(string fname)
		{
			// FOF_ALLOWUNDO makes the shell delete go to the Recycle Bin, and FOF_NOCONFIRMATION
			// suppresses the shell's prompt.
			LR.Win32.Shell.SHFileOperationFlags shfoFlags = LR.Win32.Shell.SHFileOperationFlags.FOF_ALLOWUNDO | 
											LR.Win32.Shell.SHFileOperationFlags.FOF_NOCONFIRMATION;

			LR.Win32.Shell.SHFileOperation SFO = new LR.Win32.Shell.SHFileOperation();

			// A false result becomes a DeleteFileException with no inner exception.
			if   (!(SFO.DoDelete(shfoFlags, new string[] { fname })))
				throw new LR.IO.DeleteFileException(fname);
		}
	}
}
