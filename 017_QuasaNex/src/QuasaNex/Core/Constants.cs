/*
 * Holds application-wide constants: service and license defaults, relative paths under user
 * folders, query and grid limits, UI colors, file-extension groups, tax identifiers and timestamp
 * service URLs. Two folder properties create their directory on first read, so callers always get
 * a path that exists. The static folder fields they return are set when the type initializes, so
 * they are ready before any property read.
 */
using System.Drawing;
using System.IO;
using System.Linq;

namespace QuasaNex.Core
{
    public class Constants
    {
        public const string AppGuid = "1887049C-D154-40DB-9C78-A12490B2EF5F";
        public const string DefaultApiUrl = "https://diadoc-api.kontur.ru";
        public const string ProgramName = "Баланс-2: Архив ЭДО";
        public const string LocalSettingsFilePath = @"WELLAREN INFORM\SafeKeeper\UserSettings.config";
        public const int FreeLicenseDocCount = 999999;
        public const string DefaultAdmin = "admin";

        public const string FnsDoumentTtype = "Отчетность в ФНС РФ";
        public const string PfrDoumentTtype = "Отчетность в СФР";

        public const string AutomaticSendFilePath = @"WELLAREN INFORM\DiadocSender\logs\AutomaticSend.log";
        public const string DocumentFlowBasePath = @"WELLAREN INFORM\DiadocSender\FlowBase\";

        public const string PathToXsd = @"Xml\Xsd\";

        public const string AppBackgroundMission = "AppBackgroundMission";

        public const string QuasaNex = "QuasaNex";

        public const string WellarenInn = "7725088527";

        /// <summary>
        /// Evaluates to 180 seconds and is kept apart from DefaultCommandTimeout, which is 300
        /// seconds.
        /// </summary>
        public const int DbQueryTimeoutInSec = 60*3; // 3 min

        /// <summary>
        /// This is the Windows extended-length path prefix; prepending it lets file APIs accept
        /// paths longer than the classic MAX_PATH limit.
        /// </summary>
        public const string PrefixLongName = @"\\?\";

        public const int MaxRowsCountInGrid = 10000;
        public const string cBankRossiiName = "ЛК Банка России";
        public const string cCabimetCbName = "Переписка в ЛК Банка России";
        public const string KiasFlowName = "Документы КИАС";
        public const string BaseRoleName = "Базовая роль";
        public const int DefaultCommandTimeout = 300;

        /// <summary>
        /// Checks for the folder on every read and creates it if it is missing, so a folder deleted
        /// while the program runs comes back on the next access. Errors from the file system reach
        /// the caller.
        /// </summary>
        public static string DefaultFolderPath
        {
            get
            {
                if (!Directory.Exists(defaultFolder))
                    Directory.CreateDirectory(defaultFolder);

                return defaultFolder;
            }
        }
        /// <summary>
        /// Путь к папке для ключей
        /// </summary>
        public static string LicenseFolder
        {
            // Works like DefaultFolderPath. CreateDirectory also builds the two nested levels of
            // the relative path under the roaming application data folder.
            get
            {
                if (!Directory.Exists(licenseFolder))
                    Directory.CreateDirectory(licenseFolder);

                return licenseFolder;
            }
        }

        /// <summary>
        /// Uses an exact, case-sensitive match against taxComTransactionCodesMainDoc. For example,
        /// "Invoice" returns true, "invoice" returns false, and null returns false.
        /// </summary>
        public static bool isMainDocumentTaxCom(string TransactionCode)
        {
            return taxComTransactionCodesMainDoc.Contains(TransactionCode);
        }

        /// <summary>
        /// FromHtml parses these "#RRGGBB" strings once, when the type initializes.
        /// </summary>
        public static readonly Color ColorControlBackground = ColorTranslator.FromHtml("#F9FCFD");
        public static readonly Color DiadocBackColor = ColorTranslator.FromHtml("#7ee4d5");
        public static readonly Color ScanBackColor = ColorTranslator.FromHtml("#FFDEAD");
        public static readonly Color DiscDocBackColor = ColorTranslator.FromHtml("#FFCEAF");
        public static readonly Color SbisBackColor = ColorTranslator.FromHtml("#98D0FB");
        public static readonly Color TaxComBackColor = ColorTranslator.FromHtml("#ffecb3");
        public static readonly Color KiasBackColor = ColorTranslator.FromHtml("#FAECF2");
        public static readonly Color CabinetCbBackColor = ColorTranslator.FromHtml("#25A6E2");
        public static readonly Color CabinetCbTextColor = Color.White;

        public static readonly Color ColorPanelBackground = ColorTranslator.FromHtml("#DFEAF0");

        /// <summary>
        /// Extensions are stored lowercase and without a leading dot, so callers must strip the dot
        /// and lowercase a file's extension before comparing.
        /// </summary>
        public static string[] BitmapExtention = new[] { "bmp", "png", "tif", "tiff", "jpg", "jpeg", "gif" };
        public static string[] DigSignatureExtention = new[] { "sgn", "sig", "p7s", "pkcs7" };
        public static string[] MediaExtention = new[] { "wmv", "wma" };
        public static string[] Mp4Extention = new[] { "mp4", "m4a", "m4v", "mp4v", "m4p", "m4b", "3gp", "3gpp", "3gp2", "mov" };
        public static string[] Office2007Extention = new[] { "docx", "docxm", "xlsx", "xlsxm", "pptx" };
        public static string[] Office97Extention = new[] { "doc", "docm", "xls", "xlsm", "ppt" };
        public static string[] WellarenExtention = new[] { "b2t", "b2l", "oilic" };
        public static string[] WebExtention = new[] { "url", "html", "htm", "css" };

        public static string[] EdoTransferPrefix = new[] { "ON_NSCHFDOPPR", "ON_NKORSCHFDOPPR" };

        /// <summary>
        /// On Windows the Personal special folder is the user's Documents folder.
        /// </summary>
        static string defaultFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "ArchiveEDO");

        static string licenseFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), @"WELLAREN INFORM\Lic");

        /// <summary>
        /// This is the lookup set behind isMainDocumentTaxCom.
        /// </summary>
        public static readonly string[] taxComTransactionCodesMainDoc = new[] { "MainDocument", "Invoice" };

        // На случай добавление компании из Гардии
        public static string[] NativeInn = new[] { "7713015637", "7725088527" };
        public static string[] VelrolorInn = new[] { "7710541631" };

        public static string[] TspUrl = new[] { 
            "http://pki.skbkontur.ru/tsp/tsp.srf",
            "http://pki.sertum-pro.ru/tsp/tsp.srf",
            "http://pki.sertum-pro.ru/tsp2012/tsp.srf",
            "http://tax4.tensor.ru/tsp/tsp.srf",
            "http://tsp.taxcom.ru/tsp/tsp.srf",
            "http://tsp.roskazna.ru/tsp/tsp.srf",
            "http://tsp.roskazna.ru/tsp/tsp.srf"
        };
    }
}
