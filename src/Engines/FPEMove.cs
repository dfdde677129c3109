#region Using directives

using System;
using System.IO;
using LR;
using LR.IO;

#endregion

namespace Shell.NET.Core.Engines
{
	/// <summary>
	/// Reuses the copy engine's traversal and target naming but moves each file instead of copying
	/// it.
	/// </summary>
	public class FPEMove : FPECopy
	{
		public FPEMove() {}

		protected override void CopyFile(string src, string dst)
		{
			try
			{
				// File.Move never overwrites, so a target that CanWrite let through goes first; a
				// file moved onto itself is kept.
				if (File.Exists(dst) && !String.Equals(Path.GetFullPath(src), Path.GetFullPath(dst), StringComparison.OrdinalIgnoreCase))
					File.Delete(dst);
				File.Move(src, dst);
			}
			catch(IOException e)
			{   
				throw new MoveFileException(src, dst, e);
			}
		}
	}
}
