namespace QuasaNex.Domain.Items.Security.User
{
	/// <summary>
	/// Тип данных настройки
	/// </summary>
	public enum SettingType
	{
		/// <summary>
		/// Explicit values, so stored settings keep their meaning.
		/// </summary>
		SearchControlValue = 0,
		GridColumnValue = 1,
		NotViewLater = 2,
		Grid = GridColumnValue
	}
}
