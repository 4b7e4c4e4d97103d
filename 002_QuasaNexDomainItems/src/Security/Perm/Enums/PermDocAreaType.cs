namespace QuasaNex.Domain.Items.Security.Perm.Enums
{
	/// <summary>
	/// Область видимости документов в блоке документов
	/// </summary>
	public enum PermDocAreaType
	{
		/// <summary>
		/// Все
		/// </summary>
		All = 1,

		/// <summary>
		/// Только указанные
		/// </summary>
		List = 2,

		/// <summary>
		/// Все кроме
		/// </summary>
		AllExceptList = 3
	}
}
