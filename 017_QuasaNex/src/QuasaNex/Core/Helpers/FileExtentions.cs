/*
 * Maps a file extension to a Russian display label for its type, after trimming leading dots and
 * lowercasing, so ".PDF" gets the PDF label.
 */
using System.Linq;

namespace QuasaNex.Core.Helpers
{
	public class FileExtentions
	{
		public static string FileTypeByExt(string extention)
		{
			var ext = extention.TrimStart('.').ToLower();

			// Checks run in order and the first hit wins, so an extension listed in several sets
			// gets the earlier label; anything unmatched gets the generic "Файл".
			if (Constants.BitmapExtention.Contains(ext)) return "Файл изображения";
			if (Constants.DigSignatureExtention.Contains(ext)) return "Файл подписи документа";
			if (Constants.MediaExtention.Contains(ext)) return "Windows мультимедиа";
			if (Constants.Mp4Extention.Contains(ext)) return "Файл аудиоформата";

			if (Constants.Office2007Extention.Contains(ext)) return "Документ Microsoft Office";
			if (Constants.Office97Extention.Contains(ext)) return "Документ Office 97–2003";

			if (Constants.WellarenExtention.Contains(ext)) return "Файл ОВИОНТ ИНФОРМ";
			if (ext == "url") return "Документ в Интернете";
			if (Constants.WebExtention.Contains(ext)) return "Файл Интернет";

			if (ext == "pdf") return "Файл формата PDF";
			if (ext == "xml") return "Файл формата XML";
			if (ext == "txt") return "Текстовый файл";

			return "Файл";
		}
	}
}
