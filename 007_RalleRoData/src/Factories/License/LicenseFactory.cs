using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Domain.Items.License;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.License
{
    /// <summary>
    /// Фабрика для работы с таблицей лицензионных файлов.
    /// </summary>
    public class LicenseFactory:DbFactory
    {
        /// <summary>
        /// Сохранение в базу данных сведений о загрузке файла лицензии
        /// </summary>
        /// <param name="license">Обволакивающий объект для сведений о файле лицензии</param>
        /// <returns>Идентификатор</returns>
        public int SetLicense(AppLicenseDom license)
        {
            int result = 0;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                AppLicense lic = new AppLicense
                {
                    FileName = license.FileName,
                    Gasolene = license.Gasolene,
                    Info = license.Info,
                    LoadDate = DateTime.Now,
                    PrevActivityDate = DateTime.Now
                };
                db.AppLicense.Add(lic);
                db.SaveChanges();
                // The Id is filled in by SaveChanges. LoadDate and PrevActivityDate both take the
                // local time of this save.
                result = lic.Id;
            }
            return result;
        }

        /// <summary>
        /// Удаление записи о файле лицензии
        /// </summary>
        /// <param name="id">Идентификатор</param>
        public bool RemoveLicense(int id)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                AppLicense lic = db.AppLicense.FirstOrDefault(f => f.Id == id);
                if (lic == null)
                {
                    return false;
                }
                db.AppLicense.Remove(lic);
                return db.SaveChanges() > 0;
            }
        }

        public List<LicenseViewEntity> FetchLicenseView()
        {
            List<LicenseViewEntity> result = new List<LicenseViewEntity>();
            Licensing licensing = new Licensing();
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                IEnumerable<AppLicense> licenses = db.AppLicense;
                foreach (AppLicense al in licenses)
                {
                    // Each licence is decoded from its stored Gasolene content. If the decoded
                    // view cannot be read, the catch below still adds a placeholder row, so that
                    // every stored licence produces one row.
                    LicenseViewEntity row = licensing.GetLicenseView(al.Gasolene);

                    try
                    {
                        result.Add(new LicenseViewEntity
                        {
                            Id = al.Id,
                            IsActive = row.IsActive,
                            Display = row.Display,
                            ExpireDate = row.ExpireDate,
                            FileName = al.FileName,
                            InnerKey = row.InnerKey,
                            IsDiadoc = row.IsDiadoc,
                            IsKey = row.IsKey,
                            IsSbis = row.IsSbis,
                            IsCryptoProArchive = row.IsCryptoProArchive,
                            ViewCryptoProArchiveCount = row.ViewCryptoProArchiveCount,
                            IsScan = true,
                            MaxDocumentCount = row.MaxDocumentCount,
                            DocumentCount = row.DocumentCount,
                            PrevActivityDate = al.PrevActivityDate,
                            LicGuid = row.LicGuid,
                            Inn = row.Inn,
                            Kpp = row.Kpp,
                            BeginDate = row.BeginDate
                        });
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        result.Add(new LicenseViewEntity
                        {
                            Display = "Ошибка просмотра лицензии"
                        });
                    }  
                }
                result.ForEach(f =>
                {
                    // Licences issued to INNs in Constants.NativeInn get unlimited KriptoPro
                    // Archive access, whatever the licence file says.
                    if (Constants.NativeInn.Contains(f.Inn))
                    {
                        f.IsCryptoProArchive = true;
                        f.ViewCryptoProArchiveCount = "Доступ к функционалу КриптоПро Архив не ограничен";
                    }
                    // This status is provisional. PostAction may overwrite it for licences that
                    // are not the latest for their INN/KPP.
                    f.Status = f.IsActive ? "Активна" : "Срок действия истек";
                });
                PostAction(result);
            }
            return result;
        }

        private static void PostAction(List<LicenseViewEntity> result)
        {
            result.ForEach(fe =>
            {
                if (fe.PrevActivityDate.HasValue)
                {
                    // The time is cut off so that only the calendar day is shown.
                    fe.PrevActivityDate = fe.PrevActivityDate.Value.Date;
                }
                // The master subject list is requested again for every licence. A licence whose
                // INN/KPP matches no master subject keeps a null DataBaseDocCount.
                SubjectRow subject = new SubjectFactory().GetMasterSubjectList().FirstOrDefault(f => f.Inn == fe.Inn && f.Kpp == fe.Kpp);
                if(subject != null)
                {
                    fe.DataBaseDocCountInt = new DocFlowFactory().GetTotalDocumentCountChra(subject.Id, new LicenseScheme
                    {
                        ValidToDate = fe.ExpireDate,
                        ValidFromDate = fe.BeginDate
                    });
                    // Remaining documents are the licence limit minus the documents counted in the
                    // database within the licence's period. For example, a limit of 500 with 120
                    // counted gives "380". A limit of 0 or above 999999 is shown as unlimited.
                    fe.DataBaseDocCount = fe.MaxDocumentCount == 0 || fe.MaxDocumentCount > 999999 ? "Без ограничений" : $"{fe.MaxDocumentCount - fe.DataBaseDocCountInt}";
                }

                // Only the licence with the latest ExpireDate for the same INN/KPP keeps its
                // status. Every other licence for that pair is marked as superseded, even if it
                // has expired.
                if (result.OrderByDescending(o => o.ExpireDate).FirstOrDefault(f => f.Inn == fe.Inn && f.Kpp == fe.Kpp) != fe)
                {
                    fe.Status = "Срок действия не истек, но является меньше активной.";
                }
            });
        }

        #region ACT

        /// <summary>
        /// Отбор запись о файлах лицензий
        /// </summary>
        public List<AppLicenseDom> GetLicenseList()
        {
            List<AppLicenseDom> result = new List<AppLicenseDom>();
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                List<AppLicense> list = db.AppLicense.ToList();
                foreach (AppLicense lic in list)
                {
                    result.Add(new AppLicenseDom
                    {
                        FileName = lic.FileName,
                        Gasolene = lic.Gasolene,
                        Id = lic.Id,
                        Info = lic.Info,
                        LoadDate = lic.LoadDate,
                        PrevActivityDate = lic.PrevActivityDate
                    });
                }
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// Обволакиватель для вывода информации о лицензии
    /// </summary>
    public class LicenseViewEntity
    {
        public int Id { get; set; }

        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Дата окончания срока действия
        /// </summary>
        public DateTime ExpireDate { get; set; }
        /// <summary>
        /// Дата начала срока действия
        /// </summary>
        public DateTime? BeginDate { get; set; }

        /// <summary>
        /// Поддержка ключей шифрования
        /// </summary>
        public bool IsKey { get; set; }

        /// <summary>
        /// Поддержка системы Диадок
        /// </summary>
        public bool IsDiadoc { get; set; }

        /// <summary>
        /// Поддержка системы СБИС
        /// </summary>
        public bool IsSbis { get; set; }

        /// <summary>
        /// Поддержка печатного версии документа
        /// </summary>
        public bool IsScan { get; set; }

        /// <summary>
        /// Количество доступных операций с приложением КриптоПро архив
        /// </summary>
        public int CryptoProArchiveCount { get; set; }

        /// <summary>
        /// Предельный флаг поддержки приложения КриптоПро архив
        /// </summary>
        private bool isCryptoProArchive;

        /// <summary>
        /// Поддержка приложения КриптоПро архив
        /// </summary>
        public bool IsCryptoProArchive
        {
            get { return isCryptoProArchive; }
            set { isCryptoProArchive = value; }
        }

        /// <summary>
        /// Предельное поле для строки с количеством доступных операций с приложением КриптоПро архив
        /// </summary>
        private string viewCryptoProArchiveCount;

        /// <summary>
        /// Количество доступных операций с приложением КриптоПро архив
        /// </summary>
        public string ViewCryptoProArchiveCount
        {
            get { return viewCryptoProArchiveCount; }
            set { viewCryptoProArchiveCount = value; }
        }

        /// <summary>
        /// Максимальное число документов, за которые может выполняться рассчет в режиме тестирования
        /// </summary>
        public int MaxDocumentCount { get; set; }

        /// <summary>
        /// Максимальное число документов, за которые может выполняться рассчет в режиме тестирования, уже использовавшихся ранее
        /// </summary>
        public int MaxPriorDocumentCount { get; set; }

        /// <summary>
        /// Документы дата которых заполняет поле ДатаПоставкиТоваров ЭСФ
        /// </summary>
        public string DocumentCount { get; set; }

        /// <summary>
        /// Строка с ИНН и КПП
        /// </summary>
        public string InnerKey { get; set; }

        /// <summary>
        /// Строка для вывода на экран информации о лицензии
        /// </summary>
        public string Display { get; set; }

        /// <summary>
        /// Активна ли лицензия
        /// </summary>
        public bool IsActive { get; set; }

        private string status;

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public string OrgName { get; set; }

        public string Inn { get; set; }

        public string Kpp { get; set; }

        public DateTime? PrevActivityDate { get; set; }

        public Guid LicGuid { get; set; }
        public string DataBaseDocCount { get; set; }
        public int DataBaseDocCountInt { get; set; }
    }
}
