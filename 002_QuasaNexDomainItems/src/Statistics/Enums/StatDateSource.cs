namespace QuasaNex.Domain.Items.Statistics.Enums
{
	/// <summary>
	/// Используемое поле даты в статистике
	/// </summary>
	public enum StatDateSource
	{
		/// <summary>
		/// Дата документа в карточке документа
		/// </summary>
		DocDate = 0,

		/// <summary>
		/// Дата отправки/получения в карточке документа
		/// </summary>
		SendReceiveDate = 1,

		DocumentDate = DocDate
	}
}
