namespace QuasaNex.Domain.Items.Security.Perm.Enums
{
	/// <summary>
	/// Область видимости блока
	/// </summary>
	public enum PermBlockAreaType
	{
		/// <summary>
		/// Один документ
		/// </summary>
		One = 1,

		/// <summary>
		/// Максимум 500 документов
		/// </summary>
		List = 2,

		/// <summary>
		/// Документы на основании группировки
		/// </summary>
		Group = 3
	}
}
