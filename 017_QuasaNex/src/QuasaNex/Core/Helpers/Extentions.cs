using System;
using System.ComponentModel;
using System.Linq;
using System.Net;

namespace QuasaNex.Core.Helpers
{
	public static class Extentions
	{
		/// <summary>
		/// Получить описания Enum п.3.7.1.7
		/// </summary>
		public static string GetDescription(this Enum enumValue)
		{
			try
			{
				// An undefined or combined flags value has no member of that name, so First throws
				// and the catch returns an empty string.
				var info = enumValue.GetType().GetMember(enumValue.ToString()).First();
				var attr = info.GetCustomAttributes(false).OfType<DescriptionAttribute>().FirstOrDefault();
				// This is null when the member has no DescriptionAttribute, unlike the empty
				// string returned on failure.
				return attr?.Description;
			}
			catch
			{ }
			return string.Empty;
		}

		/// <summary>
		/// Extends the GetResponse method of the WebRequest object. If a WebException carrying a response is thrown,
		/// that response is returned, otherwise the exception is rethrown.
		/// </summary>
		/// <param name="request">The webrequest being extened by this method.</param>
		/// <returns>The WebResponse.</returns>
		/// <exception cref="ArgumentNullException">Parameter <c>request</c> cannot be null.</exception>
		public static WebResponse GetResponseWithoutException(this WebRequest request)
		{
			if(request == null)
				throw new ArgumentNullException("request");

			try
			{
				return request.GetResponse();
			}
			catch(WebException e)
			{
				// Errors that carry no response, such as a failed connection, are rethrown.
				// Otherwise the caller gets the error reply and can read its status and body.
				if(e.Response == null) throw;
				return e.Response;
			}
		}
	}
}
