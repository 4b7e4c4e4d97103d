namespace QuasaNex.Domain.Items.Security.Enums
{
	/// <summary>
	/// Тип сущности приложения
	/// </summary>
	public enum B2EntityType
	{
		/// <summary>
		/// Explicit values; None = 0 is the default for an unset entity type.
		/// </summary>
		None = 0,

		/// <summary>
		/// Организация
		/// </summary>
		Org = 1,

		/// <summary>
		/// Документ
		/// </summary>
		Document = 2,

		/// <summary>
		/// Номенклатура
		/// </summary>
		Nomenclature = 3
	}
}
