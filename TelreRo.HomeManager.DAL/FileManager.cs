using System.IO;

namespace TelreRo.Common
{
	/// <summary>
	/// File helpers shared by the program's libraries.
	/// </summary>
	public sealed class FileManager
	{
		private FileManager()
		{
		}

		/// <summary>
		/// Returns fileName when no file holds it, else the same folder and extension with a
		/// number added to the name, e.g. chair(1).jpg, that no file holds.
		/// </summary>
		public static string UniqueFileName(string fileName)
		{
			string extension = Path.GetExtension(fileName);
			string name = fileName.Substring(0, fileName.Length - extension.Length);
			string uniquename = fileName;
			for (int i = 1; File.Exists(uniquename); i++)
			{
				uniquename = name + "(" + i + ")" + extension;
			}
			return uniquename;
		}
	}
}
