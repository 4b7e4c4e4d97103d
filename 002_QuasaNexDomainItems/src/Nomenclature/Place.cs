namespace QuasaNex.Domain.Items.Nomenclature
{
    /// <summary>
    /// Место в форме приложения, в котором вызывается номенклатура, предназначена для определения
    /// текущей вкладки приложения для интерпретации типа события документооборота
    /// внутри формы <see cref="QuasaNex.Formsand.Maintree.Forms.FlowNomenclatureForm"/>
    /// </summary>
    public enum Place
    {
        /// <summary>
        /// The form that opened the nomenclature. Values are implicit, starting at 0.
        /// </summary>
        NomenclatureForm,
        MainForm,
        NomencPermissionForm,
        /// <summary>
        /// Document allocation: nodes show their document counts.
        /// </summary>
        DockflowView,
        /// <summary>
        /// Moving documents: nodes without the user's folders.
        /// </summary>
        RedirectionView
    }
}
