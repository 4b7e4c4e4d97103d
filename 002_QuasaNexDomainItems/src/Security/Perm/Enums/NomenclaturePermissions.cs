using System;

namespace QuasaNex.Domain.Items.Security.Perm.Enums
{
	/// <summary>
	/// Действие/право employee над папками номенклатуры
	/// </summary>
	[Flags]
	public enum NomenclaturePermissions
	{
		/// <summary>
		/// The same bit layout as DocPermissions: All = 7.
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
		/// Добавлять документы
		/// </summary>
		CreateDoc = 8,

		/// <summary>
		/// Все действия
		/// </summary>
		All = See | Edit | Delete
	}
}
