namespace QuasaNex.Domain.Items.TaxCom
{
    /// <summary>
    /// A TaxCom abonent (sender or receiver of a document) as a document card names it; any part
    /// may be missing.
    /// </summary>
    public class TaxComOrgAbonent
    {
        public TaxComOrgAbonent(string Name, string Inn, string Kpp, string TaxComID, string Type)
        {
            this.Name = Name;
            this.Inn = Inn;
            this.Kpp = Kpp;
            this.TaxComID = TaxComID;
            this.Type = Type;
        }

        public string Name { get; }
        public string Inn { get; }
        public string Kpp { get; }
        public string TaxComID { get; }
        public string Type { get; }

        public bool hasName => !string.IsNullOrEmpty(Name);
        public bool hasInn => !string.IsNullOrEmpty(Inn);
        public bool hasKpp => !string.IsNullOrEmpty(Kpp);
        public bool hasId => !string.IsNullOrEmpty(TaxComID);
        public bool hasNameType => hasName && !string.IsNullOrEmpty(Type);

        /// <summary>
        /// Same INN, and the same KPP when both sides give one.
        /// </summary>
        public bool isEqInnKpp(string inn, string kpp)
        {
            return hasInn && Inn == inn && (!hasKpp || string.IsNullOrEmpty(kpp) || Kpp == kpp);
        }
    }
}
