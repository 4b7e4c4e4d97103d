/*
 * Carries the outcome of the website update check: version, file name, size and hash from the
 * server's reply line, or Success false with Error, plus NotFound on a 404.
 */
namespace QuasaNex.Core.Update
{
	/// <summary>
	/// Объект-контейнер результата проверки обновления на сайте.
	/// </summary>
	public class UpdateCheckerResult
	{
		public string FileName { get; set; }

		public string Version { get; set; }

		public string UpdateSize { get; set; }

		public string Hash { get; set; }

		public bool Success { get; set; }

		public bool NotFound { get; set; }

		public string Error { get; set; }

		public string StackTrace { get; set; }
	}
}
