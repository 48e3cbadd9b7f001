/*
 * Plain string holder for a file's path, name, created and modified stamps and size; nothing is
 * formatted here.
 */
namespace RaltaLor.Model
{
	public sealed class LogFileDetails
	{
		public string Path
		{
			get;
			set;
		}

		public string FileName
		{
			get;
			set;
		}

		public string Created
		{
			get;
			set;
		}

		public string Modified
		{
			get;
			set;
		}

		public string Size
		{
			get;
			set;
		}
	}
	//// EOF LogFileDetails
}
