/*
 * Runs one Diadoc unloading job described by a TaskFormItem. It logs in to the Diadoc API, either
 * with a certificate looked up by serial or with a login and password. Unless another Diadoc
 * unloading mission is already active, it then hands the item's box list to BackgroundUploading to
 * do the unload. Each early stop is logged and simply returns.
 */
using DiadocApiAction;
using NLog;
using QuasaNex.Domain.Items.Task;
using QuasaNex.Download.Background;

namespace AppBackgroundMission
{
    public class DiadocUnloading
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public DiadocUnloading(QuasaNex.Forms.Other.BackgroundTask.TaskFormItem item)
        {
            Item = item;
        }

        public QuasaNex.Forms.Other.BackgroundTask.TaskFormItem Item { get; }

        /// <summary>
        /// Выгрузка из диадок
        /// </summary>
        public void Unload()
        {
            _logger.Info("Начало выгрузки из Диадок по заданию " + Item.Name);
            var initApi = false;
            // InitType picks the login method: "0" means certificate and "1" means login and
            // password. Any other value, including null, leaves initApi false, so the job stops
            // below.
            if (Item.InitType == "0")
            {
                var cert = CertificateUtils.GetSertificateBySerial(Item.CertSerial);
                if (cert != null)
                {
                    initApi = DiadocInstance.CurrentApi.InitApi(cert);
                }
            }
            else if (Item.InitType == "1")
            {
                initApi = DiadocInstance.CurrentApi.InitApi(Item.Login, Item.Password);
            }

            if (!initApi)
            {
                _logger.Info("Не удалось инициализироваться в Диадок по заданию " + Item.Name +
                             ". Выгрузка прекращена.");
                return;
            }

            // This check runs only after a successful login.
            if (BackgroundMission.IsActiveMission(MissionType.DiadocUnloading))
            {
                _logger.Info("Обнаружены активные задания на выгрузку из Диадок. Текущий процесс прекращен.");
                return;
            }

            new BackgroundUploading().Unload(Item.DiadocBoxes);

            _logger.Info("Завершение выгрузки из Диадок по заданию " + Item.Name);
        }
    }
}
