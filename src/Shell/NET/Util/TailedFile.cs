/*
 * Holds a file name with its last recorded length, zero unless given.
 */
namespace Shell.NET.Util
{
	public class TailedFile
	{
		public string Name;
		public long LastLength;

		public TailedFile(string fname) : this(fname, 0) {}
		public TailedFile(string fname, long length)
		{
			Name = fname;
			LastLength = length;
		}
	}
}
