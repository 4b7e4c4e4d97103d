/*
 * Lets the user pick a GOST certificate from the personal store and authorise with it against the
 * Kontur.Extern API. It then lists the chosen account's docflows in a grid, filtered by regulator,
 * form name and send date, and stores the checked docflows with their files and signatures in the
 * local database through KonturExternDocument. Every HTTP call goes through ke_api_command, which
 * builds the request from a command name plus ids placed in fields beforehand, and leaves a
 * successful body in ke_answer. JSON is read by string searches over pretty-printed text, with
 * json_get_to_elem, json_get_value and the array helpers sharing the json_cont text and the
 * json_pos cursor, so the order of reads matters. The buttons are enabled in the order the calls
 * require: authorise, then load the list, then save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using NLog;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Fns;
using QuasaNex.Download.KonturExtern;

namespace QuasaNex.Forms.KiasForm
{
    public partial class KE_List : Form
    {
        /// <summary>
        /// Used in this class only to record the exception when writing a docflow to the database
        /// fails.
        /// </summary>
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Error text that ke_api_command builds for a failed call; it is shown in a message box
        /// unless the call was made silent.
        /// </summary>
        private string ke_error;
        /// <summary>
        /// Body of the last successful API response. ke_api_command empties it at the start of
        /// every call and fills it only on status 200, 201 or 206, so after a failed call every
        /// JSON read from it returns an empty string.
        /// </summary>
        private string ke_answer;
        /// <summary>
        /// Docflow id placed into every docflow URL; btn_save_docs_Click copies it from the hidden
        /// grid column before calling get_docflow.
        /// </summary>
        private string ke_docflow_id;
        /// <summary>
        /// Paging offset for get_filter_docflows. When it is empty, the first page is requested;
        /// otherwise its value is sent as the skip parameter.
        /// </summary>
        private string sql_skip;
        private string ke_client_secret;
        private string acc_inn;
        private string acc_kpp;
        private string acc_naim;
        private string ke_client_id;
        /// <summary>
        /// Certificate thumbprint set by save_cert and sent in the second authorisation step.
        /// </summary>
        private string ke_thumbprint;
        /// <summary>
        /// Key decrypted from the first authorisation response; get_auth2 sends it back, escaped,
        /// to obtain a token.
        /// </summary>
        private string ke_auth_answer;
        /// <summary>
        /// Value most recently returned by json_get_value.
        /// </summary>
        private string json_value;
        /// <summary>
        /// Text that all the JSON helpers search. It is replaced by json_get_value,
        /// json_start_array and json_auth_value, so a read on one response can redirect later array
        /// reads to another text.
        /// </summary>
        private string json_cont;
        /// <summary>
        /// DER bytes of the chosen certificate in base64, sent as the public key in get_auth1.
        /// </summary>
        private string ke_blob_cert;
        private string ke_account_id;
        private string ke_cur_acc;
        private string ke_inn;
        private string ke_kpp;
        private string ke_document_id;
        private string ke_draft_id;
        private string ke_signature_id;
        private string ke_content_id;
        private string ke_dsign;
        private string ke_task_id;
        private string ke_payer_inn;
        private string ke_payer_kpp;
        /// <summary>
        /// Bearer token from get_auth2; every non-authorisation request sends it in the
        /// Authorization header.
        /// </summary>
        private string ke_token;
        /// <summary>
        /// For uploads, this is the Content-Range request header. Inside ke_save_content it first
        /// holds the requested byte range (which is logged), then the response headers from the
        /// Content-Range value onward.
        /// </summary>
        private string ke_content_range;
        private string answer;
        private string ke_trace_id;
        /// <summary>
        /// Raw text of the latest response, or the error text cut from an exception message.
        /// ke_auth also uses it to hold the encrypted key between the two authorisation steps.
        /// </summary>
        private string answer_;
        private string ke_answer_code;
        /// <summary>
        /// Response headers rendered as one "Name: value" line per header; ke_save_content parses
        /// Content-Range out of this text.
        /// </summary>
        private string ke_headers;
        /// <summary>
        /// Serial number of the chosen certificate. save_cert replaces it with the certificate's
        /// own SerialNumber, and every log entry includes it.
        /// </summary>
        private string ke_ser_num;
        /// <summary>
        /// INN read from the certificate subject by get_inn_ul. Accounts with a different INN are
        /// hidden, unless this is empty, in which case every account passes.
        /// </summary>
        private string ke_cert_inn;

        /// <summary>
        /// Position where the value of the last json_get_value read starts. Unlike json_pos,
        /// json_get_array_value does not restore it, so get_list_docs reads it right after a field
        /// to learn where that field was found.
        /// </summary>
        private int json_place = 0;

        private DateTime filter_date_from;
        private DateTime filter_date_to;
        /// <summary>
        /// Set by ke_save_content when it stops after the first chunk because download_only_first
        /// is on.
        /// </summary>
        private bool file_was_cut = false;
        /// <summary>
        /// When true, ke_save_content fetches only the first one-million-byte chunk of a content.
        /// </summary>
        private bool download_only_first = false;

        /// <summary>
        /// Whole downloaded content, built by ke_save_content by appending each chunk to what came
        /// before; it is also the body of a load_content request.
        /// </summary>
        private byte[] ke_content_blob;
        /// <summary>
        /// Latest chunk: the bytes received by get_content, or the bytes to send for
        /// load_content_start and load_content_part.
        /// </summary>
        private byte[] ke_content_part;

        /// <summary>
        /// INN and KPP of accounts read during btn_auth_Click, each overwritten as the loop walks
        /// the accounts. When a docflow's payer-inn does not split into INN and KPP, these are
        /// passed to the organisation lookup.
        /// </summary>
        private string _myorgInn;
        private string _myorgKpp;

        /// <summary>
        /// Serial numbers kept in the same order as the items of list_certs, so a combo
        /// SelectedIndex indexes this list directly. The two must always be filled together.
        /// </summary>
        private ArrayList cert_sn = new ArrayList();
        /// <summary>
        /// Account ids kept in the same order as the items of list_accounts; get_list_docs indexes
        /// it with that combo's SelectedIndex.
        /// </summary>
        private ArrayList acc_ids = new ArrayList();

        /// <summary>
        /// False while btn_load_docs_Click is loading the list and true afterwards; use_date_filter
        /// reloads only when it is true.
        /// </summary>
        private bool filter_vkl = false;
        /// <summary>
        /// Selected index of cmb_doc_type: 0 all, 1 ФНС, 2 СФР, 3 Росстат. It is applied only on
        /// the next list load.
        /// </summary>
        private int filter_doc_type = 0;
        /// <summary>
        /// Selected index of cmb_doc_name: 0 all, 1 to 5 a single form in the combo's order, 6 the
        /// union of all five. It is applied only on the next list load.
        /// </summary>
        private int filter_doc_name = 0;

        private string ke_filter_string = "";

        /// <summary>
        /// Inclusive byte range that get_content requests through the HTTP Range header; set by
        /// ke_save_content before each chunk.
        /// </summary>
        private long range_from = 0;
        private long range_to = 0;

        /// <summary>
        /// Shared search cursor into json_cont. Positions are 1-based and 0 means "not found", as
        /// the checks against 0 across the class imply. Most JSON helpers move it, so callers save
        /// and restore it around nested reads.
        /// </summary>
        private int json_pos;

        /// <summary>
        /// When true, ke_api_command uses the test hosts. btn_auth_Click copies it from test_ke, so
        /// toggling the check box has no effect until the next authorisation.
        /// </summary>
        private bool ke_test_mode;
        private bool ke_attachment;
        private bool ke_warrant;
        /// <summary>
        /// Makes a failed authorisation call show the server's status and text in a message box.
        /// </summary>
        private bool ke_show_auth_messages;
        /// <summary>
        /// Mirrors chkTestKontur; read only when authorising.
        /// </summary>
        private bool test_ke;


        /// <summary>
        /// Builds the initial state, in which only certificate choice and authorisation are
        /// possible. The account list, grid, filters and load buttons stay disabled until
        /// btn_auth_Click and btn_load_docs_Click enable them.
        /// </summary>
        public KE_List()
        {
            InitializeComponent();
            test_ke = false;
            this.lbl_wait.Visible = false;

            this.chk_date_filter.Checked = false;
            this.chk_date_filter.Enabled = false;
            this.date_from.Enabled = false;
            this.date_to.Enabled = false;
            this.lbl_s.Enabled = false;
            this.lbl_po.Enabled = false;

            chkTestKontur.Checked = false;
            chkTestKontur.Visible = false;
            // In debug builds the test-server check box is shown and ticked, so authorisation goes
            // to the test hosts by default.
            if (ApplicationProperty.IsDebug)
            {
                test_ke = true;
                chkTestKontur.Checked = true;
                chkTestKontur.Visible = true;
            }
            this.btn_auth.Enabled = false;
            this.btn_save_docs.Enabled = false;
            this.btn_load_docs.Enabled = false;
            this.lbl_choose_account.Enabled = false;
            this.list_accounts.Items.Clear();
            this.list_certs.Items.Clear();
            this.list_accounts.Enabled = false;
            this.grid_docs.Rows.Clear();
            this.grid_docs.Enabled = false;
            this.lbl_doc_type.Enabled = false;
            this.btn_plus_all.Enabled = false;
            this.btn_minus_all.Enabled = false;
            this.cmb_doc_type.Enabled = false;
            this.lbl_doc_name.Enabled = false;
            this.cmb_doc_name.Enabled = false;
            // Holds the display name of each certificate that passes the checks below.
            string sn;


            // Opens the personal certificate store read-only. It is closed at the end of the loop,
            // after the needed data has been copied out.
            var store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection currentCerts = store.Certificates;
            cert_sn.Clear();
            for (int i = 0; i < currentCerts.Count; i++)
            {
                // Keeps only certificates that have private key information at all;
                // GetPrivateKeyInfo is called a second time on the next line instead of being
                // stored.
                if (X509CertificateHelper.GetPrivateKeyInfo(currentCerts[i]) != null)
                {
                    // IndexOf greater than zero keeps providers whose name contains GOST after its
                    // first character.
                    if (X509CertificateHelper.GetPrivateKeyInfo(currentCerts[i]).ProviderName.IndexOf("GOST") > 0)
                    {
                        // Only certificates whose NotAfter is later than the start of today are
                        // offered.
                        if (currentCerts[i].NotAfter > DateTime.Today)
                        {
                            sn = currentCerts[i].GetNameInfo(X509NameType.SimpleName, false);
                            // The combo shows the certificate's simple name plus its expiry date
                            // and time. The serial number is added to cert_sn in the same step so
                            // the two lists stay aligned.
                            this.list_certs.Items.Add(sn + " до " + currentCerts[i].NotAfter.ToShortDateString() + " " + currentCerts[i].NotAfter.ToLongTimeString());
                            cert_sn.Add(currentCerts[i].GetSerialNumberString());
                        }
                    }
                }
            }
            store.Close();
            // Auth is enabled only when at least one certificate passed; selecting index 0 ensures
            // cert_sn[SelectedIndex] is valid when the button is clicked.
            if (this.list_certs.Items.Count > 0)
            {
                this.list_certs.SelectedIndex = 0;
                this.btn_auth.Enabled = true;
            }
        }

        /// <summary>
        /// Turns a period's begin and end strings, in ISO "yyyy-MM-dd..." form, into a readable
        /// name. The year is the first four characters. Day and month are taken at positions 9 and
        /// 6, giving "dd.MM". For example, s "01.04" with e "30.06" yields "2 квартал" and the
        /// year. Ranges matching no year, half-year, quarter or nine-month pattern are named after
        /// the month of the end date, and equal begin and end yield an empty string.
        /// </summary>
        string period_name(string p_start, string p_end)
        {
            // Identical begin and end strings produce an empty period name.
            if (p_start == p_end)
            {
                return "";
            }
            string s;
            string e;
            string god = str.left(p_start, 4);
            s = str.mid(p_start, 9, 2) + "." + str.mid(p_start, 6, 2);
            e = str.mid(p_end, 9, 2) + "." + str.mid(p_end, 6, 2);
            if ((s == "01.01") && (e == "31.12"))
            {
                return "год " + god;
            }
            if ((s == "01.01") && (e == "30.06"))
            {
                return "1 полугодие " + god;
            }
            if ((s == "01.01") && (e == "31.03"))
            {
                return "1 квартал " + god;
            }
            if ((s == "01.07") && (e == "31.12"))
            {
                return "2 полугодие " + god;
            }
            if ((s == "01.04") && (e == "30.06"))
            {
                return "2 квартал " + god;
            }
            if ((s == "01.07") && (e == "30.09"))
            {
                return "3 квартал " + god;
            }
            if ((s == "01.10") && (e == "31.12"))
            {
                return "4 квартал " + god;
            }
            if ((s == "01.01") && (e == "30.09"))
            {
                return "9 месяцев " + god;
            }
            // From "dd.MM" only the month of the end date is kept, so any range that did not match
            // above, such as a single month, is named by that month.
            e = str.right(e, 2);
            if (e == "01") { return "январь " + god; }
            if (e == "02") { return "февраль " + god; }
            if (e == "03") { return "март " + god; }
            if (e == "04") { return "апрель " + god; }
            if (e == "05") { return "май " + god; }
            if (e == "06") { return "июнь " + god; }
            if (e == "07") { return "июль " + god; }
            if (e == "08") { return "август " + god; }
            if (e == "09") { return "сентябрь " + god; }
            if (e == "10") { return "октябрь " + god; }
            if (e == "11") { return "ноябрь " + god; }
            if (e == "12") { return "декабрь " + god; }
            // An end month outside 01 to 12 yields an empty name.
            return "";
        }

        /// <summary>
        /// Enables the date pickers and their labels only while the date filter is ticked. The
        /// filter itself is evaluated in get_list_docs.
        /// </summary>
        private void chk_date_filter_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chk_date_filter.Checked)
            {
                this.date_from.Enabled = true;
                this.date_to.Enabled = true;
                this.lbl_s.Enabled = true;
                this.lbl_po.Enabled = true;
            }
            else
            {
                this.date_from.Enabled = false;
                this.date_to.Enabled = false;
                this.lbl_s.Enabled = false;
                this.lbl_po.Enabled = false;
            }
            this.Refresh();
        }

        /// <summary>
        /// Reloads the list only after a first load has completed (filter_vkl) and while the date
        /// filter is ticked.
        /// </summary>
        void use_date_filter()
        {
            if (filter_vkl)
            {
                if (chk_date_filter.Checked)
                {
                    get_list_docs();
                }
            }
        }

        private void date_to_close_up(object sender, EventArgs e)
        {
        }

        private void date_to_key_press(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Sets the check box column (cell 0) of every grid row to the given value;
        /// btn_save_docs_Click treats a row as chosen when that value prints as "True".
        /// </summary>
        void selector(bool plus)
        {
            for (int i = 0; i < this.grid_docs.RowCount; i++)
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

        /// <summary>
        /// Stores every checked grid row as a docflow with its files. For each checked row: the
        /// hidden docflow id is parsed, rows already stored are skipped and counted in have, the
        /// docflow JSON is fetched, and its header fields are mapped into an ExternRow. Each
        /// document's content and signatures are downloaded and decoded, and the row is written
        /// with AddExternDocument, counted in good. Most failures show a message and end the whole
        /// method, so rows after the failing one are not processed.
        /// </summary>
        private void btn_save_docs_Click(object sender, EventArgs e)
        {
            this.lbl_wait.Text = "Подождите, идет загрузка документов...";
            this.lbl_wait.Visible = true;
            bool wvkl;
            byte[] docc;
            byte texttype = 0;
            int good = 0;
            int have = 0;
            wvkl = false;
            int i;
            for (i = 0; i < this.grid_docs.RowCount; i++)
            {
                // Value.ToString() requires every checkbox cell to hold a value; get_list_docs
                // writes false into each new row, and selector writes true or false.
                if (this.grid_docs.Rows[i].Cells[0].Value.ToString().Equals("True"))
                {
                    wvkl = true;
                    ke_docflow_id = grid_docs.Rows[i].Cells[7].Value.ToString();
                    Guid test_do;
                    // A hidden id that is not a GUID makes the row be skipped silently; it is not
                    // counted in have or good.
                    if (Guid.TryParse(ke_docflow_id, out test_do))
                    {
                        KonturExternDocument test_kdoc = new KonturExternDocument();
                        Guid test_this = new Guid();
                        // Reads the docflows already stored and compares their ExternDocFlowId
                        // with this row's id; a match increments have and skips the row.
                        List<ExternRow> test_extern_docflow = test_kdoc.GetExternDocument(test_this);
                        bool already_loaded = false;
                        for (int z = 0; z < test_extern_docflow.Count; z++)
                        {
                            if (test_extern_docflow[z].ExternDocFlowId == test_do)
                            {
                                have++;
                                already_loaded = true;
                                break;
                            }
                        }
                        if (already_loaded)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }

                    // Loads the docflow into ke_answer. The return value is not checked: on
                    // failure ke_answer is empty, the "documents" search below finds nothing, and
                    // the row is skipped without being counted.
                    ke_api_command("get_docflow", false, false);
                    string flow_guid_id;
                    string guid_id;
                    string flow_document_id;
                    string flow_type;
                    string flow_type_ext;
                    string flow_recipient;
                    string payer_inn_kpp;
                    string PinY;
                    string PinN;
                    string KND;
                    string form_name;
                    bool not_good_period;
                    not_good_period = false;
                    string period;
                    string period_b;
                    string period_e;
                    string status = "";
                    string status_1;
                    string stage_1;
                    string created;
                    string last_update;
                    // Each header field is read with a fresh search from the start of ke_answer,
                    // which is the default of json_get_value, so these reads do not depend on each
                    // other's order.
                    flow_guid_id = json_get_value(ke_answer, "extern-user-id");
                    guid_id = json_get_value(ke_answer, "id");
                    flow_document_id = "";
                    flow_type = json_get_value(ke_answer, "type");
                    flow_type_ext = doc_type(flow_type);
                    bool is_sfr = false;
                    // SFR docflows change how content is decoded and unpacked, and whether
                    // signatures are stored.
                    if (flow_type_ext == "СФР")
                    {
                        is_sfr = true;
                    }
                    flow_recipient = json_get_value(ke_answer, "recipient");
                    payer_inn_kpp = json_get_value(ke_answer, "payer-inn");
                    PinY = "";
                    PinN = payer_inn_kpp;
                    // A payer-inn of 20 characters with a dash at position 11 is split: the first
                    // 10 characters become the INN and the last 9 the KPP. Otherwise the whole
                    // value is kept as the INN and the KPP stays empty.
                    if ((str.mid(payer_inn_kpp, 11, 1) == "-") && (str.len(payer_inn_kpp) == 20))
                    {
                        PinN = str.left(payer_inn_kpp, 10);
                        PinY = str.right(payer_inn_kpp, 9);
                    }
                    KND = json_get_value(ke_answer, "knd");
                    form_name = json_get_value(ke_answer, "form-shortname");
                    not_good_period = false;
                    period = "";
                    period_b = json_get_value(ke_answer, "period-begin");
                    period_e = json_get_value(ke_answer, "period-end");
                    // This literal is DateTime.MinValue in round-trip format; a docflow ending
                    // there has no reporting period, and the period text stays empty.
                    if (period_e == "0001-01-01T00:00:00.0000000")
                    {
                        not_good_period = true;
                    }
                    if (!not_good_period)
                    {
                        period = this.period_name(period_b, period_e);
                    }
                    status = "";
                    status_1 = json_get_value(ke_answer, "status");
                    stage_1 = json_get_value(ke_answer, "success-state");
                    // The status text is chosen by substring tests on status and success-state.
                    // Each later test that matches overwrites the earlier result, so the last
                    // match in this order wins. A finished docflow with no recognised stage
                    // becomes "Завершен", and when nothing matches at all, the raw status and
                    // stage are joined with a comma.
                    if (str.instr(status_1, ":finished") > 0)
                    {
                        if (str.instr(stage_1, ":failed") > 0)
                        {
                            status = "Не принят";
                        }
                        if (str.instr(stage_1, ":warning") > 0)
                        {
                            status = "Принят с пред-ми";
                        }
                        if (str.instr(stage_1, ":successful") > 0)
                        {
                            status = "Принят";
                        }
                        if (status == "")
                        {
                            status = "Завершен";
                        }
                    }
                    if (str.instr(status_1, ":delivered") > 0)
                    {
                        status = "Доставлен";
                    }
                    if (str.instr(status_1, ":sent") > 0)
                    {
                        status = "Отправлен";
                    }
                    if (str.instr(status_1, ":response-processed") > 0)
                    {
                        status = "Доставлен";
                    }
                    if (str.instr(status_1, ":response-arrived") > 0)
                    {
                        status = "Получен ответ";
                    }
                    if (str.instr(status_1, ":received") > 0)
                    {
                        status = "Получен";
                    }
                    if (str.instr(status_1, ":arrived") > 0)
                    {
                        status = "Получен";
                    }
                    if (str.instr(status_1, ":processed") > 0)
                    {
                        status = "Обработан";
                    }
                    if (status == "")
                    {
                        status = status_1 + "," + stage_1;
                    }
                    created = json_get_value(ke_answer, "send-date");
                    // The 'T' between date and time is replaced with a space so DateTime.Parse
                    // below accepts the value.
                    created = str.replace(created, "T", " ");
                    last_update = json_get_value(ke_answer, "last-change-date");
                    last_update = str.replace(last_update, "T", " ");
                    // Documents are read only when a documents array is present. json_pos now
                    // points at it, and the loop below walks forward from there.
                    json_pos = str.instr(ke_answer, "\"documents\": [");
                    if (json_pos != 0)
                    {
                        ExternRow row_flow;
                        try
                        {
                            // A non-GUID id or user id, or an unparseable date, throws here; the
                            // catch then stops the whole save with a message.
                            row_flow = new ExternRow
                            {
                                Guid = Guid.NewGuid(), ExternDocFlowId = Guid.Parse(guid_id),
                                ExternUserAccountId = Guid.Parse(flow_guid_id), Type = flow_type,
                                Knd = KND, Regulator = flow_type_ext, Reciever = flow_recipient,
                                DocumentName = form_name, Status = status, SendDate = DateTime.Parse(created),
                                LastStatusDate = DateTime.Parse(last_update), Period = period
                            };
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("Ошибка при попытке создать документооборот.",
                                "Создание документооборота");
                            this.lbl_wait.Visible = false;
                            return;
                        }
                        if (row_flow == null)
                        {
                            System.Windows.Forms.MessageBox.Show("Документооборот не был создан.",
                                "Создание документооборота");
                            this.lbl_wait.Visible = false;
                            return;
                        }
                        // The organisation is looked up by the docflow's payer INN/KPP. OrIfEmpty
                        // is given the INN/KPP remembered from the account list, for when a part
                        // is empty. A lookup that throws ends the whole save.
                        try
                        {
                            ((DocFlowRow) row_flow).OrganizationId = KonturExternDocument.GetMyOrganization(PinN.OrIfEmpty(_myorgInn),
                                PinY.OrIfEmpty(_myorgKpp));
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "Не удалось найти организацию по ИНН/КПП (" + PinN + "/" + PinY + ")",
                                "Добавление организации из справочника");
                            this.lbl_wait.Visible = false;
                            return;
                        }
                        do
                        {
                            if (this.json_pos > str.len(ke_answer))
                            {
                                return;
                            }
                            // Each "description" key after the cursor marks one document of the
                            // docflow. When none is left, json_pos becomes 0 and the do-while
                            // ends.
                            this.json_pos = str.instr(this.json_pos, ke_answer, "\"description\": ");
                            if (this.json_pos != 0)
                            {
                                // The id is searched backwards from the description (from_end
                                // true), so the document's own id that precedes the description is
                                // found.
                                string file_id = json_get_value(ke_answer, "id", false, true);
                                // These reads continue forward from where the previous one left
                                // json_pos. They therefore rely on type, filename, content-type,
                                // content-id, encrypted, compressed and compression-type appearing
                                // in that order after the description.
                                string file_type = json_get_value(ke_answer, "type", false);
                                string filename = json_get_value(ke_answer, "filename", false);
                                string content_type = json_get_value(ke_answer, "content-type", false);
                                string content_id = json_get_value(ke_answer, "content-id", false);
                                string is_encrypted = json_get_value(ke_answer, "encrypted", false);
                                bool encrypted = false;
                                if (is_encrypted == "true")
                                {
                                    encrypted = true;
                                }

                                string is_compressed = json_get_value(ke_answer, "compressed", false);
                                bool compressed = false;
                                if (is_compressed == "true")
                                {
                                    compressed = true;
                                }

                                string comp_type = json_get_value(ke_answer, "compression-type", false);
                                string sign_doc_id = "";
                                string firstsign_id = "";
                                string firstsign_text = "";
                                string secondsign_text = "";
                                byte[] docc_blob = null;
                                byte[] firstsign_blob = null;
                                byte[] secondsign_blob = null;
                                texttype = 0;
                                // texttype picks which signatures are fetched. 0 for a file named
                                // TR_DEKL.XML (any case) means none. 1 means the signature after
                                // the document. 2 means an extra one as well, for fns534-report
                                // documents in a docflow that has both the finished status and the
                                // successful state anywhere in its JSON.
                                if (filename.ToUpper() != "TR_DEKL.XML")
                                {
                                    texttype = 1;
                                }

                                if (file_type == "urn:document:fns534-report")
                                {
                                    if ((str.instr(ke_answer, "urn:docflow-common-status:finished") > 0) &
                                        (str.instr(ke_answer, "urn:docflow-state:successful") > 0))
                                    {
                                        texttype = 2;
                                    }
                                }

                                sign_doc_id = "";
                                firstsign_id = "";
                                firstsign_text = "";
                                secondsign_text = "";
                                if (texttype > 0)
                                {
                                    int inst;
                                    // The first "signatures/" link after the cursor supplies two
                                    // ids. The 36 characters ending just before the slash that
                                    // precedes it are the document id, and the 36 characters after
                                    // it are the signature id; 36 is the length of a GUID string.
                                    inst = str.instr(json_pos, ke_answer, "signatures/");
                                    if (inst > 0)
                                    {
                                        flow_document_id = str.mid(ke_answer, inst - 37, 36);
                                        sign_doc_id = str.mid(ke_answer, inst + 11, 36);
                                    }

                                    if (texttype == 2)
                                    {
                                        // For texttype 2, the next "signatures/" occurrence is
                                        // skipped and the one after it supplies firstsign_id,
                                        // which becomes the second stored signature.
                                        inst = str.instr(inst + 1, ke_answer, "signatures/");
                                        if (inst > 0)
                                        {
                                            inst = str.instr(inst + 1, ke_answer, "signatures/");
                                            firstsign_id = str.mid(ke_answer, inst + 11, 36);
                                        }
                                    }
                                }

                                // get_content reads ke_content_id, and download_only_first is
                                // cleared so the whole content is fetched.
                                ke_content_id = content_id;
                                this.download_only_first = false;
                                // ke_api_command and, on error, json_get_value overwrite ke_answer
                                // and json_pos. They are saved here, after all field reads, and
                                // restored at the end of the iteration, so the next description
                                // search starts past this document's fields.
                                string ke_answer_save = ke_answer;
                                int json_pos_save = this.json_pos;
                                // A failed download ends the whole save without a message;
                                // ke_save_content calls get_content silently.
                                if (!ke_save_content())
                                {
                                    this.lbl_wait.Visible = false;
                                    return;
                                }

                                string docText = "";


                                // Plain text is decoded as code page 866. Encrypted, compressed,
                                // non-SFR or PDF content is decoded as code page 1251. Only plain
                                // SFR content is decoded as UTF-8. The same rule is applied in
                                // reverse at 1129 to rebuild the bytes.
                                if (content_type == "text/plain")
                                {
                                    docText = System.Text.Encoding.GetEncoding(866).GetString(ke_content_blob);
                                }
                                else
                                {
                                    if (encrypted | compressed || !is_sfr || content_type == "application/pdf")
                                    {
                                        docText = System.Text.Encoding.GetEncoding(1251).GetString(ke_content_blob);
                                    }
                                    else
                                    {
                                        docText = System.Text.Encoding.UTF8.GetString(ke_content_blob);
                                    }
                                }

                                // Encrypted content is decrypted as text by B2Utils.cades_decypher
                                // before any unpacking.
                                if (encrypted)
                                {
                                    docText = B2Utils.cades_decypher(docText, false);
                                }

                                if (docText != "")
                                {
                                    if (compressed)
                                    {
                                        // Each compressed document is unpacked into a new folder
                                        // named by a fresh GUID under the temp path. A failure to
                                        // create it ends the save.
                                        string tempFileName = Path.GetTempPath();
                                        Guid newGuid = Guid.NewGuid();
                                        string tempFilenameDoc =
                                            Path.Combine(tempFileName, newGuid.ToString());
                                        try
                                        {
                                            Directory.CreateDirectory(tempFilenameDoc);
                                        }
                                        catch
                                        {
                                            lbl_wait.Visible = false;
                                            return;
                                        }

                                        // When the content was both encrypted and compressed, the
                                        // decrypted text is base64 and is turned back into bytes
                                        // before unpacking.
                                        if (encrypted)
                                        {
                                            byte[] docb = Convert.FromBase64String(docText);
                                            docText = System.Text.Encoding.GetEncoding(1251).GetString(docb);
                                            docc_blob = docb;
                                        }

                                        string fileZip = Path.GetTempFileName();
                                        // The packed data is written to a temp file as code page
                                        // 1251 text, so the bytes read in 1251 earlier are written
                                        // back unchanged for unpacking.
                                        File.WriteAllText(fileZip, docText, System.Text.Encoding.GetEncoding(1251));
                                        string ke_otvet1 = "";
                                        // SFR content is treated as a single GZIP stream whose
                                        // output path comes back in ke_otvet1; other content is
                                        // unzipped into the GUID folder.
                                        if (is_sfr)
                                        {
                                            B2Utils.DecompressGZIPFile(fileZip, out ke_otvet1);
                                        }
                                        else
                                        {
                                            B2Utils.UnZip(fileZip, tempFilenameDoc);
                                        }

                                        var path = new string[10];
                                        if (!is_sfr)
                                        {
                                            path = Directory.GetFiles(tempFilenameDoc);
                                        }
                                        else
                                        {
                                            path[0] = ke_otvet1;
                                        }

                                        if (path == null)
                                        {
                                            return;
                                        }

                                        if (path.Count() == 0)
                                        {
                                            return;
                                        }

                                        // Only the first unpacked file is read. SFR and
                                        // stat-report files are read as UTF-8, all others as code
                                        // page 1251.
                                        if (is_sfr || (file_type == "urn:document:stat-report"))
                                        {
                                            docText = File.ReadAllText(path[0],
                                                System.Text.Encoding.UTF8);
                                        }
                                        else
                                        {
                                            docText = File.ReadAllText(path[0],
                                                System.Text.Encoding.GetEncoding(1251));
                                        }
                                    }
                                }

                                if (content_type == "text/plain")
                                {
                                    docc_blob = System.Text.Encoding.GetEncoding(866).GetBytes(docText);
                                }
                                else
                                {
                                    if (encrypted | compressed || !is_sfr || content_type == "application/pdf")
                                    {
                                        docc_blob = System.Text.Encoding.GetEncoding(1251).GetBytes(docText);
                                    }
                                    else
                                    {
                                        docc_blob = System.Text.Encoding.UTF8.GetBytes(docText);
                                    }
                                }

                                // The first signature is fetched by document and signature id. The
                                // API returns it as a JSON string, so surrounding quotes are
                                // stripped before base64 decoding, and the bytes are also kept as
                                // code page 1251 text.
                                if (sign_doc_id != "")
                                {
                                    ke_document_id = flow_document_id;
                                    ke_signature_id = sign_doc_id;
                                    ke_api_command("get_docflow_document_signature_content", false, false);
                                    if (str.left(this.ke_answer, 1) == "\"")
                                    {
                                        this.ke_answer = str.mid(this.ke_answer, 2, str.len(this.ke_answer) - 2);
                                    }

                                    docc = Convert.FromBase64String(this.ke_answer);
                                    firstsign_text = System.Text.Encoding.GetEncoding(1251).GetString(docc);
                                    firstsign_blob = docc;
                                }

                                // Same steps for the second signature, which exists only for
                                // texttype 2.
                                if (firstsign_id != "")
                                {
                                    ke_document_id = flow_document_id;
                                    ke_signature_id = firstsign_id;
                                    ke_api_command("get_docflow_document_signature_content", false, false);
                                    if (str.left(ke_answer, 1) == "\"")
                                    {
                                        ke_answer = str.mid(ke_answer, 2, str.len(ke_answer) - 2);
                                    }

                                    docc = Convert.FromBase64String(ke_answer);
                                    secondsign_text = Encoding.GetEncoding(1251).GetString(docc);
                                    secondsign_blob = docc;
                                }

                                try
                                {
                                    // The document itself is added under its own file id.
                                    // OuterFlowGuid ties it to the docflow, and a bad id throws
                                    // and ends the save.
                                    row_flow.ExternFLowFiles.Add(new ExternFLowFileRow()
                                    {
                                        FileContent = docText, FileFormat = content_type,
                                        FileId = Guid.Parse(file_id), FileName = filename, FileType = file_type,
                                        Guid = Guid.NewGuid(), OuterFlowGuid = Guid.Parse(guid_id), Blob = docc_blob
                                    });
                                }
                                catch
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        "Ошибка при добавлении файла к документообороту.", "Создание файла");
                                    this.lbl_wait.Visible = false;
                                    return;
                                }

                                // Signatures are stored only for non-SFR docflows, as extra files
                                // with the same file id. Their names end in .sig and .2.sig and
                                // their types in :signature1 and :signature2.
                                if (!is_sfr)
                                {
                                    //FIRST SIGN
                                    if ((firstsign_text != null) && (firstsign_text != ""))
                                    {
                                        try
                                        {
                                            row_flow.ExternFLowFiles.Add(new ExternFLowFileRow()
                                            {
                                                FileContent = firstsign_text, FileFormat = "signature",
                                                FileId = Guid.Parse(file_id), FileName = filename + ".sig",
                                                FileType = file_type + ":signature1", Guid = Guid.NewGuid(),
                                                OuterFlowGuid = Guid.Parse(guid_id), Blob = firstsign_blob
                                            });
                                        }
                                        catch
                                        {
                                            System.Windows.Forms.MessageBox.Show(
                                                "Ошибка при добавлении первой подписи к документообороту.",
                                                "Создание файла подписи");
                                            this.lbl_wait.Visible = false;
                                            return;
                                        }
                                    }

                                    //SECONDSIGN
                                    if ((secondsign_text != null) && (secondsign_text != ""))
                                    {
                                        try
                                        {
                                            row_flow.ExternFLowFiles.Add(new ExternFLowFileRow()
                                            {
                                                FileContent = secondsign_text, FileFormat = "signature",
                                                FileId = Guid.Parse(file_id), FileName = filename + ".2.sig",
                                                FileType = file_type + ":signature2", Guid = Guid.NewGuid(),
                                                OuterFlowGuid = Guid.Parse(guid_id), Blob = secondsign_blob
                                            });
                                        }
                                        catch
                                        {
                                            System.Windows.Forms.MessageBox.Show(
                                                "Ошибка при добавлении второй подписи к документообороту.",
                                                "Создание файла подписи");
                                            this.lbl_wait.Visible = false;
                                            return;
                                        }
                                    }
                                }

                                this.ke_answer = ke_answer_save;
                                this.json_pos = json_pos_save;
                            }
                        } while (this.json_pos > 0);

                        // After all documents are collected, the docflow and its files are written
                        // in one call. An exception or a returned id of 0 both end the save with a
                        // message.
                        KonturExternDocument ds_kdoc = new KonturExternDocument();
                        long ds_flow_docid;
                        try
                        {
                            ds_flow_docid = ds_kdoc.AddExternDocument(row_flow);
                        }
                        catch (Exception ex)
                        {
                            this._logger.Error(ex);
                            System.Windows.Forms.MessageBox.Show(
                                "Произошла ошибка при попытке записать документооборот в базу данных.",
                                "Запись документооборота в базу данных");
                            this.lbl_wait.Visible = false;
                            return;
                        }

                        if (ds_flow_docid == 0)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "Не удалось записать документооборот в базу данных.",
                                "Запись документооборота в базу данных");
                            this.lbl_wait.Visible = false;
                            return;
                        }

                        good++;
                    }
                }

                // Rows that are not checked fall through to here.
                continue;
            }

            this.lbl_wait.Visible = false;
            // wvkl is set once any row is checked, even if that row was later skipped; with none
            // checked, the user is asked to choose one.
            if (!wvkl)
            {
                System.Windows.Forms.MessageBox.Show("Выберите хотя бы один документ для загрузки.",
                    "Загрузка документов из Контур.Экстерн");
                return;
            }

            // good counts docflows written now; have counts chosen rows already stored, which were
            // not loaded again.
            string message = "Загрузка документов в количестве " + good.ToString() + " шт. завершена.";
            if (have > 0)
            {
                message = message +
                          "\n\nВыбрано документов, которые были уже ранее загружены в программу, и для которых загрузка сейчас повторно не выполнялась: " +
                          have.ToString();
            }

            System.Windows.Forms.MessageBox.Show(message, "Загрузка документов из Контур.Экстерн");
            // All check boxes are cleared after a completed save.
            for (int add = 0; add < this.grid_docs.RowCount; add++)
            {
                grid_docs.Rows[add].Cells[0].Value = false;
            }

            grid_docs.Refresh();
        }

        /// <summary>
        /// Only remembers the choice; the grid is filtered again on the next list load.
        /// </summary>
        private void cmb_doc_name_SelectedIndexChanged(object sender, EventArgs e)
        {
            filter_doc_name = cmb_doc_name.SelectedIndex;
        }

        private void date_from_ValueChanged(object sender, EventArgs e)
        {
        }

        private void cmb_doc_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            filter_doc_type = this.cmb_doc_type.SelectedIndex;
        }

        /// <summary>
        /// Only takes effect on the next authorisation, where test_ke picks the test hosts and
        /// client credentials.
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

        /// <summary>
        /// Maps a docflow type URN to a regulator name by substring, testing fns534, sfr, stat and
        /// pfr in that order. An unmatched type is returned as it is, and the list filter then
        /// treats it as no regulator.
        /// </summary>
        string doc_type(string ke_doc_type)
        {
            if (str.instr(ke_doc_type, ":fns534") > 0) { return "ФНС"; }
            if (str.instr(ke_doc_type, ":sfr") > 0) { return "СФР"; }
            if (str.instr(ke_doc_type, ":stat") > 0) { return "Росстат"; }
            if (str.instr(ke_doc_type, ":pfr") > 0) { return "ПФР"; }
            return ke_doc_type;
        }

        /// <summary>
        /// Builds the start of the picked day. It keeps the first 10 characters of the date's
        /// culture-formatted text and appends midnight, so it expects a culture whose date part is
        /// 10 characters long.
        /// </summary>
        DateTime date_ot_good(DateTime date_ot_bad)
        {
            string date_ot_gs = str.left(date_ot_bad.ToString(), 10) + " 00:00:00";
            return DateTime.Parse(date_ot_gs);
        }

        /// <summary>
        /// Same as date_ot_good, but appends 23:59:59, so the upper bound includes the whole picked
        /// day.
        /// </summary>
        DateTime date_do_good(DateTime date_do_bad)
        {
            string date_do_gs = str.left(date_do_bad.ToString(), 10) + " 23:59:59";
            return DateTime.Parse(date_do_gs);
        }

        /// <summary>
        /// Cuts an ISO timestamp to its first 19 characters and swaps 'T' for a space. For example,
        /// "yyyy-MM-ddTHH:mm:ss.fffffff" becomes "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        private string fine_date(string raw_date)
        {
            raw_date = str.replace(str.left(raw_date, 19), "T", " ");
            return raw_date;
        }

        /// <summary>
        /// Fills the grid with the selected account's docflows in pages of 100, applying the
        /// regulator, form-name and date filters to each item. The grid is cleared once, and rows
        /// from all pages are appended, with y counting them. Any failure to read the account, the
        /// request or the paging numbers hides the wait label and stops, leaving whatever rows were
        /// already added.
        /// </summary>
        void get_list_docs()
        {
            string ke_skip_db;
            string ke_total_db;
            int exp_skip = 0;
            int exp_total = 0;
            int y = 0;
            this.sql_skip = "";
            this.lbl_wait.Visible = true;
            this.lbl_wait.Refresh();
            try
            {
                // acc_ids is parallel to list_accounts; with no account selected the index is -1
                // and the catch stops the load.
                this.ke_account_id = this.acc_ids[this.list_accounts.SelectedIndex].ToString();
            }
            catch
            {
                this.lbl_wait.Visible = false;
                return;
            }

            this.grid_docs.Rows.Clear();
            while (true)
            {
                try
                {
                    // ke_api_command reports failures by returning false, not by throwing. A
                    // failed page therefore leaves ke_answer empty, the int.Parse below throws,
                    // and the load stops there.
                    ke_api_command("get_filter_docflows", false, false);
                }
                catch
                {
                    this.lbl_wait.Visible = false;
                    return;
                }

                ke_skip_db = json_get_value(this.ke_answer, "skip");
                ke_total_db = json_get_value(this.ke_answer, "total-count");
                try
                {
                    exp_skip = int.Parse(ke_skip_db);
                    exp_total = int.Parse(ke_total_db);
                }
                catch
                {
                    this.lbl_wait.Visible = false;
                    return;
                }

                // Points json_cont and json_pos at the page's item array. An empty array or a
                // missing one is reported as an error.
                if (!json_start_array(ke_answer, "docflows-page-item"))
                {
                    this.lbl_wait.Visible = false;
                    System.Windows.Forms.MessageBox.Show(
                        "Произошла ошибка при получении списка документооборотов в Контур.Экстерн.", "Ошибка");
                    return;
                }

                // Renames the version key wherever it carries this exact value. The new key name
                // is searched for below to tell which ЕФС-1 items carry that version.
                string ss = "\"version\": \"3000703\"";
                string qq = "\"versionefs1good\": \"3000703\"";
                json_cont = str.replace(json_cont, ss, qq);
                do
                {
                    bool vdf;
                    bool flow_period_good;
                    bool vdate;
                    string form_name;
                    int k;
                    int n;
                    vdf = false;
                    string docflow_key;
                    // An item without an id ends this page.
                    docflow_key = json_get_array_value("id");
                    if (docflow_key == "")
                    {
                        break;
                    }

                    form_name = json_get_array_value("form-shortname");
                    // k is where the form name's value starts; json_place survives the position
                    // restore in json_get_array_value.
                    k = json_place;
                    if (form_name == "ЕФС-1")
                    {
                        n = 0;
                        string ee;
                        ee = json_get_array_value("versionefs1good");
                        if (ee != "")
                        {
                            n = json_place;
                        }

                        // The version marker counts for this ЕФС-1 item only when it lies after
                        // the form name and less than 600 characters away, which keeps a marker
                        // found in a later item from counting.
                        if ((n > 0) && (k > 0) && (n > k) && (n - k < 600))
                        {
                            vdf = true;
                        }
                    }

                    string vividx;
                    string vindat;
                    string vo_gua;
                    string recipient;
                    // Each json_get_array_value call searches forward from the item position and
                    // then restores json_pos, so these reads are independent of one another.
                    vo_gua = json_get_array_value("type");
                    recipient = json_get_array_value("recipient");
                    vindat = json_get_array_value("last-change-date");
                    vividx = json_get_array_value("send-date");
                    flow_period_good = false;
                    string sp;
                    string ep;
                    sp = json_get_array_value("period-begin");
                    ep = json_get_array_value("period-end");
                    flow_period_good = false;
                    // An end of DateTime.MinValue means the docflow has no period; the flag then
                    // keeps the period cell empty.
                    if (ep == "0001-01-01T00:00:00.0000000")
                    {
                        flow_period_good = true;
                    }

                    bool flt1;
                    flt1 = false;
                    // Regulator filter: index 0 passes everything, and 1 to 3 must match the name
                    // doc_type gives the type URN.
                    if (filter_doc_type == 0)
                    {
                        flt1 = true;
                    }
                    else
                    {
                        if ((filter_doc_type == 1) && (doc_type(vo_gua) == "ФНС"))
                        {
                            flt1 = true;
                        }

                        if ((filter_doc_type == 2) && (doc_type(vo_gua) == "СФР"))
                        {
                            flt1 = true;
                        }

                        if ((filter_doc_type == 3) && (doc_type(vo_gua) == "Росстат"))
                        {
                            flt1 = true;
                        }
                    }

                    bool flt2;
                    flt2 = false;
                    // Form-name filter: short names are compared in lower case with each combo
                    // entry. ЕФС-1 counts only when the version marker was found. Index 6 accepts
                    // any of the five.
                    if (filter_doc_name == 0)
                    {
                        flt2 = true;
                    }
                    else
                    {
                        if ((filter_doc_name == 1) && (str.lcase(form_name) == "ндс"))
                        {
                            flt2 = true;
                        }

                        if ((filter_doc_name == 2) &&
                            (str.lcase(form_name) == "расчет по страховым взносам"))
                        {
                            flt2 = true;
                        }

                        if ((filter_doc_name == 3) &&
                            (str.lcase(form_name) == "персонифицированные сведения о физических лицах"))
                        {
                            flt2 = true;
                        }

                        if ((filter_doc_name == 4) && (str.lcase(form_name) == "6-ндфл"))
                        {
                            flt2 = true;
                        }

                        if ((filter_doc_name == 5) && (str.lcase(form_name) == "ефс-1") & vdf)
                        {
                            flt2 = true;
                        }

                        if (filter_doc_name == 6)
                        {
                            if ((str.lcase(form_name) == "ндс") ||
                                (str.lcase(form_name) == "расчет по страховым взносам") ||
                                (str.lcase(form_name) == "персонифицированные сведения о физических лицах") ||
                                (str.lcase(form_name) == "6-ндфл") ||
                                ((str.lcase(form_name) == "ефс-1") & vdf))
                            {
                                flt2 = true;
                            }
                        }
                    }

                    // ЕФС-1 items carrying the marker are shown under a longer name.
                    if ((str.lcase(form_name) == "ефс-1") & vdf)
                    {
                        form_name = "ЕФС-1. Раздел 2 4-ФСС";
                    }

                    vdate = true;
                    // With the date filter on, the send date must fall between the start of the
                    // from-day and the end of the to-day, both included. A date that fails to
                    // parse lets the item through.
                    if (chk_date_filter.Checked)
                    {
                        vdate = false;
                        DateTime df;
                        DateTime dp;
                        DateTime vdp;
                        try
                        {
                            df = date_ot_good(date_from.Value);
                            dp = date_do_good(date_to.Value);
                            vdp = DateTime.Parse(fine_date(vividx));
                            if ((vdp >= df) && (vdp <= dp))
                            {
                                vdate = true;
                            }
                        }
                        catch
                        {
                            vdate = true;
                        }
                    }

                    // The cells are written by column index: check box, recipient, regulator,
                    // form, period, send date, change date and the hidden docflow id that
                    // btn_save_docs_Click reads from cell 7.
                    if (flt1 & flt2 & vdate)
                    {
                        grid_docs.Rows.Add();
                        y += 1;
                        grid_docs.Rows[y - 1].Cells[0].Value = false;
                        grid_docs.Rows[y - 1].Cells[1].Value = recipient;
                        grid_docs.Rows[y - 1].Cells[2].Value = doc_type(vo_gua);
                        grid_docs.Rows[y - 1].Cells[3].Value = form_name;
                        grid_docs.Rows[y - 1].Cells[4].Value = "";
                        if (!flow_period_good)
                        {
                            grid_docs.Rows[y - 1].Cells[4].Value = period_name(sp, ep);
                        }

                        grid_docs.Rows[y - 1].Cells[5].Value = fine_date(vividx);
                        grid_docs.Rows[y - 1].Cells[6].Value = fine_date(vindat);
                        grid_docs.Rows[y - 1].Cells[7].Value = docflow_key;
                    }
                } while (json_next_array("last-change-date", true, true));

                // Pages continue until skip plus 100 reaches the total. For example, with a total
                // of 250, requests use skip 0, 100 and 200, and at 200 the test 300 >= 250 ends
                // the loop.
                if (exp_skip + 100 >= exp_total)
                {
                    break;
                }
                else
                {
                    int cvs = exp_skip + 100;
                    this.sql_skip = cvs.ToString();
                }
            }

            this.lbl_kol_vo.Text = "Количество документов в списке: " + y.ToString();
            this.lbl_kol_vo.Refresh();
            this.lbl_wait.Visible = false;
        }

        /// <summary>
        /// Moves json_pos to the next occurrence of field and returns false when there is none. It
        /// makes two hops by default; with by_send_date set, it makes one hop that starts five
        /// characters past the cursor, so the current key is not found again. Unless all is set, a
        /// closing bracket at two-space indentation followed by CRLF between the old and the new
        /// position means the array ended, and it returns false.
        /// </summary>
        private bool json_next_array(string field, bool all = false, bool by_send_date = false)
        {
            int inst0, inst1, i;
            int b = 2;
            if (by_send_date)
            {
                b = 1;
            }

            for (i = 1; i <= b; i++)
            {
                inst0 = this.json_pos;
                if (by_send_date)
                {
                    this.json_pos = this.json_pos + 5;
                }

                json_get_to_elem(field, false);
                if (this.json_pos == 0)
                {
                    return false;
                }

                if (!all)
                {
                    inst1 = str.instr(inst0, this.json_cont,
                        "  ]" + Convert.ToChar(13).ToString() + Convert.ToChar(10).ToString());
                    if ((inst1 > 0) && (inst1 < this.json_pos))
                    {
                        return false;
                    }

                    inst1 = str.instr(inst0, this.json_cont,
                        "  ]," + Convert.ToChar(13).ToString() + Convert.ToChar(10).ToString());
                    if ((inst1 > 0) && (inst1 < this.json_pos))
                    {
                        return false;
                    }
                }
            }

            // Stepping back one character lets the next forward search, which starts at json_pos +
            // 1, match the key just found.
            this.json_pos--;
            return true;
        }

        /// <summary>
        /// Loads the list with filter_vkl off, then enables the grid, filters and save button.
        /// filter_vkl is turned on only after the first load has finished.
        /// </summary>
        private void btn_load_docs_Click(object sender, EventArgs e)
        {
            filter_vkl = false;
            get_list_docs();
            this.grid_docs.Enabled = true;
            this.lbl_doc_type.Enabled = true;
            this.btn_plus_all.Enabled = true;
            this.btn_minus_all.Enabled = true;
            this.cmb_doc_type.Enabled = true;
            this.lbl_doc_name.Enabled = true;
            this.cmb_doc_name.Enabled = true;
            this.btn_save_docs.Enabled = true;
            filter_vkl = true;
            this.chk_date_filter.Enabled = true;
        }

        private void btn_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Authorises with the selected certificate and fills the account list. It needs the CAdES
        /// component, sets host mode and client credentials from test_ke, runs the two-step
        /// ke_auth, then get_accounts. Any failure leaves the account list, the list button and the
        /// grid cleared and disabled.
        /// </summary>
        private void btn_auth_Click(object sender, EventArgs e)
        {
            bool cades_pass;
            cades_pass = B2Utils.cades_present();

            if (!cades_pass)
            {
                MessageBox.Show("Отсутствует необходимый компонент: Cadescom");
                return;
            }

            if (this.test_ke)
            {
                this.ke_test_mode = true;
                this.ke_client_id = "YOUR_TEST_CLIENT_ID";
                this.ke_client_secret = "YOUR_TEST_CLIENT_SECRET";
            }
            else
            {
                this.ke_test_mode = false;
                this.ke_client_id = "YOUR_CLIENT_ID";
                this.ke_client_secret = "YOUR_CLIENT_SECRET";
            }

            // cert_sn and list_certs share indexes, and the button is enabled only when a
            // certificate is selected.
            this.ke_ser_num = cert_sn[list_certs.SelectedIndex].ToString();
            if (!ke_auth())
            {
                MessageBox.Show("При попытке авторизации произошла ошибка.", "Авторизация");
                return;
            }

            if (!ke_api_command("get_accounts"))
            {
                MessageBox.Show("При получении списка учетных записей произошла ошибка.", "Авторизация");
                return;
            }

            this.list_accounts.Items.Clear();
            this.grid_docs.Rows.Clear();
            this.lbl_kol_vo.Text = "Количество документов в списке: 0";
            this.lbl_kol_vo.Refresh();
            this.acc_ids.Clear();
            this.lbl_choose_account.Enabled = false;
            this.list_accounts.Enabled = false;
            this.btn_load_docs.Enabled = false;
            // A total-count of "0" or an empty accounts array means there is nothing to choose.
            if ((str.trim(json_get_value(ke_answer, "total-count")) == "0")
                || !json_start_array(ke_answer, "accounts"))
            {
                MessageBox.Show("У выбранного пользователя нет учетных записей в Контур.Экстерн.",
                    "Авторизация");
                return;
            }

            MessageBox.Show("Авторизация выполнена успешно.", "Авторизация");
            string shortname;
            string pr_web;
            string innr;
            string kppr;
            int kju;
            do
            {
                // Quotes and backslashes are removed from the organisation name before it is
                // shown.
                shortname = minus_quotas(json_get_array_value("organization-name"));
                shortname = str.replace(shortname, "\\", "");
                pr_web = json_get_array_value("has-web-access");
                innr = _myorgInn = json_get_array_value("inn");
                string shortfull;
                // An account is offered only when its INN equals the certificate's INN, or when
                // the certificate has none, and only when it has web access. Because the operator
                // is non-short-circuit, both sides are evaluated.
                if (innr == ke_cert_inn | (ke_cert_inn == ""))
                {
                    if (pr_web == "true")
                    {
                        kppr = "";
                        try
                        {
                            // The KPP read is wrapped in a try, and an empty KPP is shown as
                            // "(inn)" alone instead of "(inn-kpp)".
                            kppr = _myorgKpp = json_get_array_value("kpp");
                        }
                        catch
                        {
                        }

                        if (kppr != "")
                        {
                            shortfull = shortname + " (" + innr + "-" + kppr + ")";
                        }
                        else
                        {
                            shortfull = shortname + " (" + innr + ")";
                        }

                        this.list_accounts.Items.Add(shortfull);
                        // The account id is added in the same step as the display text, keeping
                        // acc_ids aligned with list_accounts.
                        acc_ids.Add(json_get_array_value("id"));
                    }
                }

                // Jumps to the current account's abonent-id key; the next search for "id" then
                // starts after it and finds the following account.
                kju = str.instr(json_pos, ke_answer, "\"abonent-id\": ");
                this.json_pos = kju;
            } while (json_accounts_next_array("id"));

            // When no account passed the checks, the list, the load button and the filters stay
            // disabled.
            if (this.list_accounts.Items.Count == 0)
            {
                return;
            }

            this.list_accounts.Enabled = true;
            this.list_accounts.SelectedIndex = 0;
            this.lbl_choose_account.Enabled = true;
            this.btn_load_docs.Enabled = true;
            this.grid_docs.Rows.Clear();
            this.cmb_doc_name.Enabled = true;
            this.cmb_doc_type.Enabled = true;
            this.chk_date_filter.Enabled = true;
            this.lbl_doc_name.Enabled = true;
            this.lbl_doc_type.Enabled = true;
            this.btn_plus_all.Enabled = true;
            this.btn_minus_all.Enabled = true;
            this.cmb_doc_name.SelectedIndex = 0;
            this.cmb_doc_type.SelectedIndex = 0;
        }

        /// <summary>
        /// Moves json_pos to the next occurrence of field after the cursor and steps back one
        /// character. It returns false when there is none; the all parameter is not used.
        /// </summary>
        public bool json_accounts_next_array(string field, bool all = false)
        {
            json_get_to_elem(field, false);
            if (this.json_pos == 0)
            {
                return false;
            }

            this.json_pos--;
            return true;
        }

        /// <summary>
        /// Reads a field at or after the current item position, then puts json_pos back. This lets
        /// several fields of one item be read in any order from the same starting point.
        /// </summary>
        public string json_get_array_value(string field)
        {
            int p;
            string v;
            p = this.json_pos;
            v = json_get_value(json_cont, field, false);
            this.json_pos = p;
            return v;
        }

        /// <summary>
        /// Points json_cont at contents and json_pos at the tag key. It then returns true if a '['
        /// follows that key and, unless all is set, the character right after it is not ']'. For
        /// example, an "accounts": [] entry yields false.
        /// </summary>
        public bool json_start_array(string contents, string tag, bool all = false)
        {
            this.json_cont = contents;
            json_get_to_elem(tag, true);
            if (this.json_pos != 0)
            {
                int inst0;
                inst0 = str.instr(this.json_pos, this.json_cont, "[");
                if (inst0 != 0)
                {
                    if (all)
                    {
                        return true;
                    }

                    if (str.mid(this.json_cont, inst0 + 1, 1) != "]")
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks up a certificate in the personal store by serial number without validity checks;
        /// it returns null when none matches.
        /// </summary>
        public X509Certificate2 get_cert_by_sn(string ser_num)
        {
            var store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection currentCerts = store.Certificates;
            currentCerts = store.Certificates.Find(X509FindType.FindBySerialNumber, ser_num, false);
            store.Close();
            if (currentCerts.Count == 0)
            {
                return null;
            }

            return currentCerts[0];
        }

        /// <summary>
        /// Finds the INN in a certificate subject by tags tried in a fixed order, on an upper-cased
        /// copy. Legal-entity tags yield 10 characters starting right after '='. When those begin
        /// with "00", 12 characters are taken and the last 10 returned, so "00" followed by ten
        /// digits gives the ten digits. The individual tag yields 12 characters, and no tag yields
        /// an empty string.
        /// </summary>
        public string get_inn_ul(string subj)
        {
            int subj_pos;
            subj_pos = str.instr(str.ucase(subj), "ИНН ЮЛ=");
            if (subj_pos > 0)
            {
                subj_pos = subj_pos + 7;
            }
            else
            {
                subj_pos = str.instr(str.ucase(subj), "INNLE=");
                if (subj_pos > 0)
                {
                    subj_pos = subj_pos + 6;
                }
                else
                {
                    subj_pos = str.instr(str.ucase(subj), "INN LE=");
                    if (subj_pos > 0)
                    {
                        subj_pos = subj_pos + 7;
                    }
                    else
                    {
                        subj_pos = str.instr(str.ucase(subj), "ИНН ИП=");
                        if (subj_pos > 0)
                        {
                            subj_pos = subj_pos + 7;
                            return str.mid(subj, subj_pos, 12);
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
            }

            string inn_ul = str.mid(subj, subj_pos, 10);
            if (str.left(inn_ul, 2) == "00")
            {
                inn_ul = str.mid(subj, subj_pos, 12);
                return str.right(inn_ul, 10);
            }

            return inn_ul;
        }

        /// <summary>
        /// Copies serial number, thumbprint, subject INN and base64 DER of the chosen certificate
        /// into the fields that ke_auth and the logs use. If the certificate is not found, the
        /// previous values are left as they were.
        /// </summary>
        public void save_cert()
        {
            X509Certificate2 x509Certificate2 = this.get_cert_by_sn(this.ke_ser_num);
            if (x509Certificate2 == null)
            {
                return;
            }

            this.ke_ser_num = x509Certificate2.SerialNumber;
            this.ke_thumbprint = x509Certificate2.Thumbprint;
            this.ke_cert_inn = this.get_inn_ul(x509Certificate2.Subject);
            this.ke_blob_cert = Convert.ToBase64String(x509Certificate2.RawData);
        }

        /// <summary>
        /// Removes every double quote from the text.
        /// </summary>
        public string minus_quotas(string qoutas_text)
        {
            return str.replace(qoutas_text, "\"", "");
        }

        /// <summary>
        /// Reads a field from a compact JSON reply after deleting all quotes, and sets json_cont
        /// and json_pos. For example, {"access_token":"abc","expires_in":3600} becomes
        /// {access_token:abc,expires_in:3600}, and access_token gives "abc," with the trailing
        /// comma then dropped. A missing field or blank text gives an empty string, and a literal
        /// null becomes empty too.
        /// </summary>
        public string json_auth_value(string contents, string field)
        {
            int inst1;
            string out1;
            this.json_cont = minus_quotas(contents);
            if (str.trim(contents) == "")
            {
                return "";
            }

            this.json_pos = str.instr(this.json_cont, field + ":");
            if (this.json_pos == 0)
            {
                return "";
            }

            // Moves past the field name and its colon to the first character of the value.
            this.json_pos = this.json_pos + 1 + str.len(field);
            if (str.mid(this.json_cont, this.json_pos, 1) == "")
            {
                inst1 = str.instr(this.json_pos + 1, this.json_cont, "");
            }
            else
            {
                // The value ends at the next comma, or at the closing brace when no comma follows.
                inst1 = str.instr(this.json_pos + 1, this.json_cont, ",");
                if (inst1 == 0)
                {
                    inst1 = str.instr(this.json_pos + 1, this.json_cont, "}");
                }
            }

            out1 = str.mid(this.json_cont, this.json_pos, inst1 - this.json_pos + 1);
            if (str.left(out1, 1) == "")
            {
                out1 = str.mid(out1, 2, str.len(out1) - 2);
            }

            if (str.right(out1, 1) == ",")
            {
                out1 = str.left(out1, str.len(out1) - 1);
            }

            if (str.lcase(out1) == "null")
            {
                out1 = "";
            }

            return out1;
        }

        /// <summary>
        /// Two-step certificate authorisation. get_auth1 sends the client credentials and the
        /// certificate, and receives an encrypted key (accepted under either spelling). CAdES
        /// decrypts it. get_auth2 sends the decrypted key and the thumbprint for a token. It
        /// returns false when either request fails or no token comes back.
        /// </summary>
        public bool ke_auth()
        {
            save_cert();
            if (!ke_api_command("get_auth1", true))
            {
                return false;
            }

            this.answer_ = json_auth_value(this.ke_answer, "encrypted_key");

            if (str.trim(this.answer_) == "")
            {
                this.answer_ = json_auth_value(this.ke_answer, "encryptedKey");
            }

            string authcert = B2Utils.cades_decypher(this.answer_, true);
            this.ke_auth_answer = authcert;
            if (!ke_api_command("get_auth2", true))
            {
                return false;
            }

            this.ke_token = json_auth_value(this.answer_, "access_token");
            string exp;
            exp = json_auth_value(this.answer_, "expires_in");
            if (this.ke_token == "")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces =, backslash and + with percent codes before the value goes into a
        /// form-urlencoded body; null gives an empty string.
        /// </summary>
        public string ke_ekran(string cert)
        {
            if (cert == null)
            {
                return "";
            }

            return cert.Replace("=", "%3D").Replace("\\", "%2F").Replace("+", "%2B");
        }

        /// <summary>
        /// Performs one API call named by command, using ids that callers place in fields
        /// beforehand, and returns true on status 200, 201 or 206, storing the body in ke_answer.
        /// Authorisation calls POST form data to the identity host; all others send the bearer
        /// token to the API host. Failures and a few listing calls are logged to a temp file. A
        /// failure shows a message unless silent is set, and the "empty" command sends nothing and
        /// returns true.
        /// </summary>
        public bool ke_api_command(string command, bool auth = false, bool silent = false)
        {
            string api_addr;
            string method;
            string content_type;
            string ke_body;
            bool istext;
            string crlf;
            string codam = "";
            string status_description = "";
            string statusv = "";
            ke_error = "";
            ke_answer = "";
            string log = "";
            string testserv;
            testserv = "";
            // Test mode inserts "test" into both host names.
            if (this.ke_test_mode)
            {
                testserv = "test";
            }

            api_addr = "extern-api." + testserv + "kontur.ru";
            method = "GET";
            content_type = "application/json";
            ke_body = "";
            istext = false;
            crlf = Convert.ToChar(13).ToString() + Convert.ToChar(10).ToString();
            if (auth)
            {
                method = "POST";
                api_addr = "identity." + testserv + "kontur.ru";
                content_type = "application/x-www-form-urlencoded";
            }

            // Each command fixes the path, and where needed the method, body and content type; an
            // unknown command keeps GET with an empty path.
            switch (command)
            {
                case "create_account":
                    method = "POST";
                    codam = "v1";
                    ke_body = "{\"inn\":\"" + acc_inn + "\",\"kpp\":\"" + acc_kpp + "\",\"organization-name\":\"" +
                              acc_naim + "\"}";
                    break;

                case "get_draft_info":
                    codam = "v1/" + ke_account_id + "/drafts/" + ke_draft_id;
                    break;

                case "prepare_report":
                    method = "POST";
                    codam = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/prepare?deferred=true";
                    break;

                case "get_auth1":
                    codam = "authentication/certificate";
                    ke_body = "client_id=" + ke_client_id + "&client_secret=" + ke_client_secret + "&public_key=" +
                              ke_ekran(ke_blob_cert);
                    break;

                case "get_auth2":
                    codam = "connect/token";
                    ke_body = "client_id=" + ke_client_id + "&client_secret=" + ke_client_secret +
                              "&grant_type=certificate&scope=extern.api&decrypted_key=";
                    ke_body = ke_body + ke_ekran(ke_auth_answer) + "&thumbprint=" + ke_thumbprint;
                    break;

                case "get_accounts":
                    codam = "v1";
                    break;

                case "get_docflows":
                    codam = "v1/" + ke_account_id + "/docflows";
                    break;

                case "load_content":
                    method = "POST";
                    codam = "v1/" + ke_account_id + "/contents";
                    ke_body = "";
                    content_type = "application-octet/stream";
                    break;

                case "get_filter_docflows":
                    // Pages of 100 docflows; get_list_docs sets sql_skip for every page after the
                    // first.
                    if (sql_skip == "")
                    {
                        codam = "v1/" + ke_account_id + "/docflows?take=100";
                    }
                    else
                    {
                        codam = "v1/" + ke_account_id + "/docflows?take=100&skip=" + sql_skip;
                    }

                    break;

                case "get_news":
                    codam = "v1/" + ke_account_id + "/docflows?finished=False&type=fns534-report&orderBy=descending";
                    break;

                case "check_report":
                    method = "POST";
                    codam = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/check?deferred=true";
                    break;

                case "get_account_info":
                    codam = "v1/" + ke_cur_acc;
                    break;

                case "get_organization":
                    codam = "v1/" + ke_account_id + "/organizations?inn=" + ke_inn + "&kpp=" + ke_kpp;
                    break;

                case "get_organizations":
                    codam = "v1/" + ke_cur_acc + "/organizations";
                    break;

                case "get_content":
                    codam = "v1/" + ke_account_id + "/contents/" + ke_content_id;
                    break;

                case "load_content_part":
                    method = "PUT";
                    codam = "v1/" + ke_account_id + "/contents/" + ke_content_id;
                    content_type = "application-octet/stream";
                    break;

                case "get_docflow":
                    codam = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id;
                    break;

                case "get_docflow_documents":
                    codam = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents";
                    break;

                case "get_docflow_document":
                    codam = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents/" + ke_document_id;
                    break;

                case "get_docflow_document_description":
                    codam = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents/" + ke_document_id +
                            "/description";
                    break;

                case "get_docflow_document_signatures":
                    codam = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents/" + ke_document_id +
                            "/signatures";
                    break;

                case "get_docflow_document_signature":
                    codam = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents/" + ke_document_id +
                            "/signatures/" + ke_signature_id;
                    break;

                case "get_docflow_document_signature_content":
                    codam = "v1/" + ke_account_id + "/docflows/" + ke_docflow_id + "/documents/" + ke_document_id +
                            "/signatures/" + ke_signature_id + "/content";
                    break;

                case "get_draft_document":
                    codam = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/documents/" + ke_document_id + "";
                    break;

                case "get_draft_document_signature_content":
                    codam = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/documents/" + ke_document_id +
                            "/signatures/" + ke_signature_id + "/content";
                    break;

                case "add_signature_to_doc_in_draft":
                    method = "PUT";
                    content_type = "application/octet-stream";
                    codam = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/documents/" + ke_document_id +
                            "/signature";
                    ke_body = ke_dsign;
                    break;

                case "load_content_start":
                    method = "POST";
                    codam = "v1/" + ke_account_id + "/contents";
                    content_type = "application-octet/stream";
                    break;

                case "get_draft_tasks":
                    codam = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/tasks?includeReleased=true";
                    break;

                case "check_task":
                    codam = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/tasks/" + ke_task_id;
                    break;

                case "get_checked_drafts":
                    codam = "v1/" + ke_account_id + "/drafts?status=checked";
                    break;

                case "send_report":
                    method = "POST";
                    codam = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/send?deferred=true";
                    break;

                case "get_drafts":
                    codam = "v1/" + ke_account_id + "/drafts";
                    break;

                case "delete_document":
                    method = "DELETE";
                    codam = "v1/" + ke_account_id + "/drafts/" + ke_draft_id + "/documents/" + ke_document_id + "";
                    break;
            }

            if (command != "empty")
            {
                // The default system proxy is used with the current user's network credentials.
                HttpWebRequest request_0 = (HttpWebRequest) WebRequest.Create("https://" + api_addr + "/" + codam);
                IWebProxy proxy_0 = WebRequest.DefaultWebProxy;
                proxy_0.Credentials = CredentialCache.DefaultNetworkCredentials;
                request_0.Proxy = proxy_0;
                if (content_type != "")
                {
                    request_0.ContentType = content_type;
                }

                // Upload commands carry the Content-Range header; load_content carries it only
                // when ke_content_range is not empty.
                if ((command == "load_content_start") | (command == "load_content_part") |
                    ((command == "load_content") & (ke_content_range != "")))
                {
                    request_0.Headers.Add("Content-Range", ke_content_range);
                }

                // Content is fetched by byte range so ke_save_content can download it in chunks.
                if (command == "get_content")
                {
                    request_0.AddRange(range_from, range_to);
                }

                if (!auth)
                {
                    request_0.Headers.Add("Authorization", "Bearer " + ke_token);
                }

                request_0.Method = method;
                byte[] bytes_0 = null;
                if (ke_body != "")
                {
                    // istext is never set to true in this method, so string bodies are always sent
                    // as code page 1251.
                    if (istext)
                    {
                        bytes_0 = Encoding.UTF8.GetBytes(ke_body);
                    }
                    else
                    {
                        bytes_0 = Encoding.GetEncoding(1251).GetBytes(ke_body);
                    }
                }

                // Upload commands replace any string body with the prepared byte arrays.
                if (command == "load_content")
                {
                    bytes_0 = ke_content_blob;
                }

                if ((command == "load_content_start") | (command == "load_content_part"))
                {
                    bytes_0 = ke_content_part;
                }

                if (bytes_0 == null)
                {
                    bytes_0 = new byte[0];
                }

                // Only non-GET requests write a body; a WebException while writing returns false
                // with no log entry and no message.
                if (method != "GET")
                {
                    try
                    {
                        using (Stream stream_0 = request_0.GetRequestStream())
                        {
                            stream_0.Write(bytes_0, 0, bytes_0.Length);
                        }
                    }
                    catch (WebException)
                    {
                        return false;
                    }
                }

                byte[] bytes_1;
                bytes_1 = null;
                answer_ = "";
                statusv = "";
                ke_trace_id = "";
                try
                {
                    HttpWebResponse response_0 = (HttpWebResponse) request_0.GetResponse();
                    ke_trace_id = response_0.Headers["X-Kontur-Trace-Id"];
                    status_description = response_0.StatusDescription;
                    System.Net.HttpStatusCode status_0 = response_0.StatusCode;
                    ke_answer_code = Convert.ToInt16(status_0).ToString();
                    statusv = ke_answer_code;
                    ke_headers = response_0.Headers.ToString();
                    Stream stream_1 = response_0.GetResponseStream();
                    int count_0 = 0;
                    List<byte> lst1 = new List<byte>();
                    // The response is read one byte at a time into a list and then copied into an
                    // array.
                    while (true)
                    {
                        count_0 = stream_1.ReadByte();
                        if (count_0 == -1)
                        {
                            break;
                        }
                        else
                        {
                            lst1.Add((byte) count_0);
                        }
                    }

                    bytes_1 = new byte[lst1.Count];
                    long idsqq = 0;
                    foreach (byte qwerty in lst1)
                    {
                        bytes_1[idsqq] = qwerty;
                        idsqq++;
                    }
                }
                catch (Exception ex)
                {
                    // On an HTTP error, the status and text are cut from the lower-cased exception
                    // message. In a message ending ": (404) not found.", the three characters
                    // after ": (" give "404", the text from eight characters after the colon gives
                    // "not found.", and the final dot is dropped. If the pattern is missing,
                    // answer_ stays "error" and statusv stays empty.
                    answer_ = "error";
                    string lcomment = str.lcase(ex.Message);
                    int codetip = str.instr(lcomment, ": (");
                    if (codetip > 0)
                    {
                        statusv = str.mid(lcomment, codetip + 3, 3);
                        answer_ = str.mid(lcomment, codetip + 8, str.len(lcomment));
                        if (str.right(answer_, 1) == ".")
                        {
                            answer_ = str.left(answer_, str.len(answer_) - 1);
                        }
                    }
                }

                if (answer_ == "")
                {
                    // get_content bytes go to ke_content_part and are not decoded, so ke_answer
                    // stays empty for that command.
                    if (command == "get_content")
                    {
                        answer_ = "";
                        this.ke_content_part = bytes_1;
                    }
                    else
                    {
                        answer_ = Encoding.UTF8.GetString(bytes_1);
                    }
                }
            }

            // A log entry is written for statuses outside the success codes, except on DELETE, and
            // always for the organisation and account listings. Authorisation bodies are masked as
            // "***".
            if ((!str.in_(new string[] {statusv, "200", "201", "206"}) && (method != "DELETE")) ||
                (command == "get_organizations") || (command == "get_accounts") || (command == "empty"))
            {
                log = log + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version + " " +
                      DateTime.Now + ", SerialNumber = " + ke_ser_num + " " +
                      command +
                      " " + method + " " + codam + " content-type=" + content_type + ";body=" +
                      (auth ? "***" : ke_body) + crlf;
                log = log + answer_;
                if (ke_content_range != "")
                {
                    log = log + "; content-range=" + ke_content_range;
                }

                log = log + answer_;
                // The log file in the temp folder is deleted and started again when it passes
                // 900000 bytes or when this call failed. Otherwise the new entry is appended to
                // the old text.
                string appFileName = Path.GetTempPath() + "b2n-ke-api-log.txt";
                string logstr = "";
                if (File.Exists(appFileName))
                {
                    if ((new FileInfo(appFileName).Length > 900000) |
                        (!str.in_(new string[] {statusv, "", "200", "201", "206"}) &
                         (method != "DELETE")))
                    {
                        if (File.Exists(appFileName))
                        {
                            File.Delete(appFileName);
                        }
                    }
                    else
                    {
                        logstr = File.ReadAllText(appFileName);
                    }
                }

                File.WriteAllText(appFileName, logstr + log);
            }

            if (command == "empty")
            {
                return true;
            }

            if (statusv == "200" || statusv == "201" || statusv == "206")
            {
                ke_answer = answer_;
                return true;
            }

            // DELETE counts as success whatever the status.
            if (method == "DELETE")
            {
                return true;
            }

            // A 404 "not found" for a draft or docflow sets a short error text and returns false
            // without a message box, unless the call is silent.
            if ((command == "get_draft_info") | (command == "get_docflow"))
            {
                if (statusv == "404")
                {
                    if ((str.instr(answer_, "not found") > 0) | (str.instr(answer_, "не найден") > 0))
                    {
                        if (!silent)
                        {
                            ke_error = "Документооборот не найден.";
                            return false;
                        }
                    }
                }
            }

            // A failed authorisation call returns false here, before the general error handling,
            // and shows the server reply only when ke_show_auth_messages is on.
            if (auth)
            {
                if (statusv != "200")
                {
                    if (ke_show_auth_messages)
                    {
                        MessageBox.Show(
                            "Ошибка авторизации: пользователь не зарегистрирован в Контур.Экстерн или выбран неверный сертификат." +
                            crlf + crlf + "" + "Ответ сервера: " + statusv + ":" + answer_,
                            "Ошибка авторизации");
                    }

                    return false;
                }
            }

            // A "message" field in the error body is preferred to the generic text chosen by
            // status code.
            string ke_message = json_get_value(answer_, "message");
            switch (statusv)
            {
                case "400":
                case "401":
                case "403":

                    ke_error = "Отказано в доступе.";
                    break;

                case "404":

                    ke_error = "Ошибка запроса: " + method + " " + api_addr + "/" + codam;
                    break;

                case "413":

                    ke_error = "Ошибка запроса: слишком большой блок данных";
                    break;

                case "500":

                    ke_error = "Произошла внутренняя ошибка на сервере";
                    break;

                default:

                    ke_error = status_description;
                    break;
            }

            ke_error = "Ошибка выполнения команды " + command + "(" + statusv + "):" + crlf +
                       (ke_message == "" ? ke_error : ke_message);
            if (!silent)
            {
                MessageBox.Show(ke_error);
            }

            return false;
        }

        /// <summary>
        /// Finds elem in contents and returns its value from the key to the end of that line. elem
        /// may be a colon path such as "a:b", in which case only the last part's key length is
        /// skipped. The JSON must be indented with two spaces before keys and have CRLF line ends.
        /// Trailing commas and surrounding quotes are removed, and null becomes empty. It moves
        /// json_pos and sets json_cont, json_value and json_place.
        /// </summary>
        public string json_get_value(string contents, string elem, bool from_start = true, bool from_end = false)
        {
            string out1;
            int inst0, inst2;
            string last_part = "";
            int j_pos;
            j_pos = str.instrrev(elem, ":", -1);
            if (j_pos == 0)
            {
                last_part = elem;
            }
            else
            {
                last_part = str.mid(elem, j_pos + 1, str.len(elem));
            }

            this.json_value = "";
            if (str.trim(contents) == "")
            {
                return "";
            }

            this.json_cont = contents;
            json_get_to_elem(elem, from_start, from_end);
            if (this.json_pos == 0)
            {
                return "";
            }

            // json_pos sits on the two spaces before the key. Skipping 6 plus the key length
            // passes the spaces, the quoted key, the colon and the space; for "skip", 6 + 4 lands
            // on the first character of the value.
            this.json_pos = this.json_pos + 6 + str.len(last_part);
            inst0 = str.instr(this.json_pos, this.json_cont,
                Convert.ToChar(13).ToString() + Convert.ToChar(10).ToString());
            out1 = str.mid(this.json_cont, this.json_pos, inst0 - this.json_pos);
            if (str.right(out1, 1) == ",")
            {
                out1 = str.left(out1, str.len(out1) - 1);
            }

            if (out1 != "")
            {
                if (str.left(out1, 1) == "\"")
                {
                    out1 = str.mid(out1, 2, str.len(out1) - 2);
                }

                if (str.lcase(out1) == "null")
                {
                    out1 = "";
                }
            }

            this.json_value = out1;
            // json_place keeps the value's start position for callers that compare where fields
            // were found.
            inst2 = this.json_pos;
            this.json_place = inst2;
            return out1;
        }

        /// <summary>
        /// Returns a new array with first followed by second.
        /// </summary>
        public byte[] Combine(byte[] first, byte[] second)
        {
            byte[] bytes = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, bytes, 0, first.Length);
            Buffer.BlockCopy(second, 0, bytes, first.Length, second.Length);
            return bytes;
        }

        /// <summary>
        /// Downloads content ke_content_id into ke_content_blob in chunks of 1000000 bytes. Chunk n
        /// asks for bytes n*1000000 to (n+1)*1000000-1 and is appended to the blob. The loop stops
        /// when the last byte in the response's Content-Range reaches the total size. For example,
        /// a total of 2500000 takes three requests, the last returning 2000000-2499999/2500000. A
        /// missing or malformed Content-Range, or a failed request, returns false.
        /// </summary>
        public bool ke_save_content()
        {
            int f_pos;
            long ke_part, ke_file_len;
            string ke_cont_range;
            string ke_range_z;
            long hfile_range_from = 0;
            file_was_cut = false;
            ke_content_blob = new byte[0];
            while (true)
            {
                this.ke_content_range = "bytes=" + (hfile_range_from * 1000000).ToString() + "-" +
                                        ((hfile_range_from + 1) * 1000000 - 1)
                                        .ToString();
                this.range_from = hfile_range_from * 1000000;
                this.range_to = (hfile_range_from + 1) * 1000000 - 1;
                if (!ke_api_command("get_content", false, true))
                {
                    return false;
                }
                ke_content_blob = Combine(ke_content_blob, ke_content_part);
                ke_file_len = 0;
                f_pos = str.instr(ke_headers, "Content-Range");
                if (f_pos == 0)
                {
                    return false;
                }

                // Skipping 21 characters passes "Content-Range: bytes " and keeps the text from
                // the start of the byte range onward.
                ke_content_range = str.mid(ke_headers, f_pos + 21, str.len(ke_headers));
                f_pos = str.instr(this.ke_content_range,
                    Convert.ToChar(13).ToString() + Convert.ToChar(10).ToString());
                if (f_pos == 0)
                {
                    return false;
                }

                // ke_range_z holds "first-last/total". The last byte is taken between '-' and '/',
                // and the total after '/'.
                ke_range_z = str.left(ke_content_range, f_pos - 1);
                f_pos = str.instr(ke_range_z, "-");
                if (f_pos == 0)
                {
                    return false;
                }

                ke_cont_range = str.mid(ke_range_z, f_pos + 1, str.len(ke_headers));
                f_pos = str.instr(ke_cont_range, "/");
                if (f_pos == 0)
                {
                    return false;
                }

                ke_cont_range = str.left(ke_cont_range, f_pos - 1);
                if (!long.TryParse(ke_cont_range, out ke_part))
                {
                    return false;
                }

                f_pos = str.instr(ke_range_z, "/");
                if (f_pos == 0)
                {
                    return false;
                }

                if (!long.TryParse(str.mid(ke_range_z, f_pos + 1, str.len(ke_range_z)), out ke_file_len))
                {
                    return false;
                }

                // Once the last byte received plus one reaches the total, the whole content is in
                // ke_content_blob.
                if (ke_part + 1 >= ke_file_len)
                {
                    break;
                }

                // With download_only_first set, only the first chunk is kept and file_was_cut
                // records that the content is incomplete.
                if (this.download_only_first)
                {
                    this.file_was_cut = true;
                    return true;
                }

                hfile_range_from++;
            }

            return true;
        }

        /// <summary>
        /// Moves json_pos to elem by searching for each colon-separated part in turn, as a key with
        /// two leading spaces and a trailing colon and space. Each part is searched from the
        /// position of the previous one, so "a:b" finds the first "b" after "a". from_start resets
        /// the cursor to 0 first, and from_end searches backwards. A missing part leaves json_pos
        /// at 0.
        /// </summary>
        public void json_get_to_elem(string elem, bool from_start = true, bool from_end = false)
        {
            if (from_start)
            {
                this.json_pos = 0;
            }

            string[] arrey = elem.Split(':');
            for (int n = 0; n < arrey.Count(); n++)
            {
                if (from_end)
                {
                    // A backward search starts just after the cursor, so a key at the cursor
                    // itself is still found.
                    this.json_pos = str.instrrev(this.json_cont, "  \"" + arrey[n] + "\": ", this.json_pos + 1);
                }
                else
                {
                    this.json_pos = str.instr(this.json_pos + 1, this.json_cont, "  \"" + arrey[n] + "\": ");
                }

                if (this.json_pos == 0)
                {
                    break;
                }
            }
        }
    }
}
