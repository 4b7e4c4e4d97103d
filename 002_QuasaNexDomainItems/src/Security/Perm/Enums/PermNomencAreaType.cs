namespace QuasaNex.Domain.Items.Security.Perm.Enums
{
	/// <summary>
	/// Область видимости документов в блоке номенклатуры
	/// </summary>
	public enum PermNomencAreaType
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
