/*
 * Lists documents received from a remote HTTP document service, imports new ones into the local
 * store through FactoryKiasDocuments, and lets the user filter, open, export or delete them. Every
 * request goes through execute_task, which returns response text or an error message in two out
 * strings instead of throwing. The import in get_list first fetches the revoked list, then the ids
 * of pending documents, then each document, saving it and confirming it with a "loaded" status.
 * read_actual rebuilds the grid from the store, applies the optional date filters and refreshes
 * act_numbers and kol_vo, which the import relies on. set_start_values resets the controls, picks
 * the service address and reloads the grid, and every error path calls it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using RalleRo.Data.Factories.KIAS;
using QuasaNex.Core;
using QuasaNex.Domain.Items.KIAS;
using QuasaNex.Forms.KiasForm.Card;

namespace QuasaNex.Forms.KiasForm
{
    /// <summary>
    /// Window for the document service: a grid of stored documents, two optional date-range
    /// filters, a test-mode switch and the import command.
    /// </summary>
    public class Kias1 : Form
    {
        /// <summary>
        /// Act numbers of the documents shown in the grid, rebuilt by read_actual and extended by
        /// get_list, used to skip importing a second document with an act number already present.
        /// </summary>
        private System.Collections.ArrayList act_numbers;
        /// <summary>
        /// Raw response text of /getrevokedocs; read_actual marks a row as revoked when this text
        /// contains the row's document id as a substring.
        /// </summary>
        String otozvannye = "";
        /// <summary>
        /// Base address of the service, taken from LocalSettings for the current mode, with a
        /// built-in default when the setting is empty.
        /// </summary>
        string ip_adres;
        String header = "Получение новых документов из КИАС";
        /// <summary>
        /// kol_vo is the number of rows shown after the last read_actual; old_docs and new_docs
        /// hold the counts before and after an import, and not_add_count counts documents skipped
        /// because of a duplicate act number.
        /// </summary>
        int new_docs, old_docs, kol_vo = 0, not_add_count = 0;
        /// <summary>
        /// Comma-separated act numbers of the skipped documents, reset before each import.
        /// </summary>
        String act_no_miss;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView Grid_Docs;
        private System.Windows.Forms.Button btn_get;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Label lbl_wait;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.CheckBox chk_test_mode;
        private System.Windows.Forms.Button btn_config;
        private System.Windows.Forms.Button btn_get_new_docs;
        private System.Windows.Forms.Label lbl_kol_vo;
        private System.Windows.Forms.Button btn_delete_all;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem удалитьДокументИзБДToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem сохранитьToolStripMenuItem;
        private System.Windows.Forms.CheckBox chk_date_create;
        private System.Windows.Forms.Label lbl_s;
        private System.Windows.Forms.Label lbl_po;
        private System.Windows.Forms.DateTimePicker date_from_create;
        private System.Windows.Forms.DateTimePicker date_to_create;
        private System.Windows.Forms.CheckBox chk_date_add;
        private System.Windows.Forms.Label lbl_s_2;
        private System.Windows.Forms.Label lbl_po_2;
        private System.Windows.Forms.DateTimePicker date_from_add;
        private System.Windows.Forms.DateTimePicker date_to_add;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsButtonEntryNomenc;
        private System.Windows.Forms.CheckBox check_headers;
        private System.Windows.Forms.DataGridViewTextBoxColumn _doc_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn _doc_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn _creation_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn _doc_date;
        private System.Windows.Forms.DataGridViewTextBoxColumn _date_sign;
        private System.Windows.Forms.DataGridViewTextBoxColumn _dept;
        private System.Windows.Forms.DataGridViewTextBoxColumn _act_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn _act_data;
        private System.Windows.Forms.DataGridViewTextBoxColumn _add_data;
        private System.Windows.Forms.DataGridViewTextBoxColumn otozvan;
        private System.Windows.Forms.DataGridViewTextBoxColumn _doc_type;

              
        public Kias1()
        {
          
            InitializeComponent();
            // Sets a known value before set_start_values, which sets the box again from the saved
            // mode.
            chk_test_mode.Checked = false;
            set_start_values();

            
            // Grid rows stay in the order the store returns them, because sorting by a column
            // header is turned off.
            foreach (DataGridViewColumn c in Grid_Docs.Columns)
            {
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // The context menu is attached only after a cell is clicked (see on_mouse_down), so a
            // click elsewhere in the grid shows no menu.
            Grid_Docs.ContextMenuStrip = null;


        }

        /// <summary>
        /// Sends one HTTP request and gives back either the decoded response text in answer with an
        /// empty error, or an empty answer with the exception message in error. A non-success HTTP
        /// status makes GetResponse throw, so it comes back as error text too. An empty authorize
        /// adds no Authorization header, and an empty body sends no request body.
        /// </summary>
        private void execute_task(String type_task, String adres, String authorize, String body, out string answer, out string error)           
        {

           
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(adres);
            // Uses the system default proxy with the current Windows user's credentials.
            IWebProxy proxy = WebRequest.DefaultWebProxy; proxy.Credentials = CredentialCache.DefaultNetworkCredentials; request.Proxy = proxy;
            request.Method = type_task;
            request.ContentType = "application/json;charset=UTF-8";


            if (authorize != "")
            {
                request.Headers.Add("Authorization", "Bearer " + authorize);
            }
                       

            Byte[] Bytes = null;
            // The body is written before GetResponse is called, because HttpWebRequest sends the
            // content when the request stream is written and closed.
            if (body != "")
            {
                Bytes = Encoding.UTF8.GetBytes(body);

                using (var stream = request.GetRequestStream())
                {
                    stream.Write(Bytes, 0, Bytes.Length);
                }
            }


            Byte[] byte_result = null;

            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream httpResponseStream = response.GetResponseStream();
                int read_byte = 0;

                System.Collections.Generic.List<Byte> byte_stream = new System.Collections.Generic.List<Byte>();

                // Reads the response one byte at a time until ReadByte returns -1 at end of
                // stream, then copies the list into an array of the same length.
                while (true)
                {
                    read_byte = httpResponseStream.ReadByte();

                    if (read_byte == -1)
                    {
                        break;
                    }
                    else
                    {
                        byte_stream.Add((byte)read_byte);
                    }
                }

                byte_result = new Byte[byte_stream.Count];

                long bi = 0;
                foreach (byte b in byte_stream)
                {
                    byte_result[bi] = (byte)b;
                    bi++;
                }

            }
            catch (Exception e)
            {
                error = e.Message;
                answer = "";
                return;
            }


            // Check result
            answer = Encoding.UTF8.GetString(byte_result);
            error = "";
            return;
        }

       
        /// <summary>
        /// Fetches one document as JSON by its id.
        /// </summary>
        private void gardia_getdocbyid(String id, out String answer_text, out String error_text)
        {
            execute_task(WebRequestMethods.Http.Get, ip_adres + "/getdocbyid?id=" + id, "", "", out answer_text, out error_text);
        }

        /// <summary>
        /// Fetches the list of document ids waiting to be picked up, as a JSON array of strings.
        /// </summary>
        private void gardia_getdocs(out String answer_text, out String error_text)
        {
            execute_task(WebRequestMethods.Http.Get, ip_adres + "/getdocs", "", "", out answer_text, out error_text);
        }
        /// <summary>
        /// Fetches the revoked documents from ip_adres, or from test_adres when one is given.
        /// </summary>
        public void gardia_getrevokedocs(out String answer_text, out String error_text, String test_adres = "")
        {
            if(test_adres == "") execute_task(WebRequestMethods.Http.Get, ip_adres + "/getrevokedocs", "", "", out answer_text, out error_text);
            else execute_task(WebRequestMethods.Http.Get, test_adres + "/getrevokedocs", "", "", out answer_text, out error_text);
        }

        /// <summary>
        /// Posts a status for a document. id and status are placed inside quotes, but errorcode and
        /// error are inserted as raw JSON values, so callers pass literals such as "0" and "null".
        /// </summary>
        private void gardia_setdocstatus(String id, String status, String errorcode, String error, out String answer_text, out String error_text)
        {
            String par = "{\"id\":\"" + id + "\",\"status\":\"" + status + "\",\"errorCode\":" + errorcode + ",\"error\":" + error + "}";
            execute_task(WebRequestMethods.Http.Post, ip_adres + "/setdocstatus", "", par, out answer_text, out error_text);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Turns a text date like "…T10:15:00" into "… 10:15:00"; null gives an empty string.
        /// </summary>
        private String correct_date(String incorrect_date)
        {
            if (incorrect_date == null) return "";
            else return incorrect_date.Replace("T", " ");
        }

        /// <summary>
        /// Returns the form to its idle state: date filters off and disabled, the wait label
        /// hidden, the delete-all button shown only in debug builds, and the service address chosen
        /// from the saved test/work mode. It ends with read_actual, so the grid is rebuilt each
        /// time this is called, including after each error.
        /// </summary>
        private void set_start_values()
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

            if (LocalSettings.Instance.Kias_Connect_Type_Test)
            {
                ip_adres = LocalSettings.Instance.Kias_Connect_String_Test;
                if (ip_adres == "") ip_adres = "http://127.0.0.1:8094";
                chk_test_mode.Checked = true;
            }
            else
            {
                ip_adres = LocalSettings.Instance.Kias_Connect_String_Work;
                if (ip_adres == "") ip_adres = "http://10.80.33.136:8094";
                chk_test_mode.Checked = false;
            }
        
            read_actual();

        }

        /// <summary>
        /// Rebuilds the grid and act_numbers from every stored document, keeping only those that
        /// pass the enabled date filters, and stores the row count in kol_vo. The import's
        /// duplicate check and new-document count depend on these values being current.
        /// </summary>
        private void read_actual()

        {

            bool docCreateCheck, docAddCheck;
            int z = 0;
           
            act_numbers = new ArrayList();

            Grid_Docs.ContextMenuStrip = null;
            Grid_Docs.Rows.Clear();
            


            DateTime dt1, dt2, current_date;

            // Loads all stored documents; the filtering is done here, row by row, not by the
            // store.
            IList<KiasDocument> kiasDocumentsIList = FactoryKiasDocuments.getKiasDocuments(null, null);
                     

            for (int i = 1; i <= kiasDocumentsIList.Count; i++)
            {
                KiasDocument kiasDocument = kiasDocumentsIList[i - 1];

                //check doc create date
                docCreateCheck = true;
                if (chk_date_create.Checked == true)
                {
                    docCreateCheck = false;
                    dt1 = date_from_create.Value.Date;
                    // Extends the upper bound to the last tick of the chosen day, so a document
                    // created at any time on the "to" day still passes; a "to" date of day D gives
                    // D 23:59:59.9999999.
                    dt2 = date_to_create.Value.Date.AddDays(1).AddTicks(-1);
                    try
                    {                        
                        current_date = DateTime.Parse(kiasDocument.DocCreateDate.ToString());                        
                        if (current_date >= dt1 & current_date <= dt2) docCreateCheck = true;
                    }
                    catch { docCreateCheck = true; }

                }

                //check doc add date
                docAddCheck = true;
                if (chk_date_add.Checked == true)
                {
                    docAddCheck = false;
                    dt1 = date_from_add.Value.Date;
                    dt2 = date_to_add.Value.Date.AddDays(1).AddTicks(-1);
                    try
                    {
                        current_date = DateTime.Parse(kiasDocument.LoadDate.ToString());
                        if (current_date >= dt1 & current_date <= dt2) docAddCheck = true;
                    }
                    catch { docAddCheck = true; }


                }

                if (docCreateCheck & docAddCheck)
                {

                    // Each cell is filled in the column order of the grid, 0 to 10; code elsewhere
                    // reads cells by these positions.
                    Grid_Docs.Rows.Add();
                    z++;
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[0].Value = kiasDocument.DocId;
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[1].Value = kiasDocument.DocNo;
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[2].Value = kiasDocument.DocCreateDate.ToString() ;
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[3].Value = kiasDocument.DocDate.ToString();
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[4].Value = kiasDocument.DocSignDate.ToString();
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[5].Value = kiasDocument.Dept;
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[6].Value = kiasDocument.ActNo;
                    if (kiasDocument.ActNo != null & kiasDocument.ActNo != "")  act_numbers.Add(kiasDocument.ActNo);
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[7].Value = kiasDocument.ActDate.ToString();
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[8].Value = kiasDocument.LoadDate.ToString();
                    // Plain substring search in the revoked response; the id text comes from
                    // Guid.ToString, which is lowercase with hyphens, so the response must use the
                    // same format to match.
                    if (otozvannye.Contains(kiasDocument.DocId.ToString())) Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[9].Value = "Да";
                    else Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[9].Value = "Нет";
                    Grid_Docs.Rows[Grid_Docs.Rows.Count - 1].Cells[10].Value = kiasDocument.DocType;
                    
                }
                
            }

            kol_vo = z;
            lbl_kol_vo.Text = "Документов: " + kol_vo.ToString();
            lbl_kol_vo.Refresh();

        }

        /// <summary>
        /// Imports new documents: reads the revoked list, then the pending ids, then for each id
        /// fetches, saves and confirms the document. On any request error it shows a message, calls
        /// set_start_values and stops, so documents already saved and confirmed stay saved. On
        /// success it leaves the grid empty and the wait label visible; btn_get_new_docs_Click
        /// reloads the grid and hides the label afterwards.
        /// </summary>
        private void get_list()
        {
                           
            String result, error;            

            btn_get.Enabled = false;
            btn_save.Enabled = false;

            Grid_Docs.Rows.Clear();
            lbl_wait.Visible = true;
            // Forces a repaint so the cleared grid and the wait label are seen before the blocking
            // network calls start.
            this.Refresh();

            
            
            //Читаем список отозванных документов
            gardia_getrevokedocs(out result, out error);            
            if(error != "")
            {
                MessageBox.Show("Ошибка при запросе отозванных документов: " + error, header);
                set_start_values();
                return;
            }
            otozvannye = result;

            

            gardia_getdocs(out result, out error);

            if (error != "")
            {
                MessageBox.Show("Ошибка при запросе списка документов: " + error, header);
                set_start_values();                
                return;
            }

            

            // The list must be a JSON array of id strings; a null result (for example an empty or
            // "null" body) resets the form and imports nothing.
            String[] ar = JsonConvert.DeserializeObject<String[]>(result);

            if(ar == null)
            {
                set_start_values();
                return;
            }

            foreach (String id in ar)
            {
                                        
                gardia_getdocbyid(id, out result, out error);
                if (error != "")
                    {
                        MessageBox.Show("Ошибка: " + error, header);                                             
                        set_start_values();                        
                        return;
                    }

                // Field names of RootObject match the JSON keys of /getdocbyid.
                RootObject friend = JsonConvert.DeserializeObject<RootObject>(result);

                KiasDocument kiasDocument = new KiasDocument
                {
                    DocId = Guid.Parse(friend.docId),
                    DocNo = friend.docNo,
                    Json = result
                };

                // Dates must match "yyyy-MM-dd'T'HH:mm:ss" exactly, or ParseExact throws; a
                // missing date is replaced with today's date.
                kiasDocument.DocDate = friend.docDate == null ? DateTime.Today : DateTime.ParseExact(friend.docDate, "yyyy-MM-dd'T'HH:mm:ss", null);
                kiasDocument.ActNo = (friend.actNo == null) ? "" : friend.actNo;
                kiasDocument.ActDate = friend.actDate == null ? DateTime.Today : DateTime.ParseExact(friend.actDate, "yyyy-MM-dd'T'HH:mm:ss", null);
                kiasDocument.DocCreateDate = friend.docCreateDate == null ? DateTime.Today : DateTime.ParseExact(friend.docCreateDate, "yyyy-MM-dd'T'HH:mm:ss", null);
                kiasDocument.DocSignDate = friend.docSignDate == null ? DateTime.Today : DateTime.ParseExact(friend.docSignDate, "yyyy-MM-dd'T'HH:mm:ss", null);
                kiasDocument.DocType = friend.docType;
                kiasDocument.Dept = friend.dept;
                kiasDocument.SubjectId = friend.subjectId;
                kiasDocument.SubjectName = friend.subjectName;
                // Load time is the local time of this import; the date-added filter compares
                // against it.
                kiasDocument.LoadDate = DateTime.Now;
                        
                        
                        
                //Добавление документа дубликата с одинаковым номером акта однако запрещено
                if (friend.actNo != null & friend.actNo != "" & act_numbers.Contains(friend.actNo))
                {
                    not_add_count++;
                    // Builds the summary list without a leading comma: "A1", then "A1,A2".
                    if (act_no_miss != "")act_no_miss += ",";
                    act_no_miss += friend.actNo;
                }

                else
                {
                    // Records the act number at once, so a second document with the same number
                    // later in the same list is skipped.
                    if(friend.actNo != "")  act_numbers.Add(friend.actNo);

                    //Сохранение файла документа
                    String temp = System.IO.Path.GetTempFileName();
                    // The doc and docSign texts are written to a temporary file and copied into
                    // the document's streams, which File2MemoryStream leaves rewound to the start.
                    File.WriteAllText(temp, friend.doc);
                    File2MemoryStream(temp, kiasDocument.Doc);
                    File.Delete(temp);

                    temp = System.IO.Path.GetTempFileName();
                    File.WriteAllText(temp, friend.docSign);
                    File2MemoryStream(temp, kiasDocument.DocSign);
                    File.Delete(temp);

                    // The document is saved before its status is confirmed, so a failed
                    // confirmation leaves a stored document that the service still lists as
                    // pending.
                    FactoryKiasDocuments.saveKiasDocument(kiasDocument);

                    gardia_setdocstatus(friend.docId, "loaded", "0", "null", out result, out error);
                    if (error != "")
                    {
                        MessageBox.Show("Ошибка подтверждения статуса: " + error, header);
                        set_start_values();
                        return;
                    }

                }

           }

                                                                        
        }

        /// <summary>
        /// Handler of btn_get, which the designer keeps hidden.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            get_list();
            return;
            
        }

        /// <summary>
        /// Fetches the document of the current grid row again from the service and saves it,
        /// without setting LoadDate or Json and without sending a status. It needs a current row;
        /// with no rows it does nothing.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
                       
            String result, error;

            
            if (Grid_Docs.Rows.Count == 0) return;

            gardia_getdocbyid(Grid_Docs.CurrentRow.Cells[0].Value.ToString(), out result, out error);
            if (error != "")
            {
                MessageBox.Show("Ошибка: " + error, header);
                set_start_values();
                return;
            }


            RootObject friend = JsonConvert.DeserializeObject<RootObject>(result);

            KiasDocument kiasDocument = new KiasDocument
            {
                DocId = Guid.Parse(friend.docId),
                DocNo = friend.docNo,
                DocDate = friend.docDate == null ? DateTime.Today : DateTime.ParseExact(friend.docDate, "yyyy-MM-dd'T'HH:mm:ss", null),
                ActNo = (friend.actNo == null) ? "" : friend.actNo,
                ActDate = friend.actDate == null ? DateTime.Today : DateTime.ParseExact(friend.actDate, "yyyy-MM-dd'T'HH:mm:ss", null),
                DocCreateDate = friend.docCreateDate == null ? DateTime.Today : DateTime.ParseExact(friend.docCreateDate, "yyyy-MM-dd'T'HH:mm:ss", null),
                DocSignDate = friend.docSignDate == null ? DateTime.Today : DateTime.ParseExact(friend.docSignDate, "yyyy-MM-dd'T'HH:mm:ss", null),
                DocType = friend.docType,
                Dept = friend.dept,
                SubjectId = friend.subjectId,
                SubjectName = friend.subjectName,
            };

            

            //Сохранение файла документа
            String temp = System.IO.Path.GetTempFileName();
            File.WriteAllText(temp, friend.doc);
            File2MemoryStream(temp, kiasDocument.Doc);
            File.Delete(temp);

            temp = System.IO.Path.GetTempFileName();
            File.WriteAllText(temp, friend.docSign);
            File2MemoryStream(temp, kiasDocument.DocSign);
            File.Delete(temp);


            FactoryKiasDocuments.saveKiasDocument(kiasDocument);
                        
           

        }

        /// <summary>
        /// Appends the whole file to ms and then rewinds ms, so a reader of ms starts at the first
        /// byte.
        /// </summary>
        private void File2MemoryStream(String fileName, Stream ms)
        {
            
            using (FileStream sourceStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                sourceStream.CopyTo(ms);
                ms.Position = 0;
            }

            
        }


        /// <summary>
        /// Sends a status for the current row and reimports the list. The status is "loaded" when
        /// cell 8 holds "Да" and "revoked" otherwise.
        /// </summary>
        private void change_status()
        {
          

            string result, error;
            string status = "";
            if (Grid_Docs.Rows.Count == 0) return;

            if (Grid_Docs.CurrentRow.Cells[8].Value.ToString() == "Да")
              status = "loaded";
            else
              status = "revoked";

            gardia_setdocstatus(Grid_Docs.CurrentRow.Cells[0].Value.ToString(), status, "0", "null", out result, out error);
            if (error != "")
            {
                MessageBox.Show("Ошибка подтверждения статуса: " + error, header);
                set_start_values();                               
                return;
            }


            get_list();

            
        }

        private void btn_config_Click(object sender, EventArgs e)
        {
            // Opens the settings dialog modally, passing this form as its argument.
            Kias_Setup kias_setup = new Kias_Setup(this);
            kias_setup.ShowDialog();
        }

        /// <summary>
        /// Switches the service address between the test and work settings and saves the chosen
        /// mode in LocalSettings, so the next opening starts in the same mode.
        /// </summary>
        private void chk_test_mode_CheckedChanged(object sender, EventArgs e)
        {

            if (chk_test_mode.Checked == true)
            {
                ip_adres = LocalSettings.Instance.Kias_Connect_String_Test;
                if (ip_adres == "") ip_adres = "http://127.0.0.1:8094";
                LocalSettings.Instance.Kias_Connect_Type_Test = true;
            }
            else
            {
                ip_adres = LocalSettings.Instance.Kias_Connect_String_Work;
                if (ip_adres == "") ip_adres = "http://10.80.33.136:8094";
                LocalSettings.Instance.Kias_Connect_Type_Test = false;
            }

          



        }

        /// <summary>
        /// Shows the total number of stored documents, ignoring the date filters.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            int i = FactoryKiasDocuments.getKiasDocuments(null, null).Count();
            MessageBox.Show(i.ToString());


        }

        /// <summary>
        /// Writes the whole stream to fileName, replacing any existing file; ms is rewound first,
        /// so its earlier position does not matter.
        /// </summary>
        private void MemoryStream2File(String fileName, Stream ms)
        {
            MemoryStream temp_stream = new MemoryStream();
            ms.Position = 0;

            // get a stream to that file...
            using (FileStream fs = File.Create(fileName))
            {
                // ... and copy across from the source
                ms.Position = 0;
                ms.CopyTo(fs);
            }
        }

        /// <summary>
        /// Opens the double-clicked document with the program the shell associates with its file
        /// name. The stored Doc stream holds Base64 text, so it is written to a temp file, read
        /// back, decoded and written again as bytes under the same name. A double-click on the
        /// header row gives RowIndex -1, which throws here and is caught, so nothing happens.
        /// </summary>
        private void on_dbl_click_table(object sender, DataGridViewCellEventArgs e)
        {

            int rowindex;
            String doc_id;

            try
            {               
                rowindex = e.RowIndex;
                doc_id = Grid_Docs.Rows[rowindex].Cells[0].Value.ToString();
            }
            catch { return; }


            IList<KiasDocument> kiasIList = FactoryKiasDocuments.getKiasDocuments(null, null);
            int k = kiasIList.Count(); 

            for (int i = 1; i <= kiasIList.Count; i++)
            {
                KiasDocument kiasDocument = kiasIList[i - 1];
                if (kiasDocument.DocId.ToString() == doc_id)
                {

                    // The temp file takes the file-name part of DocNo, so its extension decides
                    // which program the shell opens.
                    String name = Path.GetFileName(kiasDocument.DocNo);
                    String temp = Path.GetTempPath() + name;
                    MemoryStream2File(temp, kiasDocument.Doc);

                    var model = File.ReadAllText(temp);
                    byte[] decoded_document = System.Convert.FromBase64String(model);

                    File.Delete(temp);
                    File.WriteAllBytes(temp, decoded_document);

                    ProcessStartInfo sInfo = new ProcessStartInfo(temp);
                    sInfo.UseShellExecute = true;


                    try
                    {
                        Process.Start(sInfo);
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show("Произошла ошибка при попытке открыть документ: " + er.Message, "Открыть документ");
                    }

                    
                    break;
                }
            }

            return;

        }

        /// <summary>
        /// Runs the import and reports how many documents were added, measured as the change in the
        /// grid's row count. With 10 rows before and 13 after, it reports 3. When a date filter is
        /// on, both counts are of filtered rows.
        /// </summary>
        private void btn_get_new_docs_Click(object sender, EventArgs e)
        {
            not_add_count = 0;
            act_no_miss = ""; 
            old_docs = kol_vo;   
            get_list();
            read_actual();      
            new_docs = kol_vo - old_docs;
            lbl_wait.Visible = false;

            String sn = "\n\nНе добавлено документов из-за совпадения номеров актов: " + not_add_count.ToString() 
                + "\n\nНомера актов недобавленных документов: " + act_no_miss;
            // The summary of skipped act numbers is added only when something was skipped.
            if (not_add_count == 0) sn = "";

            if (new_docs == 0) MessageBox.Show("Новых документов не найдено." + sn, header);
            else MessageBox.Show("Получено новых документов: " + new_docs.ToString() 
                + ".\n\nДокументы КИАС прикрепляются к подразделению " +
                "\"Управление урегулирования убытков\"\nс присвоением типа документа \"" 
                + "Страховой акт\"." 
                + sn, header);
        }

        private void btn_delete_all_Click(object sender, EventArgs e)
        {
            // Deletes every stored document after a Yes answer, then reloads the grid.
            if (System.Windows.Forms.MessageBox.Show("Удалить все документы из базы данных?", "Удалить все документы из БД", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes) return;
            FactoryKiasDocuments.deleteAllKiasDocuments("");
            read_actual();
        }

        /// <summary>
        /// Deletes the selected row's document from the store after confirmation and reloads the
        /// grid. It needs a selected row with a non-empty id in cell 0.
        /// </summary>
        private void удалитьДокументИзБДToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Thread.Sleep(500);
            String doc_id;

            if (Grid_Docs.Rows.Count == 0) return;
            if (Grid_Docs.SelectedRows.Count == 0) return;
            try
            {
                doc_id = Grid_Docs.SelectedRows[0].Cells[0].Value.ToString();
                if (doc_id == "") return;
            }
            catch { return; }


            if (System.Windows.Forms.MessageBox.Show("Вы уверены, что собираетесь удалить документ, полученный из КИАС?", "Удалить документ", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No) return;

            FactoryKiasDocuments.deleteAllKiasDocuments(doc_id);
            read_actual();

        }

        /// <summary>
        /// Selects the row under the pointer and attaches the context menu, so the menu commands
        /// act on that row. On the header row (RowIndex -1) the indexer throws and the menu is
        /// detached.
        /// </summary>
        private void on_mouse_down(object sender, DataGridViewCellMouseEventArgs e)
        {
            int rowindex;
            
            try
            {
                rowindex = e.RowIndex;


                Grid_Docs.Rows[rowindex].Selected = true;
                Grid_Docs.ContextMenuStrip = contextMenuStrip1;
            }
            catch { Grid_Docs.ContextMenuStrip = null; }

        }

        /// <summary>
        /// Exports the raw JSON received for the selected document to a file chosen by the user,
        /// then opens that folder in Explorer. A document with null or blank Json cannot be
        /// exported, and the message asks for it to be deleted and imported again.
        /// </summary>
        private void сохранитьToolStripMenuItem_Click(object sender, EventArgs e)
        {

            IList<KiasDocument> kiasIList = FactoryKiasDocuments.getKiasDocuments(null, null);
            int k = kiasIList.Count();
            if (k == 0) return;



            if (Grid_Docs.Rows.Count == 0) return;
            if (Grid_Docs.SelectedRows.Count == 0) return;
            String doc_id;
            try
            {
                doc_id = Grid_Docs.SelectedRows[0].Cells[0].Value.ToString();
                if (doc_id == "") return;
            }
            catch { return; }

            for (int i = 1; i <= kiasIList.Count; i++)
            {
                KiasDocument kiasDocument = kiasIList[i - 1];
                if (kiasDocument.DocId.ToString() == doc_id)
                {
                    if(kiasDocument.Json == null)
                    {
                        MessageBox.Show("Документ в JSON формате не найден в базе данных. Удалите и снова импортируйте этот документ.", "Сохранить документ");
                        return;
                    }

                    if (kiasDocument.Json.Trim() == "")
                    {
                        MessageBox.Show("Документ в JSON формате не содержит данных. Удалите и снова импортируйте этот документ.", "Сохранить документ");
                        return;
                    }

                    // Suggests the document number plus ".json" as the file name.
                    saveFileDialog1.FileName = kiasDocument.DocNo + ".json";
                    if(saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        System.IO.File.WriteAllText(saveFileDialog1.FileName, kiasDocument.Json);
                        string folderName = System.IO.Path.GetDirectoryName(saveFileDialog1.FileName);
                        System.Diagnostics.Process.Start("explorer.exe", folderName);
                        System.Windows.Forms.MessageBox.Show("Документ сохранен в формате JSON.", "Сохранить документ");
                    }

             

                    break;
                }
            }
            
             



        }

        /// <summary>
        /// Enables the creation-date range only while its box is checked, and reloads the grid so
        /// the filter takes effect, or stops taking effect, at once.
        /// </summary>
        private void chk_date_create_CheckedChanged(object sender, EventArgs e)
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
        /// Reapplies the creation-date filter when a date picker's calendar closes.
        /// </summary>
        private void date_create_close_up(object sender, EventArgs e)
        {
            if (chk_date_create.Checked == true) read_actual();
        }

        /// <summary>
        /// Reapplies the creation-date filter when Enter is pressed in a date picker.
        /// </summary>
        private void date_create_key_press(object sender, KeyPressEventArgs e)
        {
            if (chk_date_create.Checked == true)
            {
                if (e.KeyChar.ToString() == "\r") read_actual();
            }
        }

        /// <summary>
        /// Same as the creation-date box, for the date-added range.
        /// </summary>
        private void chk_date_add_CheckedChanged(object sender, EventArgs e)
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

        private void date_add_close_up(object sender, EventArgs e)
        {
            if (chk_date_add.Checked == true) read_actual();
        }

        private void date_add_key_press(object sender, KeyPressEventArgs e)
        {
            if (chk_date_add.Checked == true)
            {
                if (e.KeyChar.ToString() == "\r") read_actual();
            }
        }

        /// <summary>
        /// Shape of the /getdocbyid JSON. Every value, dates included, is kept as a string; dates
        /// are parsed later with a fixed format, and doc and docSign carry the document body and
        /// its signature as text.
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
            public string actNo { get; set; }
            public string actDate { get; set; }
            public string docType { get; set; }
            public string subjectId { get; set; }
            public string subjectName { get; set; }
        }

        /// <summary>
        /// Splits the toolbar button caption over two lines, since the button shows its text under
        /// the image.
        /// </summary>
        private void Init()
        {
            tsButtonEntryNomenc.Text = "Распределить по" + System.Environment.NewLine + "разделам номенклатуры";
        }

        private void Kias1_Load(object sender, EventArgs e)
        {
            Init();
        }


        /// <summary>
        /// Opens the nomenclature distribution window modally over this form.
        /// </summary>
        private void tsButtonEntryNomenc_Click(object sender, EventArgs e)
        {
            var mCaseClientForm = new NomencEntryForm();
            mCaseClientForm.ShowDialog(this);
        }

        /// <summary>
        /// Switches the grid headers between the service's JSON field names and readable Russian
        /// titles; columns 8 and 9 (date added and revoked) keep their titles in both modes.
        /// </summary>
        private void check_headers_CheckedChanged(object sender, EventArgs e)
        {
            if (check_headers.Checked)
            {
                Grid_Docs.Columns[0].HeaderText = "docId";
                Grid_Docs.Columns[1].HeaderText = "docNo";
                Grid_Docs.Columns[2].HeaderText = "docCreateDate";
                Grid_Docs.Columns[3].HeaderText = "docDate";
                Grid_Docs.Columns[4].HeaderText = "docSignDate";
                Grid_Docs.Columns[5].HeaderText = "dept";
                Grid_Docs.Columns[6].HeaderText = "actNo";
                Grid_Docs.Columns[7].HeaderText = "actDate";
                Grid_Docs.Columns[10].HeaderText = "docType";
            }
            else
            {
                Grid_Docs.Columns[0].HeaderText = "Id документа";
                Grid_Docs.Columns[1].HeaderText = "Имя файла";
                Grid_Docs.Columns[2].HeaderText = "Дата создания";
                Grid_Docs.Columns[3].HeaderText = "Дата документа";
                Grid_Docs.Columns[4].HeaderText = "Дата подписи";
                Grid_Docs.Columns[5].HeaderText = "Отдел";
                Grid_Docs.Columns[6].HeaderText = "Номер акта";
                Grid_Docs.Columns[7].HeaderText = "Дата акта";
                Grid_Docs.Columns[10].HeaderText = "Тип документа";
            }
        }

        /// <summary>
        /// Disposes the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the events. btn_get and btn_save are created hidden, so
        /// the visible import command is btn_get_new_docs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.Grid_Docs = new System.Windows.Forms.DataGridView();
            this._doc_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._doc_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._creation_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._doc_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._date_sign = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._dept = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._act_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._act_data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._add_data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.otozvan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._doc_type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.удалитьДокументИзБДToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сохранитьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_get = new System.Windows.Forms.Button();
            this.btn_save = new System.Windows.Forms.Button();
            this.lbl_wait = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.chk_test_mode = new System.Windows.Forms.CheckBox();
            this.btn_config = new System.Windows.Forms.Button();
            this.btn_get_new_docs = new System.Windows.Forms.Button();
            this.lbl_kol_vo = new System.Windows.Forms.Label();
            this.btn_delete_all = new System.Windows.Forms.Button();
            this.chk_date_create = new System.Windows.Forms.CheckBox();
            this.lbl_s = new System.Windows.Forms.Label();
            this.lbl_po = new System.Windows.Forms.Label();
            this.date_from_create = new System.Windows.Forms.DateTimePicker();
            this.date_to_create = new System.Windows.Forms.DateTimePicker();
            this.chk_date_add = new System.Windows.Forms.CheckBox();
            this.lbl_s_2 = new System.Windows.Forms.Label();
            this.lbl_po_2 = new System.Windows.Forms.Label();
            this.date_from_add = new System.Windows.Forms.DateTimePicker();
            this.date_to_add = new System.Windows.Forms.DateTimePicker();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsButtonEntryNomenc = new System.Windows.Forms.ToolStripButton();
            this.check_headers = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.Grid_Docs)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(1046, 358);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(148, 28);
            this.button1.TabIndex = 0;
            this.button1.Text = "Закрыть";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(12, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(327, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "Список документов, полученных из системы КИАС.";
            // 
            // Grid_Docs
            // 
            this.Grid_Docs.AllowUserToAddRows = false;
            this.Grid_Docs.AllowUserToDeleteRows = false;
            this.Grid_Docs.AllowUserToResizeRows = false;
            this.Grid_Docs.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.Grid_Docs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid_Docs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._doc_id,
            this._doc_name,
            this._creation_date,
            this._doc_date,
            this._date_sign,
            this._dept,
            this._act_no,
            this._act_data,
            this._add_data,
            this.otozvan,
            this._doc_type});
            this.Grid_Docs.ContextMenuStrip = this.contextMenuStrip1;
            this.Grid_Docs.Location = new System.Drawing.Point(12, 113);
            this.Grid_Docs.MultiSelect = false;
            this.Grid_Docs.Name = "Grid_Docs";
            this.Grid_Docs.ReadOnly = true;
            this.Grid_Docs.RowHeadersVisible = false;
            this.Grid_Docs.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.Grid_Docs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid_Docs.Size = new System.Drawing.Size(1194, 233);
            this.Grid_Docs.TabIndex = 2;
            this.Grid_Docs.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.on_dbl_click_table);
            this.Grid_Docs.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.on_mouse_down);
            // 
            // _doc_id
            // 
            this._doc_id.HeaderText = "Id документа";
            this._doc_id.Name = "_doc_id";
            this._doc_id.ReadOnly = true;
            this._doc_id.Width = 210;
            // 
            // _doc_name
            // 
            this._doc_name.HeaderText = "Имя файла";
            this._doc_name.Name = "_doc_name";
            this._doc_name.ReadOnly = true;
            this._doc_name.Width = 130;
            // 
            // _creation_date
            // 
            this._creation_date.HeaderText = "Дата создания";
            this._creation_date.Name = "_creation_date";
            this._creation_date.ReadOnly = true;
            this._creation_date.Width = 112;
            // 
            // _doc_date
            // 
            this._doc_date.HeaderText = "Дата документа";
            this._doc_date.Name = "_doc_date";
            this._doc_date.ReadOnly = true;
            this._doc_date.Width = 112;
            // 
            // _date_sign
            // 
            this._date_sign.HeaderText = "Дата подписи";
            this._date_sign.Name = "_date_sign";
            this._date_sign.ReadOnly = true;
            this._date_sign.Width = 112;
            // 
            // _dept
            // 
            this._dept.HeaderText = "Отдел";
            this._dept.Name = "_dept";
            this._dept.ReadOnly = true;
            this._dept.Width = 40;
            // 
            // _act_no
            // 
            this._act_no.HeaderText = "Номер акта";
            this._act_no.Name = "_act_no";
            this._act_no.ReadOnly = true;
            this._act_no.Width = 80;
            // 
            // _act_data
            // 
            this._act_data.HeaderText = "Дата акта";
            this._act_data.Name = "_act_data";
            this._act_data.ReadOnly = true;
            this._act_data.Width = 112;
            // 
            // _add_data
            // 
            this._add_data.HeaderText = "Дата добавления";
            this._add_data.Name = "_add_data";
            this._add_data.ReadOnly = true;
            this._add_data.Width = 112;
            // 
            // otozvan
            // 
            this.otozvan.HeaderText = "Отозван";
            this.otozvan.Name = "otozvan";
            this.otozvan.ReadOnly = true;
            this.otozvan.Width = 55;
            // 
            // _doc_type
            // 
            this._doc_type.HeaderText = "Тип документа";
            this._doc_type.Name = "_doc_type";
            this._doc_type.ReadOnly = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.удалитьДокументИзБДToolStripMenuItem,
            this.сохранитьToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(243, 48);
            // 
            // удалитьДокументИзБДToolStripMenuItem
            // 
            this.удалитьДокументИзБДToolStripMenuItem.Name = "удалитьДокументИзБДToolStripMenuItem";
            this.удалитьДокументИзБДToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.удалитьДокументИзБДToolStripMenuItem.Text = "Удалить документ";
            this.удалитьДокументИзБДToolStripMenuItem.Click += new System.EventHandler(this.удалитьДокументИзБДToolStripMenuItem_Click);
            // 
            // сохранитьToolStripMenuItem
            // 
            this.сохранитьToolStripMenuItem.Name = "сохранитьToolStripMenuItem";
            this.сохранитьToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
            this.сохранитьToolStripMenuItem.Text = "Сохранить на диск JSON-файл";
            this.сохранитьToolStripMenuItem.Click += new System.EventHandler(this.сохранитьToolStripMenuItem_Click);
            // 
            // btn_get
            // 
            this.btn_get.Location = new System.Drawing.Point(12, 80);
            this.btn_get.Name = "btn_get";
            this.btn_get.Size = new System.Drawing.Size(146, 27);
            this.btn_get.TabIndex = 3;
            this.btn_get.Text = "Получить список";
            this.btn_get.UseVisualStyleBackColor = true;
            this.btn_get.Visible = false;
            this.btn_get.Click += new System.EventHandler(this.button2_Click);
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(164, 80);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(146, 27);
            this.btn_save.TabIndex = 4;
            this.btn_save.Text = "Сохранить в базу данных";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Visible = false;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // lbl_wait
            // 
            this.lbl_wait.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_wait.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.lbl_wait.Location = new System.Drawing.Point(521, 364);
            this.lbl_wait.Name = "lbl_wait";
            this.lbl_wait.Size = new System.Drawing.Size(267, 18);
            this.lbl_wait.TabIndex = 5;
            this.lbl_wait.Text = "---  Загружается список документов  --";
            // 
            // chk_test_mode
            // 
            this.chk_test_mode.AutoSize = true;
            this.chk_test_mode.Location = new System.Drawing.Point(1081, 61);
            this.chk_test_mode.Name = "chk_test_mode";
            this.chk_test_mode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chk_test_mode.Size = new System.Drawing.Size(113, 17);
            this.chk_test_mode.TabIndex = 7;
            this.chk_test_mode.Text = "Тестовый режим";
            this.chk_test_mode.UseVisualStyleBackColor = true;
            this.chk_test_mode.CheckedChanged += new System.EventHandler(this.chk_test_mode_CheckedChanged);
            // 
            // btn_config
            // 
            this.btn_config.Location = new System.Drawing.Point(875, 358);
            this.btn_config.Name = "btn_config";
            this.btn_config.Size = new System.Drawing.Size(156, 28);
            this.btn_config.TabIndex = 8;
            this.btn_config.Text = "Настройки";
            this.btn_config.UseVisualStyleBackColor = true;
            this.btn_config.Click += new System.EventHandler(this.btn_config_Click);
            // 
            // btn_get_new_docs
            // 
            this.btn_get_new_docs.Location = new System.Drawing.Point(12, 358);
            this.btn_get_new_docs.Name = "btn_get_new_docs";
            this.btn_get_new_docs.Size = new System.Drawing.Size(172, 24);
            this.btn_get_new_docs.TabIndex = 9;
            this.btn_get_new_docs.Text = "Получить новые документы";
            this.btn_get_new_docs.UseVisualStyleBackColor = true;
            this.btn_get_new_docs.Click += new System.EventHandler(this.btn_get_new_docs_Click);
            // 
            // lbl_kol_vo
            // 
            this.lbl_kol_vo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_kol_vo.ForeColor = System.Drawing.Color.Black;
            this.lbl_kol_vo.Location = new System.Drawing.Point(190, 363);
            this.lbl_kol_vo.Name = "lbl_kol_vo";
            this.lbl_kol_vo.Size = new System.Drawing.Size(187, 18);
            this.lbl_kol_vo.TabIndex = 5;
            this.lbl_kol_vo.Text = "Документов:";
            // 
            // btn_delete_all
            // 
            this.btn_delete_all.Location = new System.Drawing.Point(334, 360);
            this.btn_delete_all.Name = "btn_delete_all";
            this.btn_delete_all.Size = new System.Drawing.Size(181, 24);
            this.btn_delete_all.TabIndex = 10;
            this.btn_delete_all.Text = "Удалить все документы из БД";
            this.btn_delete_all.UseVisualStyleBackColor = true;
            this.btn_delete_all.Click += new System.EventHandler(this.btn_delete_all_Click);
            // 
            // chk_date_create
            // 
            this.chk_date_create.AutoSize = true;
            this.chk_date_create.Location = new System.Drawing.Point(362, 56);
            this.chk_date_create.Name = "chk_date_create";
            this.chk_date_create.Size = new System.Drawing.Size(106, 17);
            this.chk_date_create.TabIndex = 11;
            this.chk_date_create.Text = "Дата создания:";
            this.chk_date_create.UseVisualStyleBackColor = true;
            this.chk_date_create.CheckedChanged += new System.EventHandler(this.chk_date_create_CheckedChanged);
            // 
            // lbl_s
            // 
            this.lbl_s.AutoSize = true;
            this.lbl_s.Location = new System.Drawing.Point(491, 59);
            this.lbl_s.Name = "lbl_s";
            this.lbl_s.Size = new System.Drawing.Size(13, 13);
            this.lbl_s.TabIndex = 12;
            this.lbl_s.Text = "с";
            // 
            // lbl_po
            // 
            this.lbl_po.AutoSize = true;
            this.lbl_po.Location = new System.Drawing.Point(655, 59);
            this.lbl_po.Name = "lbl_po";
            this.lbl_po.Size = new System.Drawing.Size(19, 13);
            this.lbl_po.TabIndex = 13;
            this.lbl_po.Text = "по";
            // 
            // date_from_create
            // 
            this.date_from_create.Location = new System.Drawing.Point(510, 55);
            this.date_from_create.Name = "date_from_create";
            this.date_from_create.Size = new System.Drawing.Size(139, 20);
            this.date_from_create.TabIndex = 14;
            this.date_from_create.CloseUp += new System.EventHandler(this.date_create_close_up);
            this.date_from_create.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.date_create_key_press);
            // 
            // date_to_create
            // 
            this.date_to_create.Location = new System.Drawing.Point(680, 56);
            this.date_to_create.Name = "date_to_create";
            this.date_to_create.Size = new System.Drawing.Size(139, 20);
            this.date_to_create.TabIndex = 15;
            this.date_to_create.CloseUp += new System.EventHandler(this.date_create_close_up);
            this.date_to_create.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.date_create_key_press);
            // 
            // chk_date_add
            // 
            this.chk_date_add.AutoSize = true;
            this.chk_date_add.Location = new System.Drawing.Point(362, 80);
            this.chk_date_add.Name = "chk_date_add";
            this.chk_date_add.Size = new System.Drawing.Size(118, 17);
            this.chk_date_add.TabIndex = 16;
            this.chk_date_add.Text = "Дата добавления:";
            this.chk_date_add.UseVisualStyleBackColor = true;
            this.chk_date_add.CheckedChanged += new System.EventHandler(this.chk_date_add_CheckedChanged);
            // 
            // lbl_s_2
            // 
            this.lbl_s_2.AutoSize = true;
            this.lbl_s_2.Location = new System.Drawing.Point(491, 81);
            this.lbl_s_2.Name = "lbl_s_2";
            this.lbl_s_2.Size = new System.Drawing.Size(13, 13);
            this.lbl_s_2.TabIndex = 17;
            this.lbl_s_2.Text = "с";
            // 
            // lbl_po_2
            // 
            this.lbl_po_2.AutoSize = true;
            this.lbl_po_2.Location = new System.Drawing.Point(655, 84);
            this.lbl_po_2.Name = "lbl_po_2";
            this.lbl_po_2.Size = new System.Drawing.Size(19, 13);
            this.lbl_po_2.TabIndex = 18;
            this.lbl_po_2.Text = "по";
            // 
            // date_from_add
            // 
            this.date_from_add.Location = new System.Drawing.Point(510, 81);
            this.date_from_add.Name = "date_from_add";
            this.date_from_add.Size = new System.Drawing.Size(139, 20);
            this.date_from_add.TabIndex = 19;
            this.date_from_add.CloseUp += new System.EventHandler(this.date_add_close_up);
            this.date_from_add.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.date_add_key_press);
            // 
            // date_to_add
            // 
            this.date_to_add.Location = new System.Drawing.Point(680, 80);
            this.date_to_add.Name = "date_to_add";
            this.date_to_add.Size = new System.Drawing.Size(139, 20);
            this.date_to_add.TabIndex = 20;
            this.date_to_add.CloseUp += new System.EventHandler(this.date_add_close_up);
            this.date_to_add.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.date_add_key_press);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsButtonEntryNomenc});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1206, 25);
            this.toolStrip1.TabIndex = 21;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsButtonEntryNomenc
            // 
            this.tsButtonEntryNomenc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsButtonEntryNomenc.Image = global::QuasaNex.Properties.Resources._63741_alternate_sites_icon__1_;
            this.tsButtonEntryNomenc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButtonEntryNomenc.Name = "tsButtonEntryNomenc";
            this.tsButtonEntryNomenc.Size = new System.Drawing.Size(244, 22);
            this.tsButtonEntryNomenc.Text = "Распределить по разделам номенклатуры";
            this.tsButtonEntryNomenc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsButtonEntryNomenc.ToolTipText = "Распределить доступные документы КИАС по разделам номенклатуры дел";
            this.tsButtonEntryNomenc.Click += new System.EventHandler(this.tsButtonEntryNomenc_Click);
            // 
            // check_headers
            // 
            this.check_headers.AutoSize = true;
            this.check_headers.Location = new System.Drawing.Point(362, 28);
            this.check_headers.Name = "check_headers";
            this.check_headers.Size = new System.Drawing.Size(270, 17);
            this.check_headers.TabIndex = 22;
            this.check_headers.Text = "Названия столбцов согласно источнику данных";
            this.check_headers.UseVisualStyleBackColor = true;
            this.check_headers.CheckedChanged += new System.EventHandler(this.check_headers_CheckedChanged);
            // 
            // Kias1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1206, 403);
            this.Controls.Add(this.check_headers);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.date_to_add);
            this.Controls.Add(this.date_from_add);
            this.Controls.Add(this.lbl_po_2);
            this.Controls.Add(this.lbl_s_2);
            this.Controls.Add(this.chk_date_add);
            this.Controls.Add(this.date_to_create);
            this.Controls.Add(this.date_from_create);
            this.Controls.Add(this.lbl_po);
            this.Controls.Add(this.lbl_s);
            this.Controls.Add(this.chk_date_create);
            this.Controls.Add(this.btn_delete_all);
            this.Controls.Add(this.btn_get_new_docs);
            this.Controls.Add(this.btn_config);
            this.Controls.Add(this.chk_test_mode);
            this.Controls.Add(this.lbl_kol_vo);
            this.Controls.Add(this.lbl_wait);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.btn_get);
            this.Controls.Add(this.Grid_Docs);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Kias1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Входящие документы из КИАС";
            this.Load += new System.EventHandler(this.Kias1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Grid_Docs)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }


}
