using System.Security.Cryptography.X509Certificates;

namespace RENBERIO.QuasaNex.CryptoProArchive.BatchSendWizard
{
    /// <summary>
    /// Параметры, переходящие от шага к шагу пошаговой процедуры: подключение к КриптоПро Архив
    /// </summary>
    public class WizardContext
    {
        public string Url { get; set; }
        public X509Certificate2 Cert { get; set; }
    }

    /// <summary>
    /// Сообщение о ходе обработки: Reset начинает этап (Maximum, CurrentProcess), Msg пишется в журнал
    /// (IsHeader - заголовок документа, IsError - ошибка, IsInfo - справка, иначе успех), Position - позиция индикатора
    /// </summary>
    public class ProgressInfo
    {
        public bool Reset { get; set; }
        public int Maximum { get; set; }
        public string CurrentProcess { get; set; }
        public string Msg { get; set; }
        public bool IsHeader { get; set; }
        public bool IsError { get; set; }
        public bool IsInfo { get; set; }
        public int Position { get; set; }
    }

    /// <summary>
    /// Контейнер КриптоПро Архив, связанный в БД с файлом документа
    /// </summary>
    public class SendToCpaResult
    {
        public long DocFlowId { get; set; }
        public long MediaId { get; set; }
        public string DocName { get; set; }
        public string CpaDocId { get; set; }
    }
}
