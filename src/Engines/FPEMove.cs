#region Using directives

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
			try  {  File.Move(src, dst);  }
			catch(IOException e)
			{   
				throw new MoveFileException(src, dst, e);
			}
		}
	}
}
