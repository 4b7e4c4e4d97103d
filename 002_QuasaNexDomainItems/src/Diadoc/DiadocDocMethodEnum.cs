namespace QuasaNex.Domain.Items.Diadoc
{
    /// <summary>
    /// How a received document is answered (the values of DiadocDocReplyRow.Method).
    /// </summary>
    public static class DiadocDocMethodEnum
    {
        public const int Reply = 1;
    }
}
