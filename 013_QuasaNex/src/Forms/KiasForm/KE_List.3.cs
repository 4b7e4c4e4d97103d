/*
 * Lets the user pick a valid GOST certificate with a private key, authorize with it against the
 * Kontur.Extern API, and choose one of the returned accounts. The form lists that account's
 * docflows in a filterable grid and stores the checked ones, with files and signatures, through
 * KonturExternDocument. Each HTTP call goes through ke_api_command, which builds the URL from
 * shared id fields that callers must set first and leaves a successful body in ke_answer. JSON is
 * read by text search, with helpers sharing the cursor json_pos and the text json_cont. Controls
 * are enabled step by step, so authorization precedes listing and listing precedes saving.
 */
using B2NF = B2Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Compression;

// скачивание списка документов и документов из Контур.Экстерн
namespace QuasaNex.Forms.KiasForm
{
    public partial class KE_List : Form
    {
        private string             ke_error                  = "";             // текст с информацией об ошибке
        /// <summary>
        /// Cleared when each ke_api_command call starts and filled only for status 200, 201 or 206.
        /// A failed call therefore leaves it empty, and every json_get_value on it returns empty.
        /// </summary>
        private string             ke_answer                 = "";             // полный ответ от сервера
        private string             ke_docflow_id             = "";             // id документооборота
        /// <summary>
        /// Sent as the skip query value of get_filter_docflows; empty means the first page, so
        /// get_list_docs clears it before paging.
        /// </summary>
        private string             sql_skip                  = "";             // смещение для постраничного запроса списка документооборотов
        private string             ke_client_secret          = "";             // клиентский секрет
        /// <summary>
        /// One serial per list_certs entry, in the same order; btn_auth_Click turns
        /// list_certs.SelectedIndex into a serial through it.
        /// </summary>
        private ArrayList          cert_sn                   = new ArrayList();// список серийников
        /// <summary>
        /// Parallel to list_accounts items: btn_auth_Click adds to both together, and get_list_docs
        /// indexes this list with list_accounts.SelectedIndex.
        /// </summary>
        private ArrayList          acc_ids                   = new ArrayList();// список id-шников учетных записей в Контур.Экстерн         
        private string             acc_inn                   = "";             // промежуточный ИНН для создания учетной записи
        private string             acc_kpp                   = "";             // промежуточный КПП для создания учетной записи
        private string             acc_naim                  = "";             // промежуточное наименоваине организации для создания учетной записи
        private string             ke_client_id              = "";             // клиентский ID
        private string             ke_thumbprint             = "";             // хэш сертификата
        /// <summary>
        /// Output of B2Utils.cades_decypher on the key from the first auth reply; ke_ekran escapes
        /// it into the get_auth2 form body.
        /// </summary>
        private string             ke_auth_answer            = "";             // параметр encrypted_key, полученный в результате первого запроса к API
        private string             json_value                = "";             // найденное значение в json-контенте
        /// <summary>
        /// Text that json_get_value, json_get_to_elem and the array helpers search; json_get_value
        /// replaces it with its contents argument whenever those are not blank.
        /// </summary>
        private string             json_cont                 = "";             // промежуточный текст для работы с json-данными
        /// <summary>
        /// Base64 of the certificate's RawData, filled by save_cert and sent as public_key by
        /// get_auth1.
        /// </summary>
        private string             ke_blob_cert              = "";             // закодированный максимально кодированный сертификат в Base64
        private string             ke_account_id             = "";             // промежуточный список id учетных записей
        private string             ke_cur_acc                = "";             // текущая учетная запись для работы
        private string             ke_inn                    = "";             // ИНН организации-контрагента
        private string             ke_kpp                    = "";             // КПП организации-контрагента
        private string             ke_document_id            = "";             // id документа в потоке Контур.Экстерн
        private string             ke_draft_id               = "";             // id контрольного шаблона Контур.Экстерн         
        private string             ke_signature_id           = "";             // id подписи в Контур.Экстерн
        private string             ke_content_id             = "";             // id контента в Контур.Экстерн
        private string             ke_dsign                  = "";             // присоединённая подпись для добавления в контрольный шаблон
        private string             ke_task_id                = "";             // id задачи в Контур.Экстерн
        private string             ke_payer_inn              = "";             // ИНН Плательщика
        private string             ke_payer_kpp              = "";             // КПП Плательщика
        /// <summary>
        /// Bearer token from get_auth2; ke_api_command attaches it as the Authorization header to
        /// each non-auth request.
        /// </summary>
        private string             ke_token                  = "";             // код для авторизации
        /// <summary>
        /// Has two uses. ke_save_content stores the requested range here, then overwrites it with
        /// the tail of the reply's Content-Range header. Upload commands send it as their
        /// Content-Range header, and the log appends it when it is set.
        /// </summary>
        private string             ke_content_range          = "";             // ключ для запроса Контур.Экстерн на загрузку информации отдельной частью файла
        private string             answer                    = "";             // ответ от сервера (самый последний)
        private string             ke_trace_id               = "";             // ответ от сервера о номере трассировки
        /// <summary>
        /// Raw body or error text of the latest request; ke_auth reads the token straight from it,
        /// and after an exception it holds the lowercased status text.
        /// </summary>
        private string             answer_                   = "";             // ответ от сервера, который уже обработали
        private string             ke_answer_code            = "";             // код ответа на запрос от сервера
        /// <summary>
        /// WebHeaderCollection.ToString of the latest received reply, one "Name: value" per line;
        /// ke_save_content searches it for Content-Range.
        /// </summary>
        private string             ke_headers                = "";             // заголовки в ответе от KE сервера
        private string             ke_ser_num                = "";             // серийник выбранного сертификата 
        /// <summary>
        /// INN from the chosen certificate's subject, set by get_inn_ul; btn_auth_Click lists only
        /// accounts with this INN, or all accounts when it is empty.
        /// </summary>
        private string             ke_cert_inn               = "";             // ИНН выбранного сертификата
        /// <summary>
        /// Position where json_get_value last found a value; get_list_docs compares two of these to
        /// tie an ЕФС-1 version key to its docflow.
        /// </summary>
        private int                json_place                = 0;              // расположение блока в json-контенте
        private DateTime           filter_date_from;                           // дата "с" в фильтре
        private DateTime           filter_date_to;                             // дата "по" в фильтре      
        private bool               file_was_cut              = false;          // указатель, что pdf-файл загружен не весь
        /// <summary>
        /// When true, ke_save_content stops after the first chunk and sets file_was_cut;
        /// btn_save_docs_Click clears it before each file so files arrive whole.
        /// </summary>
        private bool               download_only_first       = false;          // указатель о том,что нужно загружать полностью файл 
        private byte[]             ke_content_blob;                            // контент, полученный с сервера
        /// <summary>
        /// Bytes of the latest get_content reply; ke_save_content appends them to ke_content_blob.
        /// </summary>
        private byte[]             ke_content_part;                            // часть информации файла с сервера     
        /// <summary>
        /// btn_load_docs_Click sets it only after the first list build, so use_date_filter rebuilds
        /// only an existing list.
        /// </summary>
        private bool               filter_vkl                = false;          // параметр, указывающий, что нужно выполнить построение сортированного списка по документам
        /// <summary>
        /// Index into cmb_doc_type items (0 all, 1 ФНС, 2 СФР, 3 Росстат), applied by get_list_docs
        /// at its next run.
        /// </summary>
        private int                filter_doc_type           = 0;              // какой тип документа загружать
        /// <summary>
        /// Index into cmb_doc_name items, 0 to 6; get_list_docs maps each index to one or more form
        /// short names.
        /// </summary>
        private int                filter_doc_name           = 0;              // какое имя документа загружать
        private string             ke_filter_string          = "";             // строка фильтра для KE
        /// <summary>
        /// Inclusive byte bounds given to HttpWebRequest.AddRange for get_content; ke_save_content
        /// advances them by 1000000 per chunk.
        /// </summary>
        private long               range_from                = 0;              // с какой позиции нужно подгрузить информацию о файле
        private long               range_to                  = 0;              // по какую границу нужно подгрузить информацию о файле
        /// <summary>
        /// Shared cursor into json_cont or ke_answer, counted from 1, with 0 meaning not found.
        /// Most helpers read and move it, so the order of JSON calls matters.
        /// </summary>
        private int                json_pos                  = 0;              // текущая позиция в json-контенте       
        /// <summary>
        /// Copied from test_ke at authorization; when true, ke_api_command prefixes the domain of
        /// both hosts with "test".
        /// </summary>
        private bool               ke_test_mode              = false;          // переключатель тестового сервера
        private bool               ke_attachment             = false;          // файл ответа запрошен как вложение
        private bool               ke_warrant                = false;          // доверенное лицо
        /// <summary>
        /// Starts false, so an authorization failure in ke_api_command returns false without a
        /// dialog unless it is set.
        /// </summary>
        private bool               ke_show_auth_messages     = false;          // показывать ли сообщения об ошибках авторизации
        /// <summary>
        /// Follows the test-server checkbox and is read in btn_auth_Click, so a change applies from
        /// the next authorization.
        /// </summary>
        private bool               test_ke                   = false;          // переключатель признака тестового сааона
        
        /// <summary>
        /// Bytes stored as Blob of the main file row. These are the downloaded content, then the
        /// base64-decoded bytes for encrypted archives, then the first unpacked file for compressed
        /// ones.
        /// </summary>
        private byte[] _dbBlob;           

        /// <summary>
        /// Decoded bytes of the first detached signature, stored as Blob of the ".sig" row.
        /// </summary>
        private byte[] _dbSignBlob;       

        /// <summary>
        /// Decoded bytes of the second signature, stored as Blob of the ".2.sig" row.
        /// </summary>
        private byte[] _dbSecondSignBlob; 

