namespace DiadocApiAction
{
    /// <summary>
    /// Описание класса SelectedItemEventArgs: EventArgs; в пространстве DiadocApiAction;
    /// </summary>
    public class SelectedItemEventArgs : System.EventArgs
    {
        /// <summary>
        /// Описание свойства Login типа string;
        /// </summary>
        public string Login { get; set; }
        /// <summary>
        /// Описание свойства Password типа string;
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Описание свойства DiadocApiKey типа string;
        /// </summary>
        public string DiadocApiKey { get; set; }
        /// <summary>
        /// Описание метода SelectedItemEventArgs класса SelectedItemEventArgs;
        /// </summary>
        public SelectedItemEventArgs() { }
    }
}
