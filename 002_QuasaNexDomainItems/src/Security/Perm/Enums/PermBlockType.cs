namespace QuasaNex.Domain.Items.Security.Perm.Enums
{
	/// <summary>
	/// Тип блока
	/// </summary>
	public enum PermBlockType
	{
		/// <summary>
		/// Глобальный корневой блок
		/// </summary>
		GlobalRoot = 1,

		/// <summary>
		/// Корневой блок Employee
		/// </summary>
		UserRoot = 2,

		/// <summary>
		/// Блок организации Employee
		/// </summary>
		OrgBlock = 3,

		/// <summary>
		/// Блок ветви документооборота в блоке организации Employee
		/// </summary>
		BranchBlock = 4
	}
}
