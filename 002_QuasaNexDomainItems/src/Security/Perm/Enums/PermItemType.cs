namespace QuasaNex.Domain.Items.Security.Perm.Enums
{
	/// <summary>
	/// Тип элемента в дереве доступа к данным Employee
	/// </summary>
	public enum PermItemType
	{
		/// <summary>
		/// Глобально
		/// </summary>
		Global = 1,

		/// <summary>
		/// Организация
		/// </summary>
		Org = 2,

		/// <summary>
		/// Ветвь документооборота
		/// </summary>
		Branch = 3,

		/// <summary>
		/// Документ
		/// </summary>
		Docs = 4,

		/// <summary>
		/// Номенклатурная папка
		/// </summary>
		Nomenclature = 5,

		/// <summary>
		/// Направление (подразделение)
		/// </summary>
		Direction = 6
	}
}
