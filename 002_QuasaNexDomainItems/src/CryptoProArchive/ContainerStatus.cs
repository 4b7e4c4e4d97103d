using System.ComponentModel;

namespace QuasaNex.Domain.Items.CryptoProArchive
{
    /// <summary>
    /// Статус контейнера
    /// </summary>
    public enum ContainerStatus
    {
        /// <summary>
        /// неопределенный
        /// </summary>
        [Description("Статус не определен")]
        None = 0,

        /// <summary>
        /// обогащение завершено, подписи можно получить
        /// </summary>
        [Description("Подготовлен")]
        Prepared = 1,

        /// <summary>
        /// возникла ошибка при обогащении подписи
        /// сообщение об ошибке - в ContainerInfo.Error
        /// контейнер не может быть перезагружен повторно
        /// </summary>
        [Description("Ошибка обработки подписи")]
        SignatureProcessingError = 2,

        /// <summary>
        /// контейнер был удален
        /// </summary>
        [Description("Удален")]
        Deleted = 3,

        /// <summary>
        /// контейнер в архиве
        /// </summary>
        [Description("Архивирован")]
        Archived = 4,
        
        /// <summary>
        /// возникла ошибка при верификации подписей контейнера
        /// сообщение об ошибке - в ContainerInfo.Error
        /// контейнер не может быть переотправлен на обогащение
        /// контейнер может быть перезагружен (возможно с другими данными)
        /// </summary>
        [Description("Ошибка проверки подписи")]
        SignatureVerificationError = 5,

        /// <summary>
        /// пройдены все стадии обогащения
        /// контейнер должен быть переведен на следующий этап - сохранение в Хранилище
        /// переотправить на обогащение нельзя
        /// контейнер может быть перезагружен (возможно с другими данными)
        /// </summary>
        [Description("Подготовка к хранению")]
        StoragePreparation = 6,
        
        /// <summary>
        /// обновляется запись и мета в БД
        /// </summary>
        [Description("Обновляется")]
        UpdateInProcess = 7,

        /// <summary>
        /// возникла ошибка в БД при попытке сделать UpdateContainerBody
        /// контейнер нельзя обогатить повторно
        /// контейнер можно обновить повторно (попробовать UpdateContainerBody снова)
        /// </summary>
        [Description("Требуется обновление")]
        UpdateRequired = 8,

        /// <summary>
        /// в контейнер внесены изменения, идет обработка
        /// </summary>
        [Description("Внесены изменения")]
        ChangesMade = 9,

        /// <summary>
        /// в контейнер внесены изменения после отправки уведомления, идет обработка
        /// </summary>
        [Description("Внесены изменения после уведомления")]
        ChangesMadeAfterEmail = 10,
    }
}
