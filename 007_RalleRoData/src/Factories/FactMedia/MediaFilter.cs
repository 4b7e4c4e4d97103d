using System;

namespace RalleRo.Data.Factories.FactMedia
{
    /// <summary>
    /// Flags enum, so values combine with bitwise OR. None is zero, so HasFlag(None) is always true
    /// and cannot test for "no filtering".
    /// </summary>
    [Flags]
    public enum MediaFilter
    {
        /// <summary>
        /// Без фильтрации
        /// </summary>
        None = 0,

        /// <summary>
        /// Показывать как печатную форму 
        /// </summary>
        PrintForm = 1,

        /// <summary>
        /// Показывать файлы без ДКИ
        /// </summary>
        NoDclinfo = 1 << 1,

        /// <summary>
        /// Показывать файлы без встроенной подписи
        /// </summary>
        NoNativeSignature = 1 << 2,

        /// <summary>
        /// Печатная форма документа
        /// </summary>
        QuasaNexDocumentView = PrintForm,

        /// <summary>
        /// Печатная форма, а без неё все файлы документа
        /// </summary>
        XdocOrAll = 1 << 3 | PrintForm,
    }
}
