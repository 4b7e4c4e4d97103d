using System;
using System.ComponentModel;

namespace QuasaNex.Domain.Items.Security.User.Enums
{
	/// <summary>
	/// Тип Employee
	/// </summary>
	[Flags]
	public enum UserType
	{
		/// <summary>
		/// User is 0, so every value HasFlag(User). Test plain users with == User.
		/// </summary>
		[Description("Сотрудник")]
		User = unchecked(0),

		[Description("Администратор программы")]
		Admin = unchecked(1 << 0),

		/// <summary>
		/// Admin = 1 and BlindAdmin = 2, so both together equal 3.
		/// </summary>
		[Description("Редактор настроек прав пользователей")]
		BlindAdmin = unchecked(1 << 1),
		// An outside user, left out of the lists of colleagues that folders are shared with.
		[Description("Внешний пользователь")]
		Ext = unchecked(1 << 2)
	}
}
