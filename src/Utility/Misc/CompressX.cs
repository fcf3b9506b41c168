using System.IO;
using Ionic.Zip;

namespace Prideno.Source.Utility.Misc
{
	internal class CompressX
	{
		public static string[] CompressLogFiles(string path, string LogFileExtension)
		{

			// collect all files from given path
			var dir = new DirectoryInfo(path);

			// The archive is written into the same folder the log files are collected from.
			var filename = path + @"\" + App.ApplicationName + App.LogArchiveFileInfix + CompressX.ZipFileExtension;

			using (ZipFile zip = new ZipFile())
			{
				foreach (var fileInfo in dir.GetFiles())
				{
					// only files ending with given file extension,
					// skip archive files inclusive hidden files
					if (fileInfo.Name.EndsWith(LogFileExtension) &&
						!((File.GetAttributes(fileInfo.FullName) & FileAttributes.Hidden) == FileAttributes.Hidden) &&
						fileInfo.Extension != CompressX.ZipFileExtension)
					{
						zip.AddFile(fileInfo.FullName);
					}
				}

				zip.Save(filename);
			}

			return new[] { filename };
		}

		public static string ZipFileExtension
		{
			get { return ".zip"; }
		}
	}
}