        /// <summary>
        /// Disables each step after certificate choice, then fills list_certs; btn_auth is enabled
        /// only when at least one certificate qualifies.
        /// </summary>
        public KE_List()
        {
            InitializeComponent();
            test_ke = false;
            lbl_wait.Visible = false;
            chk_date_filter.Checked = false;
            chk_date_filter.Enabled = false;
            date_from.Enabled = false;
            date_to.Enabled = false;
            lbl_s.Enabled = false;
            lbl_po.Enabled = false;
            chkTestKontur.Checked = false;
            chkTestKontur.Visible = false;
            // Debug runs show and check the test-server box, so authorization goes to the test
            // hosts by default.
            if (QuasaNex.Core.ApplicationProperty.IsDebug)
            {
                test_ke = true;
                chkTestKontur.Checked = true;
                chkTestKontur.Visible = true;
            }
            btn_auth.Enabled = false;
            btn_save_docs.Enabled = false;
            btn_load_docs.Enabled = false;
            lbl_choose_account.Enabled = false;
            list_accounts.Items.Clear();
            list_certs.Items.Clear();
            list_accounts.Enabled = false;
            grid_docs.Rows.Clear();
            grid_docs.Enabled = false;
            lbl_doc_type.Enabled = false;
            btn_plus_all.Enabled = false;
            btn_minus_all.Enabled = false;
            cmb_doc_type.Enabled = false;
            lbl_doc_name.Enabled = false;
            cmb_doc_name.Enabled = false;

            // заполняем список действующих ГОСТ-сертификатов с закрытым ключом
            string cert_name;
            // X509Store built from a store name alone opens the current user's personal store; it
            // stays open only while the list is filled.
            X509Store store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection certs = store.Certificates;
            cert_sn.Clear();
            for (int i = 0; i < certs.Count; i++)
            {
                // Keeps certificates that have private key info whose provider name contains
                // "GOST" at an index above 0, and whose NotAfter is later than today's midnight.
                if ((X509CertificateHelper.GetPrivateKeyInfo(certs[i]) != null) && (X509CertificateHelper.GetPrivateKeyInfo(certs[i]).ProviderName.IndexOf("GOST") > 0) && (certs[i].NotAfter > DateTime.Today))
                {
                    cert_name = certs[i].GetNameInfo(X509NameType.SimpleName, false);
                    list_certs.Items.Add(cert_name + " до " + certs[i].NotAfter.ToShortDateString() + " " + certs[i].NotAfter.ToLongTimeString());
                    // The serial is added to cert_sn at the same index as its display text in
                    // list_certs, which btn_auth_Click depends on.
                    cert_sn.Add(certs[i].GetSerialNumberString());
                }
            }
            store.Close();
            // Without a qualifying certificate nothing is selected and btn_auth stays disabled, so
            // btn_auth_Click runs only with a selection.
            if (list_certs.Items.Count > 0)
            {
                list_certs.SelectedIndex = 0;
                btn_auth.Enabled = true;
            }
        }

        /// <summary>
        /// Maps period-begin and period-end texts shaped YYYY-MM-DDT... to a Russian period name.
        /// Year, half-year, quarter and nine-month spans are tested before falling back to the end
        /// date's month; the year comes from the start text.
        /// </summary>
        private string period_name(string p_start,string p_end) 
        {
            // Equal bounds give an empty name instead of a month.
            if( p_start == p_end)  return "";
            string temp, temp2;
            string year = str.left(p_start, 4);
            // Builds "DD.MM" from fixed offsets counted from 1. For begin "YYYY-07-01T…" and end
            // "YYYY-09-30T…", temp is "01.07" and temp2 is "30.09", which returns "3 квартал
            // YYYY".
            temp = str.mid(p_start, 9, 2) + "." + str.mid(p_start, 6, 2);
            temp2 = str.mid(p_end, 9, 2) + "." + str.mid(p_end, 6, 2);
            if (temp == "01.01" && temp2 == "31.12") return "год " + year;
            if (temp == "01.01" && temp2 == "30.06") return "1 полугодие " + year;
            if (temp == "01.01" && temp2 == "31.03") return "1 квартал " + year;
            if (temp == "01.07" && temp2 == "31.12") return "2 полугодие " + year;
            if (temp == "01.04" && temp2 == "30.06") return "2 квартал " + year;
            if (temp == "01.07" && temp2 == "30.09") return "3 квартал " + year;
            if (temp == "01.10" && temp2 == "31.12") return "4 квартал " + year;
            if (temp == "01.01" && temp2 == "30.09") return "9 месяцев " + year;
            // Fallback: the last two characters of "DD.MM" are the end month. Begin "YYYY-11-01T…"
            // and end "YYYY-11-30T…" match no span and yield "ноябрь YYYY"; an unknown month gives
            // an empty string.
            temp2 = str.right(temp2,2);
            if (temp2 == "01") return "январь " + year;
            if (temp2 == "02") return "февраль " + year;
            if (temp2 == "03") return "март " + year;
            if (temp2 == "04") return "апрель " + year;
            if (temp2 == "05") return "май " + year;
            if (temp2 == "06") return "июнь " + year;
            if (temp2 == "07") return "июль " + year;
            if (temp2 == "08") return "август " + year;
            if (temp2 == "09") return "сентябрь " + year;
            if (temp2 == "10") return "октябрь " + year;
            if (temp2 == "11") return "ноябрь " + year;
            if (temp2 == "12") return "декабрь " + year;
            return "";
        }

