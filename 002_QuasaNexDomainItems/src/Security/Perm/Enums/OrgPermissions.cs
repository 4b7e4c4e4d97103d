using System;

namespace QuasaNex.Domain.Items.Security.Perm.Enums
{
	/// <summary>
	/// Действие/право employee над организацией
	/// </summary>
	[Flags]
	public enum OrgPermissions
	{
		/// <summary>
		/// No Delete bit here, so All = See | Edit = 3.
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
		/// Просмотр портфелей
		/// </summary>
		SchemeView = 4,

		/// <summary>
		/// Все действия
		/// </summary>
		All = See | Edit
	}
}
