/*
 * Downloads documents from a remote HTTP service, stores them through FactoryKiasDocuments, and
 * shows the stored documents in a grid that can be filtered by creation date and load date. A
 * fetch runs in a fixed order: btn_get_new_docs_Click calls get_list, which asks for the revoked
 * list, then the list of ids, then each document by id. For each document it may check the
 * signature, saves it, and reports a status back. read_actual then reloads the grid from storage.
 * State shared across handlers: ip_adres (the base address, chosen by test mode), otozvannye (the
 * raw revoked-list text that read_actual searches), and kol_vo (the row count before and after a
 * fetch). Every error path calls set_start_values, which resets the controls and reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using QuasaNex.Properties;
using System.Net;
using System.IO;
using RalleRo.Data.Factories.KIAS;
using QuasaNex.Domain.Items.KIAS;
using QuasaNex.Forms.KiasForm.Card;
using QuasaNex.Core;
using QuasaNex.Core.Crypto.Sign;

namespace QuasaNex.Forms.KiasForm
{
    public partial class Kias1 : Form
    {
        /// <summary>
        /// InitializeComponent must run first because set_start_values reads and writes the
        /// designer controls and ends by filling the grid. Column sorting is turned off. The
        /// context menu stays detached until on_mouse_down attaches it for a clicked row, so
        /// right-clicking empty grid space shows no menu.
        /// </summary>
        public Kias1()
        {
            InitializeComponent();
            chk_test_mode.Checked = false;
            set_start_values();
            foreach (DataGridViewColumn c in Grid_Docs.Columns)
            {
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            Grid_Docs.ContextMenuStrip = null;
        }

         /// <summary>
         /// Sends one HTTP request and returns the whole response body as UTF-8 text in answer,
         /// with error set to "" on success. Callers test error_text != "" to detect failure. Only
         /// the response phase is inside the try. An exception thrown while creating the request or
         /// writing the body is not caught here and reaches the caller. A failure while getting or
         /// reading the response sets error to the exception message and answer to "".
         /// </summary>
         void execute_task(string type_task, string adres, string authorize, string body, out string answer, out string error)
        {
            var req = (HttpWebRequest)WebRequest.Create(adres);
            { 
                    // Uses the system default proxy, authenticated with the current user's network
                    // credentials.
                    IWebProxy p = System.Net.WebRequest.DefaultWebProxy;
                    p.Credentials = CredentialCache.DefaultNetworkCredentials;
                req.Proxy = p;
                req.Method = type_task;
                req.ContentType = "application/json;charset=UTF-8";
                // An empty token means no Authorization header is added; every caller in this form
                // passes "".
                if (authorize != "")
                {
                    req.Headers.Add("Authorization", "Bearer " + authorize);
                }
            }
            byte[] bodyBytes = null;
            // An empty body means the request stream is never opened, so GET calls send nothing.
            if (body != "")
            {
                bodyBytes = System.Text.Encoding.UTF8.GetBytes(body);

                using (var s = req.GetRequestStream())
                {
                    s.Write(bodyBytes, 0, bodyBytes.Length);
                }
            }

            byte[] byte_array = null;
            try
            {
                // Reads the response one byte at a time until ReadByte returns -1 at end of
                // stream.
                var allBytes = ((HttpWebResponse)req.GetResponse()).GetResponseStream();
                int b = 0;
                List<byte> allBytesList = new List<byte>();
                while (true)
                {
                    b = allBytes.ReadByte();
                    if (b == -1)
                    {
                        break;
                    }
                    allBytesList.Add((byte)b);
                }
                allBytes.Close(); // frees the connection for the next request

                // Copies the collected list into an array of exactly that size; a 5-byte response
                // gives a 5-element array, which is decoded below.
                byte_array = new byte[allBytesList.Count];
                long ii = 0;
                foreach (byte bb in allBytesList)
                {
                    byte_array[ii] = bb;
                    ii++;
                }
                
                
            }
            catch (Exception ex)
            {
                error = ex.Message;
                answer = "";
                return;
            }
            answer = System.Text.Encoding.UTF8.GetString(byte_array);
            error = "";
            return;


        }

        /// <summary>
        /// The id is appended as the query value; for example, id X gives ip_adres +
        /// "/getdocbyid?id=X".
        /// </summary>
        void velrolor_getdocbyid(string id, out string answer_text, out string error_text)
        {
            execute_task("GET", ip_adres + "/getdocbyid?id=" + id, "", "", out answer_text, out error_text);
        }

        /// <summary>
        /// get_list expects this response to be a JSON array of document id strings.
        /// </summary>
        void velrolor_getdocs(out string answer_text, out string error_text)
        {
            execute_task("GET", ip_adres + "/getdocs", "", "", out answer_text, out error_text);
        }

        /// <summary>
        /// A non-empty test_adres replaces ip_adres as the base address; otherwise the form's
        /// current address is used.
        /// </summary>
        public void velrolor_getrevokedocs(out string answer_text, out string error_text, string test_adres="")
        {
            if (test_adres == "")
            {
                execute_task("GET", ip_adres + "/getrevokedocs", "", "", out answer_text, out error_text);
            }
            else
            {
                execute_task("GET", test_adres + "/getrevokedocs", "", "", out answer_text, out error_text);
            }
        }


        /// <summary>
        /// The JSON body is assembled by concatenation. errorcode and error are inserted without
        /// quotes, so callers pass "0" and "null" to get a number and a JSON null. Example: id "a1"
        /// with status "loaded" gives {"id":"a1","status":"loaded","errorCode":0,"error":null}.
        /// </summary>
        void velrolor_setdocstatus(string id, string status, string errorcode, string error, out string answer_text, out string error_text)
        {
            string json_body = "{\"id\":\"" + id + "\",\"status\":\"" + status + "\",\"errorCode\":" + errorcode + ",\"error\":" + error + "}";
            execute_task("POST", ip_adres + "/setdocstatus", "", json_body, out answer_text, out error_text);
        }

        void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Turns an ISO-style timestamp such as "yyyy-MM-ddTHH:mm:ss" into "yyyy-MM-dd HH:mm:ss" by
        /// replacing every "T"; null gives "".
        /// </summary>
        string correct_date(string incorrect_date)
        {
            if (incorrect_date == null)
            {
                return "";
            }
            else
            {
                return incorrect_date.Replace("T", " ");
            }

        }

        /// <summary>
        /// Restores the initial state of the form: both date filters off with their pickers
        /// disabled, the delete-all button visible only in debug builds, the wait label hidden,
        /// btn_get enabled and btn_save disabled. It then chooses ip_adres from LocalSettings and
        /// reloads the grid. Because it ends in read_actual, calling it after an error also shows
        /// whatever was already saved before the error.
        /// </summary>
        void set_start_values()
        {
            chk_date_create.Checked = false;
            chk_date_add.Checked = false;
            lbl_s.Enabled = false;
            lbl_s_2.Enabled = false;
            lbl_po.Enabled = false;
            lbl_po_2.Enabled = false;
            date_from_create.Enabled = false;
            date_to_create.Enabled = false;
            date_from_add.Enabled = false;
            date_to_add.Enabled = false;
            btn_delete_all.Visible = ApplicationProperty.IsDebug;
            lbl_wait.Visible = false;
            btn_get.Enabled = true;
            btn_save.Enabled = false;
            check_headers.Checked = false;
            // In test mode an empty stored address falls back to a fixed local default; the
            // working branch below has its own fixed default.
            if (LocalSettings.Instance.Kias_Connect_Type_Test)
            {
                ip_adres = LocalSettings.Instance.Kias_Connect_String_Test;
                if (ip_adres == "")
                {
                    ip_adres = "http://127.0.0.1:8094";
                }

                // Changing Checked raises chk_test_mode_CheckedChanged, which recomputes ip_adres
                // in the same way and writes the same flag back to LocalSettings.
                chk_test_mode.Checked = true;
            }
            else
            {
                ip_adres = LocalSettings.Instance.Kias_Connect_String_Work;
                if (ip_adres == "")
                {
                    ip_adres = "http://10.80.33.136:8094";
                }
                chk_test_mode.Checked = false;
            }


            read_actual();
        }

        /// <summary>
        /// Returns the start of the day of the picked value. The date part of its culture-formatted
        /// text (first 10 characters via str.left) gets " 00:00:00" appended and is parsed back.
        /// This relies on the current culture printing the date part in exactly 10 characters.
        /// </summary>
        DateTime date_ot_good(DateTime date_ot_bad)
        {
            return DateTime.Parse(str.left(date_ot_bad.ToString(), 10) + " 00:00:00");
        }

        /// <summary>
        /// Same as date_ot_good but ends the day at 23:59:59, so the range is inclusive. A picker
        /// set to some day at 14:30 gives 23:59:59 that day, and a document stamped 23:59:30 still
        /// passes.
        /// </summary>
        DateTime date_do_good(DateTime date_do_bad)
        {
            return DateTime.Parse(str.left(date_do_bad.ToString(), 10) + " 23:59:59");
        }

        /// <summary>
        /// Rebuilds the grid from every stored document and keeps a row only when it passes both
        /// enabled filters. b2 covers creation date and b3 covers load date, and each is true when
        /// its filter is off. It also rebuilds act_numbers from the shown rows and sets kol_vo to
        /// the number of rows shown, which btn_get_new_docs_Click compares before and after a
        /// fetch.
        /// </summary>
        void read_actual()
        {
            bool b2;
            bool b3;
            int kol_vo_0 = 0;
            act_numbers = new ArrayList();
            Grid_Docs.ContextMenuStrip = null;
            Grid_Docs.Rows.Clear();
            DateTime date_ot_chk;
            DateTime date_do_chk;
            DateTime temp_date;
            // Loaded once per refresh with both arguments null; all filtering happens locally in
            // the loop.
            IList<KiasDocument> kias_docs = FactoryKiasDocuments.getKiasDocuments(null, null);

            // The loop index starts at 1, so items are read at u - 1.
            for (int u = 1; u <= kias_docs.Count; u++)
            {
                KiasDocument kias_doc = kias_docs[u - 1];
                b2 = true;
                if (chk_date_create.Checked == true)
                {
                    b2 = false;
                    date_ot_chk = date_ot_good(date_from_create.Value);
                    date_do_chk = date_do_good(date_to_create.Value);
                    try
                    {
                        // The stored date goes through ToString and Parse. If parsing throws, the
                        // catch keeps the row rather than dropping it.
                        temp_date = DateTime.Parse(kias_doc.DocCreateDate.ToString());
                        if (temp_date >= date_ot_chk && temp_date <= date_do_chk)
                        {
                            b2 = true;
                        }
                    }
                    catch
                    {
                        b2 = true;
                    }
                }

                b3 = true;
                if (chk_date_add.Checked == true)
                {
                    b3 = false;
                    // Unlike the creation filter, the bounds are computed inside the try here, so
                    // a failure while building them also keeps the row.
                    try
                    {
                        date_ot_chk = date_ot_good(date_from_add.Value);
                        date_do_chk = date_do_good(date_to_add.Value);
                        temp_date = DateTime.Parse(kias_doc.LoadDate.ToString());
                        if (temp_date >= date_ot_chk && temp_date <= date_do_chk)
                        {
                            b3 = true;
                        }
                    }
                    catch
                    {
                        b3 = true;
                    }
                }

                // Uses & rather than &&; both flags are already computed, so the result is the
                // same.
                if (b2 == true & b3 == true)
                {
                    Grid_Docs.Rows.Add();
                    kol_vo_0++;
                    // Cells are filled by index 0 to 11, which must match the column order added
                    // to Grid_Docs in the designer.
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[0].Value = kias_doc.DocId;
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[1].Value = kias_doc.DocNo;
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[2].Value = kias_doc.DocCreateDate.ToString();
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[3].Value = kias_doc.DocDate.ToString();
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[4].Value = kias_doc.DocSignDate.ToString();
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[5].Value = kias_doc.Dept;
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[6].Value = kias_doc.DocStatus;
                    if (kias_doc.DocNo != null)
                    {
                        if (kias_doc.DocNo != "")
                        {
                            act_numbers.Add(kias_doc.DocNo);
                        }
                    }
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[7].Value = kias_doc.FileName;
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[8].Value = kias_doc.LoadDate.ToString();
                    // otozvannye is the raw response text of /getrevokedocs, and the test is a
                    // substring search for the GUID text. Any occurrence anywhere in that text
                    // marks the row "Да". Before the first fetch otozvannye is "", so every row
                    // shows "Нет".
                    if (otozvannye.Contains(kias_doc.DocId.ToString()))
                    {
                        Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[9].Value = "Да";
                    }
                    else
                    {
                        Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[9].Value = "Нет";
                    }
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[10].Value = kias_doc.DocType;
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[11].Value = kias_doc.Acc;
                }
            }
            kol_vo = kol_vo_0;
            // The label shows the filtered count, not the total number of stored documents.
            lbl_kol_vo.Text = "Документов: " + kol_vo.ToString();
            lbl_kol_vo.Refresh();
        }

        /// <summary>
        /// Shape of one /getdocbyid JSON response; property names match the JSON keys so
        /// JsonConvert can bind them. doc and docSign carry Base64 text: get_list decodes both for
        /// the signature check, and on_dbl_click_table decodes the stored doc.
        /// </summary>
        public class RootObject
        {
            public string docId { get; set; }
            public string docNo { get; set; }
            public string docDate { get; set; }
            public string docCreateDate { get; set; }
            public string docSignDate { get; set; }
            public string dept { get; set; }
            public string doc { get; set; }
            public string docSign { get; set; }
            public string docStatus { get; set; }
            public string fileName { get; set; }
            public string docType { get; set; }
            public string subjectId { get; set; }
            public string subjectName { get; set; }
            public string actNo { get; set; }
            public string actDate { get; set; }
            public string acc { get; set; }
            public bool validateSign { get; set; }

        }

        /// <summary>
        /// Document numbers seen in read_actual and get_list; reassigned on every read_actual.
        /// </summary>
        ArrayList act_numbers;
        /// <summary>
        /// Raw text of the last revoked-documents response, searched by read_actual for each GUID.
        /// </summary>
        string otozvannye = "";

        /// <summary>
        /// Base address that every service request is built on; set by set_start_values and
        /// chk_test_mode_CheckedChanged.
        /// </summary>
        String ip_adres;

        /// <summary>
        /// old_docs and new_docs hold the row counts used to report how many documents a fetch
        /// added.
        /// </summary>
        int new_docs;
        int old_docs;
        int kol_vo;
        /// <summary>
        /// Reset at the start of each fetch; the summary message includes them only when
        /// not_add_count is nonzero.
        /// </summary>
        int not_add_count;
        string act_no_miss;

        /// <summary>
        /// Runs the full download on the UI thread. The order is the revoked list, then the id
        /// list, then each document by id. Each document is optionally signature-checked, saved,
        /// and then reported as "loaded". Any request error shows a message, calls set_start_values
        /// and stops. Documents saved before the error stay in storage, and the remaining ids are
        /// not processed.
        /// </summary>
        void get_list()
        {
            string answer_text;
            string error_text = "";

            btn_get.Enabled = false;
            btn_save.Enabled = false;
            // The grid is emptied while work runs; read_actual refills it afterwards.
            Grid_Docs.Rows.Clear(); //очистка прежней таблицы

            lbl_wait.Visible = true;
            // Refresh forces the wait label to paint, since the blocking calls below keep the
            // message loop from running.
            this.Refresh();
            velrolor_getrevokedocs(out answer_text, out error_text); // запрос
            if (error_text != "")
            {
                MessageBox.Show("Ошибка при запросе отозванных документов: " + error_text, header);
                set_start_values();
                return;
            }
            // Stored before the id list is requested, so a later read_actual can mark revoked
            // rows.
            otozvannye = answer_text;
            //запрос списка
            velrolor_getdocs(out answer_text, out error_text); // запрос
            if (error_text != "")
            {
                MessageBox.Show("Ошибка при запросе списка документов: " + error_text, header);
                set_start_values();
                return;
            }

            // A null result, for example from a body of "null", resets the form and ends the
            // fetch.
            var objectsArray = JsonConvert.DeserializeObject<string[]>(answer_text);

            if (objectsArray == null)
            {
                set_start_values();
                return;
            }

            foreach (var item in objectsArray)
            {
                velrolor_getdocbyid(item, out answer_text, out error_text);
                if (error_text != "")
                {
                    MessageBox.Show("Ошибка: " + error_text, header);
                    set_start_values();
                    return;
                }

                RootObject o = JsonConvert.DeserializeObject<RootObject>(answer_text);

                // Missing dates default to today. Present dates must match "yyyy-MM-ddTHH:mm:ss"
                // exactly, or ParseExact throws. Json keeps the whole response so it can later be
                // exported by сохранитьToolStripMenuItem_Click, and LoadDate records the local
                // time of the download.
                KiasDocument kias_1 = new KiasDocument
                {
                    DocId = Guid.Parse(o.docId),
                    DocNo = o.docNo,
                    Json = answer_text,
                    DocDate = o.docDate == null ? DateTime.Today : DateTime.ParseExact(o.docDate, @"yyyy-MM-dd\THH:mm:ss", null),
                    ActNo = o.actNo == null ? "" : o.actNo,
                    DocStatus = o.docStatus == null ? "" : o.docStatus,
                    ActDate = o.actDate == null ? DateTime.Today : DateTime.ParseExact(o.actDate, @"yyyy-MM-dd\THH:mm:ss", null),
                    FileName = o.fileName == null ? "" : o.fileName,
                    DocCreateDate = o.docCreateDate == null ? DateTime.Today : DateTime.ParseExact(o.docCreateDate, @"yyyy-MM-dd\THH:mm:ss", null),
                    DocSignDate = o.docSignDate == null ? DateTime.Today : DateTime.ParseExact(o.docSignDate, @"yyyy-MM-dd\THH:mm:ss", null),
                    DocType = o.docType,
                    Dept = o.dept,
                    SubjectId = o.subjectId,
                    SubjectName = o.subjectName,
                    LoadDate = DateTime.Now,
                    Acc = o.acc,
                    ValidateSign = o.validateSign,
                };

                if (o.docNo != "")
                {
                    act_numbers.Add(o.docNo);
                }

                // When the service asks for validation, the decoded document and signature are
                // compared and the result is reported back as "signValid" or "signInvalid". An
                // invalid document is skipped and never saved.
                if (o.validateSign)
                {
                    var isSignValid = SignFilesHelper.SignMatch(Convert.FromBase64String(o.doc), Convert.FromBase64String(o.docSign));
                    velrolor_setdocstatus(o.docId, isSignValid ? "signValid" : "signInvalid", "0", "null", out answer_text, out error_text); // запрос
                    if (error_text != "")
                    {
                        MessageBox.Show("Ошибка подтверждения статуса: " + error_text, header);
                        set_start_values();
                        return;
                    }

                    if (!isSignValid)
                    {
                        continue;
                    }
                }


                // The Base64 text itself, not the decoded bytes, is copied into the Doc and
                // DocSign streams through temporary files. on_dbl_click_table decodes it only when
                // the document is opened.
                string temp_file = Path.GetTempFileName();
                File.WriteAllText(temp_file, o.doc);
                File2MemoryStream(temp_file, kias_1.Doc);
                File.Delete(temp_file);
                temp_file = Path.GetTempFileName();
                File.WriteAllText(temp_file, o.docSign);
                File2MemoryStream(temp_file, kias_1.DocSign);
                File.Delete(temp_file);
                // The document is saved before "loaded" is reported, so a failed status call still
                // leaves it in storage.
                FactoryKiasDocuments.saveKiasDocument(kias_1); //сохранение нового в БД
                velrolor_setdocstatus(o.docId, "loaded", "0", "null", out answer_text, out error_text); // запрос
                if (error_text != "")
                {
                    MessageBox.Show("Ошибка подтверждения статуса: " + error_text, header);
                    set_start_values();
                    return;
                }

            }


            // Success path; btn_save stays disabled.
            btn_get.Enabled = true;
            lbl_wait.Visible = false;
            return;
        }

        /// <summary>
        /// Caption shared by this form's message boxes.
        /// </summary>
        private string header = "Получение новых документов из КИАС";

        /// <summary>
        /// Runs only when automatic distribution is switched on in LocalSettings. It distributes
        /// the documents only if GetOrgData returns a non-empty Item2, and otherwise shows a fixed
        /// warning telling the user to check the nomenclature sections.
        /// </summary>
        private static void AutoDistrubute()
        {
            if (LocalSettings.Instance.KiasDisribAuto)
            {
                string msg = string.Empty;
                if (KiasDocDeployment.GetOrgData().Item2.Count > 0)
                {
                    msg = new KiasDocDeployment().Deploy();
                }
                else
                {
                    msg =
                        "Не удалось распределить полученные документы КИАС по разделам номенклатуры дел.\nНеобходимо проверить настройки соответствующих разделов номенклатуры.";
                }

                MessageBox.Show(msg, "Распределение документов по разделам нменклатуры", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Handler of the hidden btn_get; runs the download without the before/after count.
        /// </summary>
        void button2_Click(object sender, EventArgs e)
        {
            get_list();
        }

        /// <summary>
        /// Downloads the document in the current row again and saves it. Unlike get_list, it sets
        /// no Json, LoadDate, ActNo or ActDate, checks no signature and sends no status.
        /// </summary>
        void btn_save_Click(object sender, EventArgs e)
        {
            string answer_text;
            string error_text = "";
            if (Grid_Docs.Rows.Count == 0)
            {
                return;
            }
            // The empty-grid check above is the only guard before CurrentRow is used.
            velrolor_getdocbyid(Grid_Docs.CurrentRow.Cells[0].Value.ToString(), out answer_text, out error_text); // запрос

            if (error_text != "")
            {
                MessageBox.Show("Ошибка: " + error_text, header);
                set_start_values();
                return;
            }

            RootObject o = JsonConvert.DeserializeObject<RootObject>(answer_text);

            KiasDocument kias_1 = new KiasDocument
            {
                DocId = Guid.Parse(o.docId),
                DocNo = o.docNo,
                DocDate = o.docDate == null ? DateTime.Today : DateTime.ParseExact(o.docDate, @"yyyy-MM-dd\THH:mm:ss", null),
                DocStatus = o.docStatus == null ? "" : o.docStatus,
                FileName = o.fileName == null ? "" : o.fileName,
                DocCreateDate = o.docCreateDate == null ? DateTime.Today : DateTime.ParseExact(o.docCreateDate, @"yyyy-MM-dd\THH:mm:ss", null),
                DocSignDate = o.docSignDate == null ? DateTime.Today : DateTime.ParseExact(o.docSignDate, @"yyyy-MM-dd\THH:mm:ss", null),
                DocType = o.docType,
                Dept = o.dept,
                SubjectId = o.subjectId,
                SubjectName = o.subjectName,
                Acc = o.acc,
                ValidateSign = o.validateSign,
            };

            string temp_file = Path.GetTempFileName();
            File.WriteAllText(temp_file, o.doc);
            File2MemoryStream(temp_file, kias_1.Doc);
            File.Delete(temp_file);
            temp_file = Path.GetTempFileName();
            File.WriteAllText(temp_file, o.docSign);
            File2MemoryStream(temp_file, kias_1.DocSign);
            File.Delete(temp_file);
            FactoryKiasDocuments.saveKiasDocument(kias_1); //сохранение нового в БД
        }

        /// <summary>
        /// Appends the whole file to ms and rewinds ms, so the next reader starts from the
        /// beginning.
        /// </summary>
        void File2MemoryStream(string fileName, Stream ms)
        {
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                file.CopyTo(ms);
                ms.Position = 0;
            }
        }

        /// <summary>
        /// Chooses the status from the revoked column of the current row: a row shown as revoked
        /// ("Да") is sent "loaded", and any other row is sent "revoked". It then runs get_list
        /// again.
        /// </summary>
        void change_status()
        {
            string answer_text;
            string error_text = "";
            string status;
            if (Grid_Docs.Rows.Count == 0)
            {
                return;
            }
            if (Grid_Docs.CurrentRow.Cells[9].Value.ToString() == "Да")
            {
                status = "loaded";
            }
            else
            {
                status = "revoked";
            }

            velrolor_setdocstatus(Grid_Docs.CurrentRow.Cells[0].Value.ToString(), status, "0", "null", out answer_text, out error_text); // запрос

            if (error_text != "")
            {
                MessageBox.Show("Ошибка подтверждения статуса: " + error_text, header);
                set_start_values();
                return;
            }

            get_list();
        }

        void btn_config_Click(object sender, EventArgs e)
        {
            // The setup dialog receives this form and is shown modally.
            Kias_Setup kias_Setup = new Kias_Setup(this);
            kias_Setup.ShowDialog();
        }

        /// <summary>
        /// Picks the address the same way set_start_values does and stores the mode in
        /// LocalSettings, so it persists for the next start.
        /// </summary>
        void chk_test_mode_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_test_mode.Checked)
            {
                ip_adres = LocalSettings.Instance.Kias_Connect_String_Test;
                if (ip_adres == "")
                {
                    ip_adres = "http://127.0.0.1:8094";
                }
                LocalSettings.Instance.Kias_Connect_Type_Test = true;
            }
            else
            {
                ip_adres = LocalSettings.Instance.Kias_Connect_String_Work;
                if (ip_adres == "")
                {
                    ip_adres = "http://10.80.33.136:8094";
                }
                LocalSettings.Instance.Kias_Connect_Type_Test = false;
            }
        }

        /// <summary>
        /// Shows the number of stored documents, unfiltered.
        /// </summary>
        void button2_Click_1(object sender, EventArgs e)
        {
            IList<KiasDocument> kias_docs = FactoryKiasDocuments.getKiasDocuments(null, null);
            string ser = kias_docs.Count().ToString();
            MessageBox.Show(ser);

        }    

        /// <summary>
        /// Rewinds ms before copying, so the whole stream is written even if it was read before.
        /// </summary>
        void MemoryStream2File(string fileName, Stream ms)
        {
            using (FileStream file = File.Create(fileName))
            {
                ms.Position = 0;
                ms.CopyTo(file);
            }
        }

        /// <summary>
        /// Opens a stored document with the program registered for its file extension. The saved
        /// Base64 text is written to a temporary file named after FileName, read back and decoded,
        /// and the file is rewritten with the decoded bytes. A header double-click has RowIndex -1;
        /// the indexer then throws and the catch returns.
        /// </summary>
        void on_dbl_click_table(object sender, DataGridViewCellEventArgs e)
        {
            int qq;
            string in_doc_id;
            byte[] byte_array = null;
            try
            {
                qq = e.RowIndex;
                in_doc_id = Grid_Docs.Rows[qq].Cells[0].Value.ToString(); // doc_id этого документа
            }
            catch
            {
                return;
            }
            IList<KiasDocument> kias_docs = FactoryKiasDocuments.getKiasDocuments(null, null);
            // Every stored document is loaded and searched linearly for the matching id text; the
            // first match is opened.
            for (int i = 1; i <= kias_docs.Count; i++)
            {
                var kiasDocument = kias_docs[i - 1];
                if (kiasDocument.DocId.ToString() == in_doc_id)
                {
                    string doc_abs_name = kiasDocument.FileName;
                    // GetFileName drops any directory part of the stored name, so the file always
                    // lands in the temp folder.
                    string temp_file = Path.Combine(Path.GetTempPath(), Path.GetFileName(doc_abs_name));
                    MemoryStream2File(temp_file, kiasDocument.Doc);
                    byte_array = Convert.FromBase64String(File.ReadAllText(temp_file));
                    File.Delete(temp_file);
                    // The same path is reused, so its extension decides which program the shell
                    // starts.
                    File.WriteAllBytes(temp_file, byte_array);
                    ProcessStartInfo psi = new ProcessStartInfo(temp_file);
                    psi.UseShellExecute = true;
                    try
                    {
                        Process.Start(psi);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Произошла ошибка при попытке открыть документ: " + ex.Message, "Открыть документ");
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Counts the visible rows before and after a download. If 10 rows were shown and 13 are
        /// shown afterwards, new_docs is 3. kol_vo is the filtered count, so with a date filter on,
        /// only documents that pass the filter are counted.
        /// </summary>
        void btn_get_new_docs_Click(object sender, EventArgs e)
        {
            not_add_count = 0;
            act_no_miss = "";
            old_docs = kol_vo;
            get_list();
            read_actual();
            new_docs = kol_vo - old_docs;
            lbl_wait.Visible = false;
            string act_m = "\n\n" + "Не добавлено документов из-за совпадения номеров актов: " + not_add_count.ToString() + "\n\n" + "Номера актов недобавленных документов: " + act_no_miss;
            if (not_add_count == 0)
            {
                act_m = "";
            }
            if (new_docs == 0)
            {
                MessageBox.Show("Новых документов не найдено." + act_m, header);
            }
            else
            {
                MessageBox.Show("Получено новых документов: " + new_docs.ToString() + ".");

                // Automatic distribution runs only when the count shows new documents.
                AutoDistrubute();
            }
        }

        /// <summary>
        /// After confirmation, calls deleteAllKiasDocuments with an empty id, then reloads the
        /// grid.
        /// </summary>
        void btn_delete_all_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Удалить все документы из базы данных?", "Удалить все документы из БД", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                FactoryKiasDocuments.deleteAllKiasDocuments("");
                read_actual();
            }
        }

        void удалитьДокументИзБДToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Thread.Sleep(500);
            if (Grid_Docs.Rows.Count == 0)
            {
                return;
            }
            // Only the selected row is used; on_mouse_down selects the row under the mouse.
            if (Grid_Docs.SelectedRows.Count == 0)
            {
                return;
            }
            string in_doc_id;
            try
            {
                in_doc_id = Grid_Docs.SelectedRows[0].Cells[0].Value.ToString(); // doc_id этого документа
                if (in_doc_id == "")
                {
                    return;
                }
            }
            catch
            {
                return;
            }
            if (MessageBox.Show("Вы уверены, что собираетесь удалить документ, полученный из КИАС?", "Удалить документ", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            // The same factory call as in btn_delete_all_Click, here with the selected row's id.
            FactoryKiasDocuments.deleteAllKiasDocuments(in_doc_id);
            read_actual();
        }

        /// <summary>
        /// Selects the row under the mouse and attaches the context menu. On the header row,
        /// RowIndex is -1, the indexer throws, and the catch detaches the menu so no menu appears
        /// there.
        /// </summary>
        void on_mouse_down(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                int row = e.RowIndex;
                Grid_Docs.Rows[row].Selected = true;
                Grid_Docs.ContextMenuStrip = contextMenuStrip1;
            }
            catch
            {
                Grid_Docs.ContextMenuStrip = null;
            }
        }


        /// <summary>
        /// Writes the stored JSON of the selected document to a file the user picks. The default
        /// name is DocNo plus ".json". It refuses when Json is null or blank, and after saving
        /// opens the target folder in Explorer.
        /// </summary>
        void сохранитьToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IList<KiasDocument> kias_docs = FactoryKiasDocuments.getKiasDocuments(null, null);
            int count = kias_docs.Count();

            if (count == 0)
            {
                return;
            }
            if (Grid_Docs.Rows.Count == 0)
            {
                return;
            }
            if (Grid_Docs.SelectedRows.Count == 0)
            {
                return;
            }
            string in_doc_id;
            try
            {
                in_doc_id = Grid_Docs.SelectedRows[0].Cells[0].Value.ToString(); // doc_id этого документа
                if (in_doc_id == "")
                {
                    return;
                }
            }
            catch
            {
                return;
            }
            for (int i = 1; i <= kias_docs.Count; i++)
            {
                var kiasDocument = kias_docs[i - 1];
                if (kiasDocument.DocId.ToString() == in_doc_id)
                {
                    if (kiasDocument.Json == null)
                    {
                        MessageBox.Show("Документ в JSON формате не найден в базе данных. Удалите и снова импортируйте этот документ.", "Сохранить документ");
                        return;
                    }
                    if (str.trim(kiasDocument.Json) == "")
                    {
                        MessageBox.Show("Документ в JSON формате не содержит данных. Удалите и снова импортируйте этот документ.", "Сохранить документ");
                        return;
                    }
                    saveFileDialog1.FileName = kiasDocument.DocNo + ".json";
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        File.WriteAllText(saveFileDialog1.FileName, kiasDocument.Json);
                        var dirName = Path.GetDirectoryName(saveFileDialog1.FileName);
                        Process.Start("explorer.exe", dirName);
                        MessageBox.Show("Документ сохранен в формате JSON.", "Сохранить документ");
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Enables or disables the creation-date pickers with their labels and re-filters the grid
        /// at once.
        /// </summary>
        void chk_date_create_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_date_create.Checked == true)
            {
                lbl_s.Enabled = true;
                lbl_po.Enabled = true;
                date_from_create.Enabled = true;
                date_to_create.Enabled = true;

            }
            else
            {
                lbl_s.Enabled = false;
                lbl_po.Enabled = false;
                date_from_create.Enabled = false;
                date_to_create.Enabled = false;
            }
            read_actual();
        }

        /// <summary>
        /// Closing either picker re-filters only while the creation filter is on.
        /// </summary>
        void date_create_close_up(object sender, EventArgs e)
        {
            if (chk_date_create.Checked == true)
            {
                read_actual();
            }
        }

        void date_create_key_press(object sender, KeyPressEventArgs e)
        {
            if (chk_date_create.Checked == true)
            {
                // Enter arrives as the character "\r" and applies the typed dates.
                if (e.KeyChar.ToString() == "\r")
                {
                    read_actual();
                }
            }
        }

        /// <summary>
        /// Same as chk_date_create_CheckedChanged, for the load-date filter.
        /// </summary>
        void chk_date_add_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_date_add.Checked == true)
            {
                lbl_s_2.Enabled = true;
                lbl_po_2.Enabled = true;
                date_from_add.Enabled = true;
                date_to_add.Enabled = true;

            }
            else
            {
                lbl_s_2.Enabled = false;
                lbl_po_2.Enabled = false;
                date_from_add.Enabled = false;
                date_to_add.Enabled = false;
            }
            read_actual();
        }

        void date_add_close_up(object sender, EventArgs e)
        {
            if (chk_date_add.Checked == true)
            {
                read_actual();
            }
        }

        void date_add_key_press(object sender, KeyPressEventArgs e)
        {
            if (chk_date_add.Checked == true)
            {
                if (e.KeyChar.ToString() == "\r")
                {
                    read_actual();
                }
            }
        }

        /// <summary>
        /// Splits the toolbar captions onto two lines and loads the auto-distribution flag. Setting
        /// Checked raises CheckedChanged only when the value changes, so ApplyAutomaticSetting is
        /// called here as well to set the icon in both cases.
        /// </summary>
        private void Init()
        {
            tsButtonEntryNomenc.Text = "Распределить документы по" + Environment.NewLine + "разделам номенклатуры";
            tsSplitButtonAutomatic.Text = "Распределить документы по разделам" + Environment.NewLine +
                                          "номенклатуры сразу после получения";
            tsSplitButtonAutomatic.Checked = LocalSettings.Instance.KiasDisribAuto;
            ApplyAutomaticSetting();
        }

        void ApplyAutomaticSetting()
        {
            // A check icon when automatic distribution is on and a stop icon when it is off.
            tsSplitButtonAutomatic.Image = (tsSplitButtonAutomatic.Checked) ? Resources.CheckBox2_16x16 : Resources.Blocked_stop16x16;
        }

        void Kias1_Load(object sender, EventArgs e)
        {
            // Runs on Load, after the constructor has already filled the grid.
            Init();
        }

        void tsButtonEntryNomenc_Click(object sender, EventArgs e)
        {
            new NomencEntryForm().ShowDialog(this);
        }

        void tsSplitButtonAutomatic_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Updates the icon and saves the flag that AutoDistrubute reads.
        /// </summary>
        void tsSplitButtonAutomatic_CheckedChanged(object sender, EventArgs e)
        {
            ApplyAutomaticSetting();
            LocalSettings.Instance.KiasDisribAuto = tsSplitButtonAutomatic.Checked;
        }

        /// <summary>
        /// Switches headers between source field names and Russian captions. Columns 8 and 9 (load
        /// date and revoked) are left unchanged because they are not filled from a field of the
        /// response.
        /// </summary>
        void check_headers_CheckedChanged(object sender, EventArgs e)
        {
            if (check_headers.Checked)
            {
                Grid_Docs.Columns[0].HeaderText = "docId";
                Grid_Docs.Columns[1].HeaderText = "docNo";
                Grid_Docs.Columns[2].HeaderText = "docCreateDate";
                Grid_Docs.Columns[3].HeaderText = "docDate";
                Grid_Docs.Columns[4].HeaderText = "docSignDate";
                Grid_Docs.Columns[5].HeaderText = "dept";
                Grid_Docs.Columns[6].HeaderText = "docStatus";
                Grid_Docs.Columns[7].HeaderText = "fileName";
                Grid_Docs.Columns[10].HeaderText = "docType";
                Grid_Docs.Columns[11].HeaderText = "acc";
            }
            else
            {
                Grid_Docs.Columns[0].HeaderText = "Id документа";
                Grid_Docs.Columns[1].HeaderText = "Номер документа";
                Grid_Docs.Columns[2].HeaderText = "Дата создания";
                Grid_Docs.Columns[3].HeaderText = "Дата документа";
                Grid_Docs.Columns[4].HeaderText = "Дата подписи";
                Grid_Docs.Columns[5].HeaderText = "Отдел";
                Grid_Docs.Columns[6].HeaderText = "Статус";
                Grid_Docs.Columns[7].HeaderText = "Имя файла";
                Grid_Docs.Columns[10].HeaderText = "Тип документа";
                Grid_Docs.Columns[11].HeaderText = "Номер счета";
            }
        }
    }
}
