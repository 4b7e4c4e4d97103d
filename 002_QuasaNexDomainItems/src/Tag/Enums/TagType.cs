namespace QuasaNex.Domain.Items.Tag.Enums
{
	/// <summary>
	/// Тип тега документа
	/// </summary>
	public enum TagType 
    {
        /// <summary>
        /// None = 0 is the default for a tag with no type set.
        /// </summary>
        None = 0,
		StringType = 1,
		DecimalType = 2,
		DateType = 3,
		Logik = 4,
		// The same values under the names the tag edit forms use.
		String = StringType, Decimal = DecimalType, DecimalNumber = DecimalType, Timestamp = DateType
	}
}