        /// <summary>
        /// Toggles only the pickers and their labels; filtering happens at the next get_list_docs.
        /// </summary>
        private void chk_date_filter_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_date_filter.Checked)
            {
                date_from.Enabled = true;
                date_to.Enabled = true;
                lbl_s.Enabled = true;
                lbl_po.Enabled = true;
            }
            else
            {
                date_from.Enabled = false;
                date_to.Enabled = false;
                lbl_s.Enabled = false;
                lbl_po.Enabled = false;
            }
            this.Refresh();
        }

        /// <summary>
        /// Rebuilds the list only when one is already loaded and the date filter is on.
        /// </summary>
        private void use_date_filter()
        {
            if ((filter_vkl) && (chk_date_filter.Checked)) get_list_docs();
        }

        private void date_to_close_up(object sender, EventArgs e)
        {
            
        }

        private void date_to_key_press(object sender, KeyPressEventArgs e)
        {
           
        }

        /// <summary>
        /// Puts the same bool into the check-box column of each row; btn_save_docs_Click reads that
        /// column through ToString.
        /// </summary>
        private void selector(bool plus )
        {
            int i;
            for (i=0; i<grid_docs.RowCount; i++)
            {
                grid_docs.Rows[i].Cells[0].Value = plus;
            }
            grid_docs.Refresh();
        }

        private void btn_plus_all_Click(object sender, EventArgs e)
        {
            selector(true);
        }

        private void btn_minus_all_Click(object sender, EventArgs e)
        {
            selector(false);
        }

        private void date_from_key_press(object sender, KeyPressEventArgs e)
        {
            
        }

        private void date_from_close_up(object sender, EventArgs e)
        {
            
        }

        // кнопка скачивания найденных в списке файлов
        private void btn_save_docs_Click(object sender, EventArgs e)
        {
            // The wait label switches to download text while the checked docflows are fetched and
            // stored.
            lbl_wait.Text = "Подождите, идет загрузка документов...";
            lbl_wait.Visible = true;
            bool any = false;
            byte[] ba = new byte[0];
            byte add_skip = 0;
            // Checked rows are handled in grid order. A failure returns from the handler, leaving
            // later rows unprocessed while docflows stored for earlier rows remain.
            for (int i = 0; i < grid_docs.RowCount; i++)
            {
                // get_list_docs adds the rows and sets column 0 to false, so the value is a boxed
                // bool printing "True" or "False".
                if (grid_docs.Rows[i].Cells[0].Value.ToString() == "True")
                {
                    Guid ke_guid;
                    any = true;
                    // Column 7 is the hidden _do_id column; the id goes into the field from which
                    // the get_docflow and signature URLs are built.
                    ke_docflow_id = grid_docs.Rows[i].Cells[7].Value.ToString();
                    // Rows whose id does not parse as a GUID are skipped silently but still count
                    // as selected for the final message.
                    if (Guid.TryParse(ke_docflow_id, out ke_guid))
                    {
                        QuasaNex.Download.KonturExtern.KonturExternDocument edo_search = new Download.KonturExtern.KonturExternDocument();

                        // проверяем, нет ли уже такого документооборота в БД
                        List<Domain.Items.Fns.ExternRow> KE_internalDocflows = edo_search.GetExternDocument(Guid.Empty);
                        // For each checked row the full GetExternDocument(Guid.Empty) list is
                        // fetched and scanned for this id; a hit skips the row, so a docflow is
                        // not stored twice.
                        bool docflow_exists = false;
                        for (int i_trash = 0; i_trash < KE_internalDocflows.Count; i_trash++)
                        {
                            if (KE_internalDocflows[i_trash].ExternDocFlowId == ke_guid)
                            {
                                docflow_exists = true;
                                break;
                            }
                        }
                        if (docflow_exists) continue;
                        
                        // Если такого документооборота в БД нет - делаем выгрузку
                        ke_api_command("get_docflow");
                        
                        // ---------------------------------------------------
                        // оформляем информацию о документообороте
                        // ---------------------------------------------------
                        string ke_own_id = json_get_value(ke_answer, "extern-user-id");
                        // Lookups here start at the beginning of ke_answer (from_start defaults to
                        // true) and take the first matching key. If get_docflow failed, ke_answer
                        // is empty, each value is empty and the documents search below returns 0,
                        // so the row is skipped.
                        string ke_own_doc_flow_id = json_get_value(ke_answer, "id");
                        // Shadows the ke_document_id field; it is filled from signature links and
                        // copied into the field right before each signature request.
                        string ke_document_id = "";
                        string ke_doc_type = json_get_value(ke_answer, "type");
                        string ke_doc_type_normal = doc_type(ke_doc_type);
                        // is_sfr_report controls the text encoding of uncompressed files, GZIP
                        // versus ZIP unpacking, UTF-8 reading of unpacked files, and whether
                        // signatures are attached.
                        bool is_sfr_report = false;
                        if (ke_doc_type_normal == "СФР")
                        {
                            is_sfr_report = true;
                        }
                        string ke_reciever = json_get_value(ke_answer, "recipient");
                        string payer_inn  = json_get_value(ke_answer, "payer-inn");
                        string payer_inn2 = "";
                        string payer_inn1 = payer_inn;
                        // A 20-character payer-inn with "-" at the 11th character is split into
                        // its first 10 and last 9 characters. "NNNNNNNNNN-KKKKKKKKK" gives
                        // "NNNNNNNNNN" and "KKKKKKKKK"; other values pass whole with an empty
                        // second part.
                        if ((str.mid(payer_inn, 11, 1) == "-") && (str.len(payer_inn) == 20))
                        {
                            payer_inn1 = str.left(payer_inn, 10);
                            payer_inn2 = str.right(payer_inn, 9);
                        }

                        string ke_knd = json_get_value(ke_answer, "knd");
                        string ke_form_shortname = json_get_value(ke_answer, "form-shortname");
                        bool b_neogranichen = false;
                        string ke_period = "";
                        string ke_begin_period = json_get_value(ke_answer, "period-begin");
                        string ke_end_period = json_get_value(ke_answer, "period-end");
                        // This minimum-date text marks an open-ended period, leaving the stored
                        // period text empty.
                        if (ke_end_period == "0001-01-01T00:00:00.0000000") b_neogranichen = true;
                        if (!b_neogranichen) ke_period = period_name(ke_begin_period, ke_end_period);
                        string ke_document_status = "";
                        string ke_docflow_status = json_get_value(ke_answer, "status");
                        string ke_docflow_success_status = json_get_value(ke_answer, "success-state");
                        // A finished docflow gets its name from the success-state, or "Завершен"
                        // when none of the three matches.
                        if ((str.instr(ke_docflow_status, ":finished")) > 0)
                        {
                            if ((str.instr(ke_docflow_success_status, ":failed")) > 0) ke_document_status = "Не принят";
                            if ((str.instr(ke_docflow_success_status, ":warning")) > 0) ke_document_status = "Принят с пред-ми";
                            if ((str.instr(ke_docflow_success_status, ":successful")) > 0) ke_document_status = "Принят";
                            if (ke_document_status == "") ke_document_status = "Завершен";
                        }
                        // These checks follow the finished block in order, so the last matching
                        // status marker overwrites earlier text.
                        if ((str.instr(ke_docflow_status, ":delivered")) > 0) ke_document_status = "Доставлен";
                        if ((str.instr(ke_docflow_status, ":sent")) > 0) ke_document_status = "Отправлен";
                        if ((str.instr(ke_docflow_status, ":response-processed")) > 0) ke_document_status = "Доставлен";
                        if ((str.instr(ke_docflow_status, ":response-arrived")) > 0) ke_document_status = "Получен ответ";
                        if ((str.instr(ke_docflow_status, ":received")) > 0) ke_document_status = "Получен";
                        if ((str.instr(ke_docflow_status, ":arrived")) > 0) ke_document_status = "Получен";
                        if ((str.instr(ke_docflow_status, ":processed")) > 0) ke_document_status = "Обработан";
                        // An unmatched combination stores the raw status and success-state joined
                        // by a comma, so the status is never empty.
                        if (ke_document_status == "") ke_document_status = ke_docflow_status + "," + ke_docflow_success_status;
                        string ke_send_date = json_get_value(ke_answer, "send-date");
                        // Turning "T" into a space gives "YYYY-MM-DD hh:mm:ss..." for
                        // DateTime.Parse in the row built below.
                        ke_send_date = str.replace(ke_send_date, "T", " ");
                        string ke_change_date = json_get_value(ke_answer, "last-change-date");
                        ke_change_date = str.replace(ke_change_date, "T", " ");
                        // Files are walked from the "documents" array onward; with no such array
                        // nothing is stored for this docflow.
                        json_pos = str.instr(ke_answer, "\"documents\": [");
                        if (json_pos != 0)
                        {
                            // создаём запись для файлового потока        
                            QuasaNex.Domain.Items.Fns.ExternRow newDocflow = new QuasaNex.Domain.Items.Fns.ExternRow();                                               
 
                            try
                            {
                                // Guid.Parse and DateTime.Parse throw on empty or malformed
                                // extracted text, and the catch then stops the whole handler.
                                newDocflow = new QuasaNex.Domain.Items.Fns.ExternRow
                                {
                                    Guid = Guid.NewGuid(),
                                    ExternDocFlowId = Guid.Parse(ke_own_doc_flow_id),
                                    ExternUserAccountId = Guid.Parse(ke_own_id),
                                    Type = ke_doc_type,
                                    Knd = ke_knd,
                                    Regulator = ke_doc_type_normal,
                                    Reciever = ke_reciever,
                                    DocumentName = ke_form_shortname,
                                    Status = ke_document_status,
                                    SendDate = DateTime.Parse(ke_send_date),
                                    LastStatusDate = DateTime.Parse(ke_change_date),
                                    Period = ke_period
                                };
                            }
                            catch
                            {
                                MessageBox.Show("Ошибка при попытке создать документооборот.", "Создание документооборота");
                                lbl_wait.Visible = false;
                                return;
                            };
                            if (newDocflow == null) 
                            {
                                MessageBox.Show("Документооборот не был создан.", "Создание документооборота");
                                lbl_wait.Visible = false;
                                return;
                            }

                            // GetMyOrganization gets the INN and the KPP part, which is empty when
                            // payer-inn was not split; an exception stops the handler and shows
                            // that pair.
                            try
                            {
                                // поиск организации для определения БД для записи
                                newDocflow.OrganizationId = QuasaNex.Download.KonturExtern.KonturExternDocument.GetMyOrganization(payer_inn1, payer_inn2); 
                            }
                            catch 
                            {
                                MessageBox.Show("Не удалось найти организацию по ИНН/КПП (" + payer_inn1 + "/" + payer_inn2 + ")", "Добавление организации из справочника");
                                lbl_wait.Visible = false;
                                return;
                            }

                            // перебираем все файлы, которые относятся к данному документообороту
                            do
                            {
                                // Leaves the handler once the cursor is past the end of the
                                // answer.
                                if (json_pos > str.len(ke_answer))
                                {
                                    return;
                                };
                                // Each pass starts at the next "description" key after the cursor;
                                // when none is left, json_pos is 0 and the do-while ends after
                                // this pass.
                                json_pos = str.instr(json_pos, ke_answer, "\"description\": ");
                                if (json_pos != 0)
                                {
                                    // The file id is the closest "id" key before the description,
                                    // found backward. Later lookups go forward from where the
                                    // previous one stopped, reading type, filename, content-type,
                                    // content-id, encrypted, compressed and compression-type in
                                    // that order. A key absent here would come from a later
                                    // document.
                                    string file_guid = json_get_value(ke_answer, "id", false, true);
                                    string file_type = json_get_value(ke_answer, "type", false, false);
                                    string file_name = json_get_value(ke_answer, "filename", false, false);
                                    string file_content_type = json_get_value(ke_answer, "content-type", false, false);
                                    string file_content_id = json_get_value(ke_answer, "content-id", false, false);
                                    string file_encrypted = json_get_value(ke_answer, "encrypted", false, false);
                                    bool b_encrypted = false;
                                    if (file_encrypted == "true")
                                    {
                                        b_encrypted = true;
                                    };

                                    string file_compressed = json_get_value(ke_answer, "compressed", false, false);

                                    bool b_compressed = false;
                                    if (file_compressed == "true") b_compressed = true;
                                    string compression_type = json_get_value(ke_answer, "compression-type", false, false);
                                    string ke_signatureId = "";
                                    string ke_signatureId1 = "";
                                    string signatureContent1, signatureContent2;
                                    signatureContent1 = "";
                                    signatureContent2 = "";
                                    add_skip = 0;
                                    // add_skip is the number of signatures to fetch. It is 0 for a
                                    // file named TR_DEKL.XML in any letter case, and 1 otherwise.
                                    // It is 2 for an fns534-report file when the whole answer, not
                                    // just this document, holds both the finished status and the
                                    // successful state.
                                    if (str.ucase(file_name) != "TR_DEKL.XML") add_skip = 1;
                                    if ((file_type == "urn:document:fns534-report") && (str.instr(ke_answer, "urn:docflow-common-status:finished") > 0) && (str.instr(ke_answer, "urn:docflow-state:successful") > 0)) add_skip = 2;
                                    ke_signatureId = "";
                                    ke_signatureId1 = "";
                                    signatureContent1 = "";
                                    signatureContent2 = "";
                                    int signature_pos;
                                    if (add_skip > 0)
                                    {
                                        // Signature links read ".../documents/{36-char
                                        // id}/signatures/{36-char id}". With p at "signatures/",
                                        // the document id begins 37 characters before (id plus
                                        // slash) and the signature id 11 characters after, the
                                        // length of "signatures/".
                                        signature_pos = str.instr(json_pos, ke_answer, "signatures/");
                                        if (signature_pos > 0)
                                        {
                                            ke_document_id = str.mid(ke_answer, signature_pos - 37, 36);
                                            ke_signatureId = str.mid(ke_answer, signature_pos + 11, 36);
                                        };
                                        if (add_skip == 2)
                                        {
                                            // For two signatures the next occurrence after the
                                            // first is passed over, and the id comes from the
                                            // third "signatures/" after the cursor; without a
                                            // second occurrence the second id stays empty.
                                            signature_pos = str.instr(signature_pos + 1, ke_answer, "signatures/");
                                            if (signature_pos > 0)
                                            {
                                                signature_pos = str.instr(signature_pos + 1, ke_answer, "signatures/");
                                                ke_signatureId1 = str.mid(ke_answer, signature_pos + 11, 36);
                                            }

                                        };
                                    };
                                    // записываем информацию о файле, который нужно подгрузить с сервера
                                    ke_content_id = file_content_id;
                                    // Makes ke_save_content fetch every chunk of this file rather
                                    // than only the first.
                                    download_only_first = false;
                                    // сохраняем старый ke_answer, так как он понадобится для оформления информации о документообороте
                                    string ke_answer_temp = ke_answer;
                                    // запрашиваем бинарное тело получаемого файла
                                    if (!ke_save_content())
                                    {
                                        // A failed download ends the handler; this docflow is not
                                        // stored, while docflows stored for earlier rows remain.
                                        lbl_wait.Visible = false;
                                        return;
                                    };
                                    // The blob is set to the raw downloaded bytes as soon as the
                                    // download succeeds; the compressed branch below may replace
                                    // it.
                                    _dbBlob = ke_content_blob;
                                    // загружаем файл и подписи в string для записи в базу
                                    string file_cont = "";
                                    // Decoding follows three rules. text/plain uses code page 866.
                                    // Encrypted, compressed, non-СФР and PDF content uses code
                                    // page 1251, and only plain СФР content of other types is read
                                    // as UTF-8.
                                    if (file_content_type == "text/plain")
                                    {
                                        file_cont = Encoding.GetEncoding(866).GetString(ke_content_blob);
                                    }
                                    else
                                    {
                                        if ((b_encrypted) || (b_compressed) || (!(is_sfr_report)) || (file_content_type == "application/pdf"))
                                        {
                                            file_cont = Encoding.GetEncoding(1251).GetString(ke_content_blob);
                                        }
                                        else
                                        {
                                            file_cont = Encoding.UTF8.GetString(ke_content_blob);
                                        }
                                    };
                                    // The decrypted text replaces the downloaded text; compressed
                                    // files then treat it as base64.
                                    if (b_encrypted) file_cont = B2NF.cades_decypher(file_cont, false);
                                    // Empty text, for example from an empty download, skips
                                    // unpacking, so the raw blob and empty content are stored.
                                    if (file_cont != "")
                                    {
                                        if (b_compressed)
                                        {
                                            // создаем временную папку для хранения файлов из архива
                                            string folderName = System.IO.Path.GetTempPath();
                                            // A new GUID-named folder under the temp path holds
                                            // only this file's unpacked entries, so
                                            // Directory.GetFiles below lists just them.
                                            Guid uuid = Guid.NewGuid();
                                            string Work_Path = Path.Combine(folderName, uuid.ToString());
                                            try
                                            {
                                                Directory.CreateDirectory(Work_Path);
                                            }
                                            catch
                                            {
                                                lbl_wait.Visible = false;
                                                return;
                                            }
                                            // For encrypted archives the decrypted text is base64;
                                            // its bytes become the blob and, through code page
                                            // 1251, the archive text.
                                            if (b_encrypted)
                                            {
                                                byte[] b1 = System.Convert.FromBase64String(file_cont);
                                                file_cont = Encoding.GetEncoding(1251).GetString(b1);
                                                _dbBlob = b1;
                                            }
                                            // The archive text reaching here was produced with
                                            // code page 1251 on every path, and it is written to a
                                            // new temp file with that code page.
                                            string temp1 = System.IO.Path.GetTempFileName();
                                            System.IO.File.WriteAllText(temp1, file_cont, Encoding.GetEncoding(1251));
                                            string temp2 = "";  // имя файла после декомпрессии из GZIP
                                            // СФР archives go through DecompressGZIPFile, which
                                            // returns the unpacked file name in temp2; others are
                                            // unzipped into the GUID folder.
                                            if (is_sfr_report)
                                            {
                                                B2Utils.DecompressGZIPFile(temp1, out temp2);
                                            }
                                            else
                                            {
                                                B2Utils.UnZip(temp1, Work_Path);
                                            };
                                            // For СФР only slot 0 is filled, with the GZIP output;
                                            // otherwise the array becomes the folder listing.
                                            // Either way only directories[0] is read.
                                            string[] directories = new string[10];
                                            if (!is_sfr_report)
                                            {
                                                // читаем список раскомпрессированных файлов
                                                directories = Directory.GetFiles(Work_Path);
                                            }
                                            else
                                            {
                                                directories[0] = temp2;
                                            };
                                            // With no unpacked file the handler returns.
                                            if (directories == null) return;
                                            if (directories.Count() == 0) return;
                                            // СФР and stat-report files are read as UTF-8 and
                                            // others as code page 1251; the blob is the unpacked
                                            // file's bytes in both cases.
                                            if ((is_sfr_report) || (file_type == "urn:document:stat-report"))
                                            {
                                                file_cont = System.IO.File.ReadAllText(directories[0], Encoding.UTF8);
                                            }
                                            else
                                            {
                                                file_cont = System.IO.File.ReadAllText(directories[0], Encoding.GetEncoding(1251));
                                            }
                                            
                                            // The stored blob becomes the unpacked bytes,
                                            // replacing the archive bytes set earlier.
                                            byte[] SendDecompressedReportBinary = System.IO.File.ReadAllBytes(directories[0]);
                                             _dbBlob = SendDecompressedReportBinary;
                                        };

                                    };

                                    // скачиваем первую подпись, если необходимо
                                    if (ke_signatureId != "")
                                    {
                                        // The signature URL is built from fields, so the local
                                        // document id is copied into the field; ke_docflow_id
                                        // still holds this row's docflow.
                                        this.ke_document_id = ke_document_id;
                                        ke_signature_id = ke_signatureId;
                                        // If the request fails, ke_answer is empty, the base64
                                        // decode yields no bytes, signatureContent1 stays empty
                                        // and no signature row is added.
                                        ke_api_command("get_docflow_document_signature_content");
                                        // The content arrives as a JSON string; its first and last
                                        // characters, the quotes, are removed before base64
                                        // decoding.
                                        if (str.left(ke_answer, 1) == "\"")
                                        {
                                            ke_answer = str.mid(ke_answer, 2, str.len(ke_answer) - 2);
                                        };
                                        // The signature is kept both as code page 1251 text for
                                        // FileContent and as raw bytes for Blob.
                                        ba = System.Convert.FromBase64String(ke_answer);
                                        signatureContent1 = Encoding.GetEncoding(1251).GetString(ba);
                                        _dbSignBlob = ba;
                                    };

                                    // скачиваем вторую подпись, если необходимо
                                    if (ke_signatureId1 != "")
                                    {
                                        this.ke_document_id = ke_document_id;
                                        ke_signature_id = ke_signatureId1;
                                        ke_api_command("get_docflow_document_signature_content");
                                        if (str.left(ke_answer, 1) == "\"")
                                        {
                                            ke_answer = str.mid(ke_answer, 2, str.len(ke_answer) - 2);
                                        };
                                        ba = System.Convert.FromBase64String(ke_answer);
                                        signatureContent2 = Encoding.GetEncoding(1251).GetString(ba);
                                        _dbSecondSignBlob = ba;

                                    };

                                    // записываем основной файл к документообороту
                                    try
                                    {
                                        // The main file row points to the document by FileId and
                                        // to the docflow by OuterFlowGuid; Guid.Parse of an empty
                                        // file id throws and stops the handler.
                                        Domain.Items.Fns.ExternFLowFileRow kePackageFile = new Domain.Items.Fns.ExternFLowFileRow
                                        {
                                            FileContent = file_cont,
                                            FileFormat = file_content_type,
                                            FileId = Guid.Parse(file_guid),
                                            FileName = file_name,
                                            FileType = file_type,
                                            Guid = Guid.NewGuid(),
                                            OuterFlowGuid = Guid.Parse(ke_own_doc_flow_id),
                                            Blob = _dbBlob
                                        };
                                        newDocflow.ExternFLowFiles.Add(kePackageFile);
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Ошибка при добавлении файла к документообороту.", "Создание файла");
                                        lbl_wait.Visible = false;
                                        return;
                                    };
                                    // Signatures of СФР docflows are downloaded but not attached
                                    // to the stored docflow.
                                    if (!is_sfr_report)
                                    {
                                        // записываем первый файл отделённой подписи к документообороту
                                        if ((signatureContent1 != null) && (signatureContent1 != ""))
                                        {
                                            try
                                            {
                                                // The first signature row shares the document's
                                                // FileId and is told apart by the ".sig" name and
                                                // the ":signature1" FileType suffix.
                                                Domain.Items.Fns.ExternFLowFileRow kePackageFile = new Domain.Items.Fns.ExternFLowFileRow
                                                {
                                                    FileContent = signatureContent1,
                                                    FileFormat = "signature",
                                                    FileId = Guid.Parse(file_guid),
                                                    FileName = file_name + ".sig",
                                                    FileType = file_type + ":signature1",
                                                    Guid = Guid.NewGuid(),
                                                    OuterFlowGuid = Guid.Parse(ke_own_doc_flow_id),
                                                    Blob = _dbSignBlob
                                                };
                                                newDocflow.ExternFLowFiles.Add(kePackageFile);
                                            }
                                            catch
                                            {
                                                MessageBox.Show("Ошибка при добавлении первой подписи к документообороту.", "Создание файла подписи");
                                                lbl_wait.Visible = false;
                                                return;
                                            };
                                        };
                                        // записываем второй файл отделённой подписи к документообороту
                                        if ((signatureContent2 != null) && (signatureContent2 != ""))
                                        {
                                            try
                                            {
                                                // The second signature row uses ".2.sig" and
                                                // ":signature2" in the same way.
                                                Domain.Items.Fns.ExternFLowFileRow kePackageFile = new Domain.Items.Fns.ExternFLowFileRow
                                                {

                                                    FileContent = signatureContent2,
                                                    FileFormat = "signature",
                                                    FileId = Guid.Parse(file_guid),
                                                    FileName = file_name + ".2.sig",
                                                    FileType = file_type + ":signature2",
                                                    Guid = Guid.NewGuid(),
                                                    OuterFlowGuid = Guid.Parse(ke_own_doc_flow_id),
                                                    Blob = _dbSecondSignBlob
                                                };
                                                newDocflow.ExternFLowFiles.Add(kePackageFile);
                                            }
                                            catch
                                            {
                                                MessageBox.Show("Ошибка при добавлении второй подписи к документообороту.", "Создание файла подписи");
                                                lbl_wait.Visible = false;
                                                return;
                                            };
                                        };
                                    };

                                    // возвращаем значение переменной к текущему состоянию
                                    ke_answer = ke_answer_temp;

                                };
                            }
                            while (json_pos > 0);

                            // сохраняем информацию о документообороте в db

                            QuasaNex.Download.KonturExtern.KonturExternDocument newDocflowStore = new Download.KonturExtern.KonturExternDocument();
                           
                            long result;

                            try
                            {            
                                // The docflow and all its collected file rows are written in one
                                // AddExternDocument call after the file loop.
                                result = newDocflowStore.AddExternDocument(newDocflow);
                            }
                            catch
                            {
                                MessageBox.Show("Произошла ошибка при попытке записать документооборот в базу данных.", "Запись документооборота в базу данных");
                                lbl_wait.Visible = false;
                                return;
                            };

                            // A zero result counts as a failed write and stops the handler.
                            if (result == 0)
                            {
                                MessageBox.Show("Не удалось записать документооборот в базу данных.", "Запись документооборота в базу данных");
                                lbl_wait.Visible = false;
                                return;
                            };
                        };
                    };
                };
            };
            // The completion message appears whenever any row was checked, even if each checked
            // row was skipped as stored or not a GUID; then every checkbox is cleared.
            lbl_wait.Visible = false;
            if (!any)
            {
                MessageBox.Show("Выберите хотя бы один документ для загрузки.", "Загрузка документов из Контур.Экстерн");
            }
            else
            {
                MessageBox.Show("Загрузка документов завершена.", "Загрузка документов из Контур.Экстерн");
                for (int i = 0; i < grid_docs.RowCount; i++)
                {
                    grid_docs.Rows[i].Cells[0].Value = false;
                }
                grid_docs.Refresh();
            }
        }

        private void cmb_doc_name_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the index only; the grid changes at the next get_list_docs.
            filter_doc_name = cmb_doc_name.SelectedIndex;
        }

        private void date_from_ValueChanged(object sender, EventArgs e)
        {
            
        }

        private void cmb_doc_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the index only; get_list_docs applies it at its next run.
            filter_doc_type = cmb_doc_type.SelectedIndex;
        }

        /// <summary>
        /// Changes test_ke only; ke_test_mode and the client id and secret follow at the next
        /// btn_auth_Click.
        /// </summary>
        private void chkTestKontur_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTestKontur.Checked)
            {
                
                test_ke = true;
            }
            else
            {

                test_ke = false;
            }
        }

        // контролирующий орган по типу документооборота
        private string doc_type(string ke_doc_type)
        {
            // Tests run in order and the first contained marker wins. "urn:document:stat-report"
            // gives "Росстат", and a type without a marker comes back unchanged.
            if (str.instr(ke_doc_type, ":fns534") > 0) return "ФНС";
            if (str.instr(ke_doc_type, ":sfr") > 0) return "СФР";
            if (str.instr(ke_doc_type, ":stat") > 0) return "Росстат";
            if (str.instr(ke_doc_type, ":pfr") > 0) return "ПФР";
            return ke_doc_type;
        }

        /// <summary>
        /// Takes the first 10 characters of DateTime.ToString and parses them with 00:00:00; the
        /// current culture must print a 10-character date first.
        /// </summary>
        private DateTime date_ot_good(DateTime date_ot_bad)
        {
            return DateTime.Parse(str.left(date_ot_bad.ToString(), 10) + " 00:00:00");
        }

        /// <summary>
        /// Same cut with 23:59:59 appended, the inclusive end of the chosen day for the send-date
        /// test.
        /// </summary>
        private DateTime date_do_good(DateTime date_do_bad)
        {
            return DateTime.Parse(str.left(date_do_bad.ToString(), 10) + " 23:59:59");
        }

        /// <summary>
        /// Keeps 19 characters and swaps "T" for a space: "YYYY-MM-DDThh:mm:ss.fffffff" becomes
        /// "YYYY-MM-DD hh:mm:ss" for display and parsing.
        /// </summary>
        private string fine_date(string raw_date)
        {
            return str.replace(str.left(raw_date, 19), "T", " ");
        }

        // построение списка документооборотов по выбранной учетной записи
        private void get_list_docs()
        {
            string skip_text, total_text;
            int skip = 0;
            int total = 0;
            int count = 0;
            // With an empty skip the first request asks for the first page.
            sql_skip = "";
            lbl_wait.Visible = true;
            lbl_wait.Refresh();
            try
            {
                // acc_ids runs parallel to list_accounts. Without a selection the index is -1, the
                // lookup throws, and the method returns without touching the grid.
                ke_account_id = acc_ids[list_accounts.SelectedIndex].ToString();
            }
            catch
            {
                lbl_wait.Visible = false;
                return;
            }
            // Cleared once before paging, so pages accumulate and count equals the grid's row
            // count.
            grid_docs.Rows.Clear();
            while (true)
            {
                try
                {
                    // ke_api_command reports errors itself and returns false, and the catch covers
                    // exceptions that escape it. After a failed request ke_answer is empty,
                    // int.Parse below throws, and the method returns.
                    ke_api_command("get_filter_docflows");
                }
                catch
                {
                    lbl_wait.Visible = false;
                    return;
                }
                // skip and total-count come from the page wrapper via searches from the answer's
                // start.
                skip_text = json_get_value(ke_answer, "skip");
                total_text = json_get_value(ke_answer, "total-count");
                try
                {
                    skip = int.Parse(skip_text);
                    total = int.Parse(total_text);
                }
                catch
                {
                    lbl_wait.Visible = false;
                    return;
                }
                // Positions json_cont and json_pos on the "docflows-page-item" array. If the key
                // is missing, or "]" follows "[", an error is shown and the method returns,
                // keeping rows of earlier pages.
                if (!json_start_array(ke_answer, "docflows-page-item"))
                {
                    lbl_wait.Visible = false;
                    MessageBox.Show("Произошла ошибка при получении списка документооборотов в Контур.Экстерн.", "Ошибка");
                    return;
                }
                // помечаем версию формата ЕФС-1 с разделом 2 (4-ФСС)
                json_cont = str.replace(json_cont, "\"version\": \"3000703\"", "\"versionefs1good\": \"3000703\"");
                // Before this loop the "version" key with that one value was renamed, so a lookup
                // of "versionefs1good" matches only it. One docflow is read per pass.
                // json_get_array_value searches forward from json_pos without moving it, so fields
                // come from text after the current item's "id".
                do
                {
                    bool efs1_section2 = false;
                    string docflow_id = json_get_array_value("id");
                    string form_name = json_get_array_value("form-shortname");
                    // json_place now marks where the form name's value starts, for comparison with
                    // the version's position.
                    int name_place = json_place;
                    if (form_name == "ЕФС-1")
                    {
                        int version_place = 0;
                        string version = json_get_array_value("versionefs1good");
                        if (version != "") version_place = json_place;
                        // The version belongs to this ЕФС-1 item only if it follows the name by
                        // fewer than 600 characters. A name at 400 and a version at 900 are 500
                        // apart, which means section 2; a version first found at 1100 is 700 away
                        // and is ignored.
                        if ((version_place > 0) && (name_place > 0) && (version_place > name_place) && (version_place - name_place < 600)) efs1_section2 = true;
                    }
                    string type = json_get_array_value("type");
                    string recipient = json_get_array_value("recipient");
                    string change_date = json_get_array_value("last-change-date");
                    string send_date = json_get_array_value("send-date");
                    string begin_period = json_get_array_value("period-begin");
                    string end_period = json_get_array_value("period-end");
                    bool unlimited = false;
                    // The minimum-date text marks an open period, whose period cell stays empty.
                    if (end_period == "0001-01-01T00:00:00.0000000") unlimited = true;

                    bool type_ok = false;
                    // filter_doc_type mirrors cmb_doc_type. Index 0 admits every type, and 1–3
                    // compare doc_type's result with ФНС, СФР or Росстат. Types mapped to ПФР pass
                    // only under 0.
                    if (filter_doc_type == 0)
                    {
                        type_ok = true;
                    }
                    else
                    {
                        if ((filter_doc_type == 1) && (doc_type(type) == "ФНС")) type_ok = true;
                        if ((filter_doc_type == 2) && (doc_type(type) == "СФР")) type_ok = true;
                        if ((filter_doc_type == 3) && (doc_type(type) == "Росстат")) type_ok = true;
                    }

                    bool name_ok = false;
                    // filter_doc_name mirrors cmb_doc_name. Indexes 1–4 compare the lowercase
                    // short name with one full form name each, 5 requires ЕФС-1 with section 2,
                    // and 6 admits any of those five cases.
                    if (filter_doc_name == 0)
                    {
                        name_ok = true;
                    }
                    else
                    {
                        if ((filter_doc_name == 1) && (str.lcase(form_name) == "ндс")) name_ok = true;
                        if ((filter_doc_name == 2) && (str.lcase(form_name) == "расчет по страховым взносам")) name_ok = true;
                        if ((filter_doc_name == 3) && (str.lcase(form_name) == "персонифицированные сведения о физических лицах")) name_ok = true;
                        if ((filter_doc_name == 4) && (str.lcase(form_name) == "6-ндфл")) name_ok = true;
                        if ((filter_doc_name == 5) && (str.lcase(form_name) == "ефс-1") && (efs1_section2)) name_ok = true;
                        if (filter_doc_name == 6)
                        {
                            if ((str.lcase(form_name) == "ндс") || (str.lcase(form_name) == "расчет по страховым взносам") || (str.lcase(form_name) == "персонифицированные сведения о физических лицах") || (str.lcase(form_name) == "6-ндфл") || ((str.lcase(form_name) == "ефс-1") && (efs1_section2))) name_ok = true;
                        }
                    }
                    // The display name changes only after filtering, so the filters compare the
                    // server's own name.
                    if ((str.lcase(form_name) == "ефс-1") && (efs1_section2)) form_name = "ЕФС-1. Раздел 2 4-ФСС";

                    bool date_ok = true;
                    // With the date filter on, a row passes when its send date falls within the
                    // whole chosen days. The same day in both pickers keeps sends from 00:00:00 to
                    // 23:59:59 of it.
                    if (chk_date_filter.Checked)
                    {
                        date_ok = false;
                        try
                        {
                            DateTime from_date = date_ot_good(date_from.Value);
                            DateTime to_date = date_do_good(date_to.Value);
                            DateTime doc_date = DateTime.Parse(fine_date(send_date));
                            if ((doc_date >= from_date) && (doc_date <= to_date)) date_ok = true;
                        }
                        catch
                        {
                            // A send date or picker value that fails to parse keeps the row.
                            date_ok = true;
                        }
                    }

                    if (type_ok && name_ok && date_ok)
                    {
                        // count is incremented first, so count - 1 indexes the row just added.
                        // Cells follow the designer's column order, and column 7 keeps the docflow
                        // id for btn_save_docs_Click.
                        grid_docs.Rows.Add();
                        count++;
                        grid_docs.Rows[count - 1].Cells[0].Value = false;
                        grid_docs.Rows[count - 1].Cells[1].Value = recipient;
                        grid_docs.Rows[count - 1].Cells[2].Value = doc_type(type);
                        grid_docs.Rows[count - 1].Cells[3].Value = form_name;
                        grid_docs.Rows[count - 1].Cells[4].Value = "";
                        if (!unlimited) grid_docs.Rows[count - 1].Cells[4].Value = period_name(begin_period, end_period);
                        grid_docs.Rows[count - 1].Cells[5].Value = fine_date(send_date);
                        grid_docs.Rows[count - 1].Cells[6].Value = fine_date(change_date);
                        grid_docs.Rows[count - 1].Cells[7].Value = docflow_id;
                    }
                    // Moves the cursor to the next "abonent-id" so the following "id" search lands
                    // in the next item; when the search returns the cursor itself, the item loop
                    // stops.
                    int next_pos = str.instr(json_pos, json_cont, "\"abonent-id\": ");
                    if (next_pos == json_pos) break;
                    json_pos = next_pos;
                }
                while (json_accounts_next_array("id"));
                // Pages hold 100 items. With total-count 130 the requests use skip 0 and 100, and
                // after the second one 100 + 100 >= 130 ends paging.
                if (skip + 100 >= total) break;
                sql_skip = (skip + 100).ToString();
            }
            // The label shows the rows that passed the filters, not the server's total-count.
            lbl_kol_vo.Text = "Количество документов в списке: " + count.ToString();
            lbl_kol_vo.Refresh();
            lbl_wait.Visible = false;
        }

        private void btn_load_docs_Click(object sender, EventArgs e)
        {
            // filter_vkl stays false during the build and turns true afterwards, from which point
            // use_date_filter may rebuild.
            filter_vkl = false;
            get_list_docs();
            // The grid, filters and save button are enabled after get_list_docs returns, including
            // when it returned early.
            grid_docs.Enabled = true;
            lbl_doc_type.Enabled = true;
            btn_plus_all.Enabled = true;
            btn_minus_all.Enabled = true;
            cmb_doc_type.Enabled = true;
            lbl_doc_name.Enabled = true;
            cmb_doc_name.Enabled = true;
            btn_save_docs.Enabled = true;
            filter_vkl = true;
            chk_date_filter.Enabled = true;
        }

        private void btn_exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        // авторизация по выбранному сертификату и получение списка учетных записей
        private void btn_auth_Click(object sender, EventArgs e)
        {
            // The flow is gated on B2Utils.cades_present, since ke_auth passes the server's key to
            // B2Utils.cades_decypher.
            if (!B2Utils.cades_present())
            {
                MessageBox.Show("Отсутствует необходимый компонент: Cadescom");
                return;
            }
            // Picks the test or production client id and secret and sets ke_test_mode, which
            // chooses the hosts in ke_api_command.
            if (test_ke)
            {
                ke_test_mode = true;
                ke_client_id = "<TEST_CLIENT_ID>";
                ke_client_secret = "<TEST_CLIENT_SECRET>";
            }
            else
            {
                ke_test_mode = false;
                ke_client_id = "<CLIENT_ID>";
                ke_client_secret = "<CLIENT_SECRET>";
            }
            // cert_sn runs parallel to list_certs; save_cert in ke_auth finds the certificate by
            // this serial.
            ke_ser_num = cert_sn[list_certs.SelectedIndex].ToString();
            if (ke_auth())
            {
                MessageBox.Show("Авторизация выполнена успешно.", "Авторизация");
            }
            else
            {
                MessageBox.Show("При попытке авторизации произошла ошибка.", "Авторизация");
                return;
            }
            // Lists the accounts reachable with the new token; on failure the previous account
            // list is left as it was.
            if (!ke_api_command("get_accounts"))
            {
                MessageBox.Show("При получении списка учетных записей произошла ошибка.", "Авторизация");
                return;
            }
            // Old accounts, rows and ids are cleared only after both requests succeed, and the
            // account controls stay disabled until an account qualifies.
            list_accounts.Items.Clear();
            grid_docs.Rows.Clear();
            lbl_kol_vo.Text = "Количество документов в списке: 0";
            lbl_kol_vo.Refresh();
            acc_ids.Clear();
            lbl_choose_account.Enabled = false;
            list_accounts.Enabled = false;
            btn_load_docs.Enabled = false;
            // A total-count of "0" short-circuits before json_start_array runs; otherwise
            // json_start_array positions the cursor on the accounts array.
            if ((str.trim(json_get_value(ke_answer, "total-count")) == "0") || (!json_start_array(ke_answer, "accounts")))
            {
                MessageBox.Show("У выбранного пользователя нет учетных записей в Контур.Экстерн.", "Авторизация");
                return;
            }
            do
            {
                // Quotes and backslashes are stripped from the organization name before display.
                string org_name = minus_quotas(json_get_array_value("organization-name"));
                org_name = str.replace(org_name, "\\", "");
                string web_access = json_get_array_value("has-web-access");
                string org_inn = json_get_array_value("inn");
                // An account is listed only when its INN equals the certificate's INN, or the
                // certificate had none, and its has-web-access value is "true".
                if ((org_inn == ke_cert_inn) || (ke_cert_inn == ""))
                {
                    if (web_access == "true")
                    {
                        string account_name;
                        string org_kpp = "";
                        try
                        {
                            org_kpp = json_get_array_value("kpp");
                        }
                        catch
                        {
                        }
                        if (org_kpp != "")
                        {
                            account_name = org_name + " (" + org_inn + "-" + org_kpp + ")";
                        }
                        else
                        {
                            account_name = org_name + " (" + org_inn + ")";
                        }
                        list_accounts.Items.Add(account_name);
                        // The id is read from the same cursor as the other fields, keeping acc_ids
                        // aligned with the list items.
                        acc_ids.Add(json_get_array_value("id"));
                    }
                }
                // Searches ke_answer, whose text equals json_cont here, and moves the cursor to
                // the next "abonent-id", so json_accounts_next_array finds that account's "id".
                json_pos = str.instr(json_pos, ke_answer, "\"abonent-id\": ");
            }
            while (json_accounts_next_array("id"));
            // With no qualifying account the method returns silently and listing stays disabled.
            if (list_accounts.Items.Count == 0) return;
            list_accounts.Enabled = true;
            list_accounts.SelectedIndex = 0;
            lbl_choose_account.Enabled = true;
            btn_load_docs.Enabled = true;
            grid_docs.Rows.Clear();
            cmb_doc_name.Enabled = true;
            cmb_doc_type.Enabled = true;
            chk_date_filter.Enabled = true;
            lbl_doc_name.Enabled = true;
            lbl_doc_type.Enabled = true;
            btn_plus_all.Enabled = true;
            btn_minus_all.Enabled = true;
            // Selecting index 0 raises SelectedIndexChanged, which resets both filter indexes to
            // 0.
            cmb_doc_name.SelectedIndex = 0;
            cmb_doc_type.SelectedIndex = 0;
        }

        /// <summary>
        /// Moves json_pos to the next occurrence of the key after the cursor; false when none is
        /// left.
        /// </summary>
        public bool json_accounts_next_array(string field, bool all = false)
        {
            json_get_to_elem(field, false, false);
            if (json_pos == 0) return false;
            // Steps back one, so the next forward search, which starts at json_pos + 1, can still
            // match this same key.
            json_pos--;
            return true;
        }

        /// <summary>
        /// Reads a key's value forward from the cursor, then restores json_pos, so fields of one
        /// item can be read in any order; json_place still records where the value was.
        /// </summary>
        public string json_get_array_value(string field)
        {
            int saved_pos = json_pos;
            string value = json_get_value(json_cont, field, false, false);
            json_pos = saved_pos;
            return value;
        }

        /// <summary>
        /// Loads contents into json_cont, finds the tag from the start, and needs a "[" somewhere
        /// after it. Unless all is true, "]" right after that bracket counts as empty and returns
        /// false.
        /// </summary>
        public bool json_start_array(string contents, string tag, bool all = false)
        {
            json_cont = contents;
            json_get_to_elem(tag, true, false);
            if (json_pos != 0)
            {
                int bracket_pos = str.instr(json_pos, json_cont, "[");
                if (bracket_pos != 0)
                {
                    if ((all) || (str.mid(json_cont, bracket_pos + 1, 1) != "]")) return true;
                }
            }
            return false;
        }

        public X509Certificate2 get_cert_by_sn(string ser_num)
        {
            X509Store store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadOnly);
            // Find with validOnly false also returns certificates that would fail validation; the
            // first match is returned, and null means none.
            X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindBySerialNumber, ser_num, false);
            store.Close();
            if (found.Count == 0) return null;
            return found[0];
        }

        // ИНН юр.лица (или ИП) из поля Subject сертификата
        public string get_inn_ul(string subj)
        {
            // Subject keys are tried in a fixed order on the upper-cased subject: "ИНН ЮЛ=",
            // "INNLE=", "INN LE=", then "ИНН ИП="; pos is moved past the key to the first digit.
            int pos = str.instr(str.ucase(subj), "ИНН ЮЛ=");
            if (pos > 0)
            {
                pos += 7;
            }
            else
            {
                pos = str.instr(str.ucase(subj), "INNLE=");
                if (pos > 0)
                {
                    pos += 6;
                }
                else
                {
                    pos = str.instr(str.ucase(subj), "INN LE=");
                    if (pos > 0)
                    {
                        pos += 7;
                    }
                    else
                    {
                        // An individual entrepreneur's INN is read as 12 characters and returned
                        // unchanged; with no known key the result is empty.
                        pos = str.instr(str.ucase(subj), "ИНН ИП=");
                        if (pos > 0)
                        {
                            pos += 7;
                            return str.mid(subj, pos, 12);
                        }
                        return "";
                    }
                }
            }
            string inn = str.mid(subj, pos, 10);
            // A 10-character value starting with "00" is treated as part of a 12-character field
            // whose last 10 characters are the INN. "005012345678" first reads as "0050123456",
            // then gives "5012345678".
            if (str.left(inn, 2) == "00")
            {
                inn = str.mid(subj, pos, 12);
                return str.right(inn, 10);
            }
            return inn;
        }

        /// <summary>
        /// Sets the fields that ke_auth's requests use: serial, thumbprint, certificate INN and
        /// base64 certificate. If the serial is not found, they keep their earlier values.
        /// </summary>
        public void save_cert()
        {
            X509Certificate2 cert = get_cert_by_sn(ke_ser_num);
            if (cert == null) return;
            // Replaces the serial with the certificate's own SerialNumber text, which the request
            // log writes.
            ke_ser_num = cert.SerialNumber;
            ke_thumbprint = cert.Thumbprint;
            ke_cert_inn = get_inn_ul(cert.Subject);
            ke_blob_cert = System.Convert.ToBase64String(cert.RawData);
        }

        /// <summary>
        /// Removes every double quote; used before json_auth_value's quote-free parsing and on
        /// organization names.
        /// </summary>
        public string minus_quotas(string qoutas_text)
        {
            return str.replace(qoutas_text, "\"", "");
        }

        /// <summary>
        /// Reads one value from a compact token reply. Quotes are stripped, "field:" is located,
        /// and the value runs to the next comma. {"access_token":"xyz","expires_in":60} becomes
        /// {access_token:xyz,expires_in:60}, and access_token gives "xyz" after the trailing comma
        /// is removed.
        /// </summary>
        public string json_auth_value(string contents, string field)
        {
            json_cont = minus_quotas(contents);
            if (str.trim(contents) != "")
            {
                // Moves the shared json_pos and json_cont, so it must not run in the middle of
                // another JSON walk.
                json_pos = str.instr(json_cont, field + ":");
                if (json_pos != 0)
                {
                    // Steps over the field name and colon to the first value character.
                    json_pos = json_pos + 1 + str.len(field);
                    int end_pos;
                    if (str.mid(json_cont, json_pos, 1) == "")
                    {
                        end_pos = str.instr(json_pos + 1, json_cont, "");
                    }
                    else
                    {
                        end_pos = str.instr(json_pos + 1, json_cont, ",");
                        if (end_pos == 0) end_pos = str.instr(json_pos + 1, json_cont, "}");
                    }
                    string value = str.mid(json_cont, json_pos, end_pos - json_pos + 1);
                    if (str.left(value, 1) == "") value = str.mid(value, 2, str.len(value) - 2);
                    if (str.right(value, 1) == ",") value = str.left(value, str.len(value) - 1);
                    if (str.lcase(value) == "null") value = "";
                    return value;
                }
            }
            return "";
        }

        // двухшаговая авторизация по сертификату
        public bool ke_auth()
        {
            // save_cert has to run first because get_auth1 sends ke_blob_cert and get_auth2 sends
            // ke_thumbprint.
            save_cert();
            // auth = true makes this a form-encoded POST to the identity host with no bearer
            // token.
            if (!ke_api_command("get_auth1", true, false)) return false;
            answer_ = json_auth_value(ke_answer, "encrypted_key");
            // Accepts either spelling of the key name.
            if (str.trim(answer_) == "") answer_ = json_auth_value(ke_answer, "encryptedKey");
            // The decrypted key is what get_auth2 returns to the server, escaped by ke_ekran,
            // along with the thumbprint.
            ke_auth_answer = B2Utils.cades_decypher(answer_, true);
            if (!ke_api_command("get_auth2", true, false)) return false;
            ke_token = json_auth_value(answer_, "access_token");
            json_auth_value(answer_, "expires_in");
            // An empty token is a failure even when both HTTP calls succeeded.
            if (ke_token == "") return false;
            return true;
        }

        /// <summary>
        /// Percent-escapes "=" and "+" so base64 text survives inside the form-encoded auth bodies;
        /// null yields an empty string.
        /// </summary>
        public string ke_ekran(string cert)
        {
            if (cert == null) return "";
            return cert.Replace("=", "%3D").Replace("\\", "%2F").Replace("+", "%2B");
        }

        // выполнение команды API Контур.Экстерн
        public bool ke_api_command(string command, bool auth = false, bool silent = false)
        {
            // Builds one HTTPS request from the command name and shared id fields, sends it, logs
            // it when needed, and reduces the outcome to true or false. A 200, 201 or 206 body
            // goes to ke_answer, while get_content bytes go to ke_content_part.
            string host, method;
            string url_path = "";
            bool use_token;
            string content_type, body;
            string answer_code = "";
            string error_text;
            string status_description = "";
            string log_text, log_file, server_message, test_prefix;
            bool body_utf8;
            string crlf;
            string old_log = "";
            // Reset first, so a failed call leaves neither the previous answer nor the previous
            // error behind.
            ke_error = "";
            ke_answer = "";
            test_prefix = "";
            log_text = "";
            // In test mode "test" is put in front of the domain of both the API host and the
            // identity host.
            if (ke_test_mode) test_prefix = "test";
            host = "extern-api." + test_prefix + "kontur.ru";
            method = "GET";
            use_token = true;
            content_type = "application/json";
            body = "";
            body_utf8 = false;
            crlf = "\r\n";
            // Auth calls move to the identity host and use POST, a form-encoded body and no bearer
            // token; their cases only add path and body.
            if (auth)
            {
                method = "POST";
                use_token = false;
                host = "identity." + test_prefix + "kontur.ru";
                content_type = "application/x-www-form-urlencoded";
            }
            // Each case fills url_path, and for some also method, body and content type, from
            // fields the caller set beforehand; get_content, for example, needs ke_account_id and
            // ke_content_id. An unknown command leaves the path empty and requests the host root.
            switch (command)
            {
                case "create_account":
                    method = "POST";
                    url_path = "v1";
                    body = "{\"inn\":\"" + acc_inn + "\",\"kpp\":\"" + acc_kpp + "\",\"organization-name\":\"" + acc_naim + "\"}";
                    break;
                case "get_draft_info":
                    url_path = "v1/" + ke_account_id + "/drafts/" + ke_draft_id;
                    break;
                case "prepare_report":
                    method = "POST";
                    url_path = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/prepare?deferred=true";
                    break;
                case "get_auth1":
                    url_path = "authentication/certificate";
                    body = "client_id=" + ke_client_id + "&client_secret=" + ke_client_secret + "&public_key=" + ke_ekran(ke_blob_cert);
                    break;
                case "get_auth2":
                    url_path = "connect/token";
                    body = "client_id=" + ke_client_id + "&client_secret=" + ke_client_secret + "&grant_type=certificate&scope=extern.api&decrypted_key=";
                    body = body + ke_ekran(ke_auth_answer) + "&thumbprint=" + ke_thumbprint;
                    break;
                case "get_accounts":
                    url_path = "v1";
                    break;
                case "get_docflows":
                    url_path = "v1/" + ke_account_id + "/docflows";
                    break;
                case "load_content":
                    method = "POST";
                    url_path = "v1/" + ke_account_id + "/contents";
                    body = "";
                    content_type = "application-octet/stream";
                    break;
                case "check_report":
                    method = "POST";
                    url_path = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/check?deferred=true";
                    break;
                case "get_account_info":
                    url_path = "v1/" + ke_cur_acc;
                    break;
                case "get_organization":
                    url_path = "v1/" + ke_account_id + "/organizations?inn=" + ke_inn + "&kpp=" + ke_kpp;
                    break;
                case "get_organizations":
                    url_path = "v1/" + ke_cur_acc + "/organizations";
                    break;
                case "load_content_part":
                    method = "PUT";
                    url_path = "v1/" + ke_account_id + "/contents/" + ke_content_id;
                    content_type = "application-octet/stream";
                    break;
                case "get_docflow":
                    url_path = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id;
                    break;
                case "get_content":
                    url_path = "v1/" + ke_account_id + "/contents/" + ke_content_id;
                    break;
                case "send_report":
                    method = "POST";
                    url_path = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/send?deferred=true";
                    break;
                case "get_draft_document":
                    url_path = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/documents/" + ke_document_id;
                    break;
                case "load_content_start":
                    method = "POST";
                    url_path = "v1/" + ke_account_id + "/contents";
                    content_type = "application-octet/stream";
                    break;
                case "get_checked_drafts":
                    url_path = "v1/" + ke_account_id + "/drafts?status=checked";
                    break;
                case "get_draft_tasks":
                    url_path = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/tasks?includeReleased=true";
                    break;
                case "delete_document":
                    method = "DELETE";
                    url_path = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/documents/" + ke_document_id;
                    break;
                case "get_drafts":
                    url_path = "v1/" + ke_account_id + "/drafts";
                    break;
                case "check_task":
                    url_path = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/tasks/" + ke_task_id;
                    break;
                case "get_filter_docflows":
                    // Pages of 100 items; skip is added from the second page on.
                    if (sql_skip == "")
                    {
                        url_path = "v1/" + ke_account_id + "/docflows?take=100";
                    }
                    else
                    {
                        url_path = "v1/" + ke_account_id + "/docflows?take=100&skip=" + sql_skip;
                    }
                    break;
                case "get_news":
                    url_path = "v1/" + ke_account_id + "/docflows?finished=False&type=fns534-report&orderBy=descending";
                    break;
                case "get_docflow_documents":
                    url_path = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents";
                    break;
                case "get_docflow_document":
                    url_path = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents/" + ke_document_id;
                    break;
                case "get_docflow_document_description":
                    url_path = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents/" + ke_document_id + "/description";
                    break;
                case "get_docflow_document_signatures":
                    url_path = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents/" + ke_document_id + "/signatures";
                    break;
                case "get_docflow_document_signature":
                    url_path = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents/" + ke_document_id + "/signatures/" + ke_signature_id;
                    break;
                case "get_docflow_document_signature_content":
                    url_path = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents/" + ke_document_id + "/signatures/" + ke_signature_id + "/content";
                    break;
                case "get_draft_document_signature_content":
                    url_path = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/documents/" + ke_document_id + "/signatures/" + ke_signature_id + "/content";
                    break;
                case "add_signature_to_doc_in_draft":
                    method = "PUT";
                    content_type = "application/octet-stream";
                    url_path = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/documents/" + ke_document_id + "/signature";
                    body = ke_dsign;
                    break;
            }
            // "empty" sends nothing and only writes a log entry below.
            if (command != "empty")
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://" + host + "/" + url_path);
                // Uses the system default proxy with the logged-on user's network credentials.
                IWebProxy proxy = WebRequest.DefaultWebProxy;
                proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                request.Proxy = proxy;
                if (content_type != "") request.ContentType = content_type;
                // Upload commands carry a Content-Range header; plain load_content carries it only
                // when a range is set.
                if ((command == "load_content_start") || (command == "load_content_part") || ((command == "load_content") && (ke_content_range != "")))
                {
                    request.Headers.Add("Content-Range", ke_content_range);
                }
                // get_content asks for the inclusive byte range set by ke_save_content.
                if (command == "get_content") request.AddRange(range_from, range_to);
                if (use_token) request.Headers.Add("Authorization", "Bearer " + ke_token);
                request.Method = method;
                byte[] request_bytes = null;
                // body_utf8 stays false on every path in this method, so text bodies go out in
                // code page 1251.
                if (body != "")
                {
                    if (body_utf8)
                    {
                        request_bytes = Encoding.UTF8.GetBytes(body);
                    }
                    else
                    {
                        request_bytes = Encoding.GetEncoding(1251).GetBytes(body);
                    }
                }
                // Upload commands send binary fields instead of the text body, and an empty array
                // is written when nothing is to be sent.
                if (command == "load_content") request_bytes = ke_content_blob;
                if ((command == "load_content_start") || (command == "load_content_part")) request_bytes = ke_content_part;
                if (request_bytes == null) request_bytes = new byte[0];
                // Only non-GET requests open a request stream, since HttpWebRequest forbids a body
                // on GET.
                if (method != "GET")
                {
                    using (Stream request_stream = request.GetRequestStream())
                    {
                        request_stream.Write(request_bytes, 0, request_bytes.Length);
                    }
                }
                byte[] response_bytes = null;
                answer_ = "";
                answer_code = "";
                ke_trace_id = "";
                try
                {
                    // HttpWebRequest throws a WebException on error statuses, so the lines after
                    // GetResponse run only for received success replies.
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    ke_trace_id = response.Headers["X-Kontur-Trace-Id"];
                    status_description = response.StatusDescription;
                    // ke_answer_code and ke_headers change only when a reply arrives, so after an
                    // exception they keep the previous call's values.
                    ke_answer_code = ((int)response.StatusCode).ToString();
                    answer_code = ke_answer_code;
                    ke_headers = response.Headers.ToString();
                    Stream response_stream = response.GetResponseStream();
                    List<byte> buffer = new List<byte>();
                    int one_byte;
                    // The body is read byte by byte into a list; ranged get_content chunks go
                    // through the same loop.
                    while ((one_byte = response_stream.ReadByte()) != -1)
                    {
                        buffer.Add((byte)one_byte);
                    }
                    response_bytes = buffer.ToArray();
                }
                catch (Exception ex)
                {
                    answer_ = "error";
                    string message = str.lcase(ex.Message);
                    // The status is taken from the lowercased exception text. In "…: (401)
                    // unauthorized." the code starts 3 characters after ": (" and the text 8 after
                    // it, giving "401" and "unauthorized" once the final dot is cut. Without the
                    // pattern, answer_ stays "error" and the code empty.
                    int code_pos = str.instr(message, ": (");
                    if (code_pos > 0)
                    {
                        answer_code = str.mid(message, code_pos + 3, 3);
                        answer_ = str.mid(message, code_pos + 8, str.len(message));
                        if (str.right(answer_, 1) == ".") answer_ = str.left(answer_, str.len(answer_) - 1);
                    }
                }
                // Only a received reply gets here; get_content keeps raw bytes with answer_ empty,
                // and other commands decode the body as UTF-8.
                if (answer_ == "")
                {
                    if (command == "get_content")
                    {
                        answer_ = "";
                        ke_content_part = response_bytes;
                    }
                    else
                    {
                        answer_ = Encoding.UTF8.GetString(response_bytes);
                    }
                }
            }
            // журнал ошибочных запросов
            if (((!str.in_(new string[] { answer_code, "200", "201", "206" })) && (method != "DELETE")) || (command == "get_organizations") || (command == "get_accounts") || (command == "empty"))
            {
                // An entry is written for failed statuses other than DELETE, and also for
                // get_organizations, get_accounts and empty. It holds version, time, certificate
                // serial, command, method, path and content type. Auth bodies appear as *** so the
                // client secret and key material are not written.
                log_text = log_text + Assembly.GetExecutingAssembly().GetName().Version?.ToString() + " " + DateTime.Now.ToString() + ", SerialNumber = " + ke_ser_num + " " + command + " " + method + " " + url_path + " content-type=" + content_type + ";body=" + (auth ? "***" : body) + crlf;
                log_text += answer_;
                if (ke_content_range != "") log_text = log_text + "; content-range=" + ke_content_range;
                log_text += answer_;
                // The log is one fixed-name file in the temp folder, shared by all calls.
                log_file = Path.GetTempPath() + "b2n-ke-api-log.txt";
                old_log = "";
                if (File.Exists(log_file))
                {
                    // The file restarts when it passes 900000 bytes or when this call ended with a
                    // non-empty error code, leaving only this call's entry after such an error;
                    // otherwise the entry is appended.
                    if ((new FileInfo(log_file).Length > 900000) || ((!str.in_(new string[] { answer_code, "", "200", "201", "206" })) && (method != "DELETE")))
                    {
                        if (File.Exists(log_file)) File.Delete(log_file);
                    }
                    else
                    {
                        old_log = File.ReadAllText(log_file);
                    }
                }
                File.WriteAllText(log_file, old_log + log_text);
            }
            if (command == "empty") return true;
            // On success the body goes to ke_answer; for get_content that body is empty and the
            // bytes sit in ke_content_part.
            if ((answer_code == "200") || (answer_code == "201") || (answer_code == "206"))
            {
                ke_answer = answer_;
                return true;
            }
            // DELETE returns true regardless of status.
            if (method == "DELETE") return true;
            // A 404 "not found" on get_draft_info or get_docflow returns false with a short error
            // and no dialog when silent is false; with silent true it continues to the generic
            // handling.
            if ((command == "get_draft_info") || (command == "get_docflow"))
            {
                if (answer_code == "404")
                {
                    if ((str.instr(answer_, "not found") > 0) || (str.instr(answer_, "не найден") > 0))
                    {
                        if (!silent)
                        {
                            ke_error = "Документооборот не найден.";
                            return false;
                        }
                    }
                }
            }
            // Auth failures return false without filling ke_error; a dialog appears only when
            // ke_show_auth_messages is set.
            if (auth && (answer_code != "200"))
            {
                if (ke_show_auth_messages)
                {
                    MessageBox.Show("Ошибка авторизации: пользователь не зарегистрирован в Контур.Экстерн или выбран неверный сертификат." + crlf + crlf + "Ответ сервера: " + answer_code + ":" + answer_, "Ошибка авторизации");
                }
                return false;
            }
            // json_get_value replaces json_cont and moves json_pos, so both are saved and restored
            // around the lookup; a caller walking JSON with that cursor continues where it was
            // after a failed request.
            int saved_json_pos = json_pos;
            string saved_json_cont = json_cont;
            // After an exception answer_ holds the status text, so no message key is found and the
            // code-based text is used.
            server_message = json_get_value(answer_, "message");
            json_pos = saved_json_pos;
            json_cont = saved_json_cont;
            // 400, 401 and 403 share one access-denied text; other unlisted codes use the status
            // description, which stays empty after an exception.
            switch (answer_code)
            {
                case "400":
                case "401":
                case "403":
                    error_text = "Отказано в доступе.";
                    break;
                case "404":
                    error_text = "Ошибка запроса: " + method + " " + host + "/" + url_path;
                    break;
                case "413":
                    error_text = "Ошибка запроса: слишком большой блок данных";
                    break;
                case "500":
                    error_text = "Произошла внутренняя ошибка на сервере";
                    break;
                default:
                    error_text = status_description;
                    break;
            }
            // Joins command, code and either the server message or the fallback text; silent
            // callers get no dialog, but ke_error is still set.
            ke_error = "Ошибка выполнения команды " + command + "(" + answer_code + "):" + crlf + (server_message == "" ? error_text : server_message);
            if (!silent) MessageBox.Show(ke_error);
            return false;
        }

        // значение элемента json-контента
        public string json_get_value(string contents, string elem, bool from_start = true, bool from_end = false)
        {
            // Line-based reader for indented JSON with CRLF line ends. A key must appear as two
            // spaces, the quoted name, a colon and a space, and its value runs to the end of that
            // line.
            json_value = "";
            if (str.trim(contents) != "")
            {
                json_cont = contents;
                string last_elem;
                // For a path like "a:b" only the last segment "b" sets the offset to the value.
                int colon_pos = str.instrrev(elem, ":", -1);
                if (colon_pos == 0)
                {
                    last_elem = elem;
                }
                else
                {
                    last_elem = str.mid(elem, colon_pos + 1, str.len(elem));
                }
                // from_start restarts at the beginning, false continues from json_pos, and
                // from_end searches backward from the cursor.
                json_get_to_elem(elem, from_start, from_end);
                if (json_pos != 0)
                {
                    // The match points at the two leading spaces, so the value starts len + 6
                    // characters later. For `    "total-count": 42,` and key "total-count" that is
                    // 17 characters past the match, at "42,".
                    json_pos = json_pos + 6 + str.len(last_elem);
                    int end_pos = str.instr(json_pos, json_cont, "\r\n");
                    string value = str.mid(json_cont, json_pos, end_pos - json_pos);
                    // A trailing comma is removed, surrounding quotes are stripped and a literal
                    // null becomes empty; objects and arrays come back as their opening bracket
                    // only.
                    if (str.right(value, 1) == ",") value = str.left(value, str.len(value) - 1);
                    if (value != "")
                    {
                        if (str.left(value, 1) == "\"") value = str.mid(value, 2, str.len(value) - 2);
                        if (str.lcase(value) == "null") value = "";
                    }
                    json_value = value;
                    // json_pos is left at the value start, so the next forward search begins
                    // inside this value; json_place keeps the same position.
                    json_place = json_pos;
                    return value;
                }
            }
            return "";
        }

        /// <summary>
        /// Returns a new array with first followed by second; ke_save_content grows ke_content_blob
        /// with it, copying the whole blob on each chunk.
        /// </summary>
        public byte[] Combine(byte[] first, byte[] second)
        {
            byte[] result = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, result, 0, first.Length);
            Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
            return result;
        }

        // загрузка контента с сервера частями по 1 000 000 байт
        public bool ke_save_content()
        {
            // Downloads ke_content_id in 1000000-byte ranges into ke_content_blob, reads the total
            // size from each reply's Content-Range header, and stops when the last byte is in.
            int pos;
            long total_size, range_end;
            string range_end_text, range_text;
            long part = 0;
            // Resets the blob and flag, so bytes from a previous file are not carried over.
            file_was_cut = false;
            ke_content_blob = new byte[0];
            while (true)
            {
                // Chunk n covers bytes n*1000000 to (n+1)*1000000-1, so part 1 asks for
                // 1000000-1999999.
                ke_content_range = "bytes=" + (part * 1000000).ToString() + "-" + ((part + 1) * 1000000 - 1).ToString();
                range_from = part * 1000000;
                range_to = (part + 1) * 1000000 - 1;
                // silent = true keeps dialogs away; any failed chunk ends the download with false.
                if (!ke_api_command("get_content", false, true)) return false;
                ke_content_blob = Combine(ke_content_blob, ke_content_part);
                total_size = 0;
                // A reply without a Content-Range header fails the download, so each chunk must
                // come back as a range.
                pos = str.instr(ke_headers, "Content-Range");
                if (pos == 0) return false;
                // Skips "Content-Range: bytes ", 21 characters, in the header text, leaving for
                // example "1000000-1399999/1400000" up to the line end.
                ke_content_range = str.mid(ke_headers, pos + 21, str.len(ke_headers));
                pos = str.instr(ke_content_range, "\r\n");
                if (pos == 0) return false;
                range_text = str.left(ke_content_range, pos - 1);
                pos = str.instr(range_text, "-");
                if (pos == 0) return false;
                range_end_text = str.mid(range_text, pos + 1, str.len(ke_headers));
                pos = str.instr(range_end_text, "/");
                if (pos == 0) return false;
                range_end_text = str.left(range_end_text, pos - 1);
                // The end byte sits between "-" and "/", and the total after "/": here 1399999 and
                // 1400000.
                if (!long.TryParse(range_end_text, out range_end)) return false;
                pos = str.instr(range_text, "/");
                if (pos == 0) return false;
                if (!long.TryParse(str.mid(range_text, pos + 1, str.len(range_text)), out total_size)) return false;
                // Stops once the end byte is the last one: 1399999 + 1 >= 1400000. A 700-byte file
                // ends after its first reply, "0-699/700".
                if (range_end + 1 >= total_size) break;
                // In partial mode a larger file stops after its first chunk and is marked as cut.
                if (download_only_first)
                {
                    file_was_cut = true;
                    return true;
                }
                part++;
            }
            return true;
        }

        // переход к элементу json-контента по пути вида "a:b:c"
        public void json_get_to_elem(string elem, bool from_start = true, bool from_end = false)
        {
            // from_start resets the search to position 0; otherwise it continues from the shared
            // cursor.
            if (from_start) json_pos = 0;
            // Each ':'-separated segment is matched after the previous one, so "a:b" finds b only
            // after a; a missing segment leaves json_pos at 0.
            string[] parts = elem.Split(':');
            for (int i = 0; i < parts.Count(); i++)
            {
                // Backward mode finds the nearest key occurrence at or before json_pos + 1, and
                // forward mode finds the first one after json_pos.
                if (from_end)
                {
                    json_pos = str.instrrev(json_cont, "  \"" + parts[i] + "\": ", json_pos + 1);
                }
                else
                {
                    json_pos = str.instr(json_pos + 1, json_cont, "  \"" + parts[i] + "\": ");
                }
                if (json_pos == 0) break;
            }
        }
    }
}
