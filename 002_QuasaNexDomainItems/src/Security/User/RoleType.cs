namespace QuasaNex.Domain.Items.Security.User
{
	/// <summary>
	/// Тип группы Employee
	/// </summary>
	public enum RoleType
	{
		/// <summary>
		/// Явно созданная группа
		/// </summary>
		Explicit = 0,

		/// <summary>
		/// Неявно созданная группа для одного Employee, имеющая доступ к документу
		/// </summary>
		Implicit = 1
	}
}
