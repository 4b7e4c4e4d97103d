using System;

namespace QuasaNex.Domain.Items.Security.Perm.Enums
{
	/// <summary>
	/// Действие/право employee над документами
	/// </summary>
	[Flags]
	public enum DocPermissions
	{
		/// <summary>
		/// Powers of two, so permissions combine. For example, See | Edit = 3 and All = 7.
		/// </summary>
		None = 0,

		/// <summary>
		/// Просматривать/открывать
		/// </summary>
		See = 1,

		/// <summary>
		/// Редактирование
		/// </summary>
		Edit = 2,

		/// <summary>
		/// Удалять
		/// </summary>
		Delete = 4,

		/// <summary>
		/// Все действия
		/// </summary>
		All = See | Edit | Delete,

		// The same rights under the names the document band checks.
		CanView = See, CanEdit = Edit, CanDel = Delete
	}
}
