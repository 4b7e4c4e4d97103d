/*
 * Builds the HTML fragments of an organisation statistics report as strings, which a caller joins
 * into one page: a title, an optional period line, a table of contents, and sections for Diadoc,
 * SBIS and documents loaded from disk. Every builder is static, keeps no state, and returns either
 * markup or an empty string when it has nothing to show. Values shown as text are HTML-encoded,
 * while labels placed inside generated script blocks go through JsString. The document-type
 * sections also emit Chart.js pie charts, with canvas ids and script constants that differ per
 * section so that several sections can share one page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using QuasaNex.Domain.Items.Statistics.Diadoc;
using QuasaNex.Domain.Items.Statistics.Dossier;
using QuasaNex.Domain.Items.Statistics.Enums;
using QuasaNex.Domain.Items.Statistics.Sbis;

namespace QuasaNex.Statistics
{
    /// <summary>
    /// Has only static members, so it is never instantiated for use.
    /// </summary>
    class HtmlHelper
    {
        private static string JsString(string value)
        {
            var sb = new StringBuilder();
            // A null value is treated as empty, so the result is the empty string instead of an
            // exception.
            foreach (var c in value ?? string.Empty)
            {
                // The comparison works on UTF-16 code units, so characters outside the Basic
                // Multilingual Plane pass through unchanged as their two surrogates.
                if (c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c < 0x20 || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// A plain HTML line break, used between report blocks.
        /// </summary>
        public static string NewLine()
        {
            return "<br>";
        }
        /// <summary>
        /// The link target "#" scrolls the page back to its top, and the btn classes style it as a
        /// button.
        /// </summary>
        public static string BackToTop()
        {
            return "<p style=\"font-weight: bold; margin-left: 20px;\"><a class=\"btn btn-primary\" href=\"#\" role=\"button\">Наверх</a></p>";
        }
        /// <summary>
        /// Builds a numbered contents table with one row per included section, in the fixed order
        /// Diadoc, disk files, SBIS. The links point at the fragments #diadoc, #dossier and #sbis,
        /// so the section headings rendered elsewhere must carry those ids for the navigation to
        /// work.
        /// </summary>
        public static string TableOfContent(bool includeDiadoc, bool includeFile, bool includeSbis)
        {
            // Rows are numbered only over the included sections. With includeDiadoc false and the
            // other two flags true, the disk row gets 1 and the SBIS row gets 2. When all flags
            // are false, only the heading and an empty table are emitted.
            int tableRow = 1;
            StringBuilder sbHtml = new StringBuilder(@"<h4 style=""margin-left: 10px;"">Содержание</h4>
                <table class=""table"" style=""width: auto; margin-left: 20px;"">");

            if (includeDiadoc)
            {
                sbHtml.AppendLine(string.Format(@"
                    <tr>
                        <th scope=""row"">{0}</th>
                        <td style=""font-weight: bold;""><a href=""#diadoc"">Документы из системы Диадок</a></td>
                    </tr>", tableRow++));
            }
            if (includeFile)
            {
                sbHtml.AppendLine(string.Format(@"<tr>
                        <th scope=""row"">{0}</th>
                        <td style=""font-weight: bold;""><a href=""#dossier"">Документы, загруженные с диска</a></td>
                    </tr>", tableRow++));
            }
            if (includeSbis)
            {
                sbHtml.AppendLine(string.Format(@"<tr>
                        <th scope=""row"">{0}</th>
                        <td style=""font-weight: bold;""><a href=""#sbis"">Документы из системы СБИС (Saby Docs)</a></td>
                    </tr>", tableRow++));
            }

            sbHtml.AppendLine("</table><br>");

            return sbHtml.ToString();
        }
        /// <summary>
        /// Report title, with the organisation name HTML-encoded so that names containing &amp; or
        /// &lt; display literally.
        /// </summary>
        public static string StatOrgHeader(string name)
        {
            StringBuilder sbHtml = new StringBuilder("<h3 style=\"text-align: center;\">Статистический отчет для организации<br>" + WebUtility.HtmlEncode(name) + "</h3>");
            sbHtml.AppendLine("<br>");
            return sbHtml.ToString();
        }
        /// <summary>
        /// Returns nothing when either date string is null or empty, so a report without a period
        /// omits this line. The dates are shown exactly as the caller formatted them, only
        /// HTML-encoded. The bracketed note tells the reader whether they refer to the document
        /// date or to the send/receive date.
        /// </summary>
        public static string StatPeriodHeader(string beginDate, string endDate, StatDateSource statDateSource)
        {
            if (string.IsNullOrEmpty(beginDate) || string.IsNullOrEmpty(endDate))
            {
                return string.Empty;
            }
            // Any StatDateSource value other than DocumentDate falls back to the send-or-receive
            // wording.
            var statDateSourceName = statDateSource == StatDateSource.DocumentDate ? @"(по дате документа)" : @"(по дате отправки или получения)";
            StringBuilder sbHtml = new StringBuilder("<h4 style=\"text-align: center;\">за период c " + WebUtility.HtmlEncode(beginDate) + " по " + WebUtility.HtmlEncode(endDate) + "</br>" + statDateSourceName + "</h3>");
            sbHtml.AppendLine("<br>");
            return sbHtml.ToString();
        }
        /// <summary>
        /// A one-row table of inbound count, outbound count and their sum. For example, 12 and 30
        /// give a total of 42.
        /// </summary>
        public static string StatDiadocFlowType(int inbox, int outbox)
        {
            return new StringBuilder(string.Format(@"<h4 style=""margin-left: 10px;"">По направлению обмена документами</h4>
                <table class=""table table-striped table-primary"" style=""width: auto; margin-left: 20px;"">
                    <thead>
                        <th></th>
                        <th>Входящие</th>
                        <th>Исходящие</th>
                        <th>Всего</th>
                    </thead>
                    <tr><td style=""font-weight: bold;"">Количество документов в базе данных</td><td>{0}</td><td>{1}</td><td>{2}</td>                    
                </table><br>", inbox, outbox, inbox + outbox)).ToString();
        }
        /// <summary>
        /// A single total for disk-loaded documents, which have no inbound/outbound split.
        /// </summary>
        public static string StatDossierTotal(int count)
        {
            return new StringBuilder(string.Format(@"<h4 style=""margin-left: 10px;"">Всего документов</h4>
                <table class=""table table-striped table-primary"" style=""width: auto; margin-left: 20px;"">
                    <thead>
                        <th></th>
                        <th>Всего</th>
                    </thead>
                    <tr><td style=""font-weight: bold;"">Количество документов в базе данных</td><td>{0}</td>                    
                </table><br>", count)).ToString();
        }
        /// <summary>
        /// Renders the Diadoc document-type table plus two pie charts: one of inbound counts and
        /// one of outbound counts per type. Rows are sorted by DocTypeName, and one loop fills the
        /// table and all three script arrays, so the i-th chart label always matches the i-th value
        /// in both datasets. An empty list yields an empty string and no script; a null list throws
        /// from Any.
        /// </summary>
        public static string StatDiadocOrgDocTypes(List<StatDiadocDocTypeInfo> docTypes)
        {
            if (!docTypes.Any())
            {
                return string.Empty;
            }
            var sbResult = new StringBuilder(@"
                <h4 style=""margin-left: 10px;"">По типам документов</h4>
                <table class=""table table-striped table-success"" style=""width:auto; margin-left: 20px;"">
                <thead>
                    <th></th>
                    <th>Входящие</th>
                    <th>Исходящие</th>
                    <th>Всего</th>
                </thead>");

            // These builders collect the JavaScript array bodies alongside the table rows. Each
            // document type adds one escaped, quoted label and one quoted count, each followed by
            // a comma and a newline.
            var sbDocType = new StringBuilder();
            var sbInCount = new StringBuilder();
            var sbOutCount = new StringBuilder();

            foreach (var dt in docTypes.OrderBy(dt => dt.DocTypeName))
            {
                // The total column is computed here as inbound plus outbound. For example, 4
                // inbound and 7 outbound show 11.
                sbResult.AppendLine(string.Format(@"<tr><td style=""font-weight: bold;"">{0}</td><td>{1}</td><td>{2}</td><td>{3}</td>",
                    WebUtility.HtmlEncode(dt.DocTypeName), dt.InboundCount, dt.OutboundCount, dt.InboundCount + dt.OutboundCount));
                sbDocType.AppendLine("'" + JsString(dt.DocTypeName) + "',");
                sbInCount.AppendLine(string.Format("'{0}',", dt.InboundCount));
                sbOutCount.AppendLine(string.Format("'{0}',", dt.OutboundCount));
            }
            sbResult.AppendLine("</table><br>");

            // The canvas ids myChart and myChart1 are what the script below looks up with
            // getElementById, so renaming one means renaming the other. They must also be unique
            // on the page, which is why the SBIS and disk sections use suffixed ids.
            sbResult.AppendLine(@"
            <div style=""display: flex"">
                <div>
                    <canvas id=""myChart"" style=""height: 250px;""></canvas>
                 </div>
                <div>
                    <canvas id=""myChart1"" style=""height: 250px;""></canvas>
                </div>
            </div><br>");
            //Диаграмма по документам Диадок
            sbResult.AppendLine(@"
                <script>    
                const data = { labels: [");
            // The labels array is inserted verbatim; JsString escaping of each entry is what keeps
            // every entry a single valid string literal.
            sbResult.AppendLine(sbDocType.ToString());
            sbResult.AppendLine(@"],
              datasets: [
                {
                  label: 'Dataset 1',
                  data: [");
            // The inbound counts become the data of the first chart. The script declares the
            // top-level constants data, config_diadoc and myChart, so this fragment may appear
            // only once per page. The page must also define Chart before the script runs.
            sbResult.Append(sbInCount.ToString().TrimEnd(',') ?? "");
            // A fixed palette of 27 colours, applied to slices by index. Every chart in the report
            // uses the same list, so a given position in the sorted types gets the same colour in
            // the inbound and outbound pies.
            sbResult.Append(@"],
                backgroundColor:[
'#bf0016',
'#ef8a01',
'#ebfb32',
'#03622e',
'#4fa4f1',
'#825bf9',
'#f3598f',
'#d9a92f',
'#d7f70c',
'#5abe3b',
'#91f2f5',
'#3460bb',
'#a81de3',
'#840e0c',
'#d26a09',
'#f9da90',
'#0ffd82',
'#a7d1f7',
'#03188c',
'#683268',
'#fb38b3',
'#e9554c',
'#edfbb4',
'#13cf6d',
'#16bedf',
'#396f8d',
'#895b5c'
                ],}]};

                const config_diadoc = {
                  type: 'pie',
                  data: data,
                  options: {
                    responsive: true,
                    plugins: {
                      legend: {
                        position: 'top',
                      },
                      title: {
                        display: true,
                        text: 'Типы входящих документов'
                      }
                    }
                  },
                };
               
                const myChart = new Chart(
                    document.getElementById('myChart'),
                    config_diadoc);

                const data1 = { labels: [");
            // The second chart reuses the same label list, so a type with zero outbound documents
            // still keeps its slot and colour in the outbound pie.
            sbResult.AppendLine(sbDocType.ToString());
            sbResult.AppendLine(@"],
              datasets: [
                {
                  label: 'Dataset 1',
                  data: [");
            // The outbound counts feed the second chart, which is drawn into canvas myChart1.
            sbResult.Append(sbOutCount.ToString().TrimEnd(',') ?? "");
            sbResult.Append(@"],
                backgroundColor:[
'#bf0016',
'#ef8a01',
'#ebfb32',
'#03622e',
'#4fa4f1',
'#825bf9',
'#f3598f',
'#d9a92f',
'#d7f70c',
'#5abe3b',
'#91f2f5',
'#3460bb',
'#a81de3',
'#840e0c',
'#d26a09',
'#f9da90',
'#0ffd82',
'#a7d1f7',
'#03188c',
'#683268',
'#fb38b3',
'#e9554c',
'#edfbb4',
'#13cf6d',
'#16bedf',
'#396f8d',
'#895b5c'
                ],}]};

                const config1 = {
                  type: 'pie',
                  data: data1,
                  options: {
                    responsive: true,
                    plugins: {
                      legend: {
                        position: 'top',
                      },
                      title: {
                        display: true,
                        text: 'Типы исходящих документов'
                      }
                    }
                  },
                }

                const myChart1 = new Chart(
                    document.getElementById('myChart1'),
                    config1                    
                );
                </script>");

            // The fragment holds the table, both canvases and the script, ready to be inserted
            // into the page as one piece.
            return sbResult.ToString();
        }
        /// <summary>
        /// Same layout as StatDiadocOrgDocTypes, but for SBIS data. Its canvas ids and script
        /// constants carry a _sbis suffix, so this section and the Diadoc one can share a page
        /// without duplicate element ids or clashing top-level const declarations. An empty list
        /// again yields an empty string.
        /// </summary>
        internal static string StatSbisOrgDocTypes(List<StatSbisDocTypeInfo> docTypes)
        {
            if (!docTypes.Any())
            {
                return string.Empty;
            }
            var sbResult = new StringBuilder(@"
                <h4 style=""margin-left: 10px;"">По типам документов</h4>
                <table class=""table table-striped table-success"" style=""width:auto; margin-left: 20px;"">
                <thead>
                    <th></th>
                    <th>Входящие</th>
                    <th>Исходящие</th>
                    <th>Всего</th>
                </thead>");

            var sbDocType = new StringBuilder();
            var sbInCount = new StringBuilder();
            var sbOutCount = new StringBuilder();

            // Sorting by name fixes the order shared by the table rows, the labels and both data
            // arrays.
            foreach (var dt in docTypes.OrderBy(dt => dt.DocTypeName))
            {
                sbResult.AppendLine(string.Format(@"<tr><td style=""font-weight: bold;"">{0}</td><td>{1}</td><td>{2}</td><td>{3}</td>",
                    WebUtility.HtmlEncode(dt.DocTypeName), dt.InboundCount, dt.OutboundCount, dt.InboundCount + dt.OutboundCount));
                sbDocType.AppendLine("'" + JsString(dt.DocTypeName) + "',");
                sbInCount.AppendLine(string.Format("'{0}',", dt.InboundCount));
                sbOutCount.AppendLine(string.Format("'{0}',", dt.OutboundCount));
            }
            sbResult.AppendLine("</table><br>");

            // The ids myChart_sbis and myChart1_sbis must match the getElementById calls in the
            // script below.
            sbResult.AppendLine(@"
            <div style=""display: flex"">
                <div>
                    <canvas id=""myChart_sbis"" style=""height: 250px;""></canvas>
                 </div>
                <div>
                    <canvas id=""myChart1_sbis"" style=""height: 250px;""></canvas>
                </div>
            </div><br>");
            //Диаграмма по документам Сбиса
            sbResult.AppendLine(@"
                <script>    
                const data_sbis = { labels: [");
            sbResult.AppendLine(sbDocType.ToString());
            sbResult.AppendLine(@"],
              datasets: [
                {
                  label: 'Dataset 1',
                  data: [");
            // The inbound counts of the SBIS types form the first pie's data.
            sbResult.Append(sbInCount.ToString().TrimEnd(',') ?? "");
            sbResult.Append(@"],
                backgroundColor:[
'#bf0016',
'#ef8a01',
'#ebfb32',
'#03622e',
'#4fa4f1',
'#825bf9',
'#f3598f',
'#d9a92f',
'#d7f70c',
'#5abe3b',
'#91f2f5',
'#3460bb',
'#a81de3',
'#840e0c',
'#d26a09',
'#f9da90',
'#0ffd82',
'#a7d1f7',
'#03188c',
'#683268',
'#fb38b3',
'#e9554c',
'#edfbb4',
'#13cf6d',
'#16bedf',
'#396f8d',
'#895b5c'
                ],}]};

                const config_sbis = {
                  type: 'pie',
                  data: data_sbis,
                  options: {
                    responsive: true,
                    plugins: {
                      legend: {
                        position: 'top',
                      },
                      title: {
                        display: true,
                        text: 'Типы входящих документов'
                      }
                    }
                  },
                };
               
                const myChart_sbis = new Chart(
                    document.getElementById('myChart_sbis'),
                    config_sbis);

                const data1_sbis = { labels: [");
            sbResult.AppendLine(sbDocType.ToString());
            sbResult.AppendLine(@"],
              datasets: [
                {
                  label: 'Dataset 1',
                  data: [");
            // The outbound counts form the second pie's data, aligned with the same labels.
            sbResult.Append(sbOutCount.ToString().TrimEnd(',') ?? "");
            sbResult.Append(@"],
                backgroundColor:[
'#bf0016',
'#ef8a01',
'#ebfb32',
'#03622e',
'#4fa4f1',
'#825bf9',
'#f3598f',
'#d9a92f',
'#d7f70c',
'#5abe3b',
'#91f2f5',
'#3460bb',
'#a81de3',
'#840e0c',
'#d26a09',
'#f9da90',
'#0ffd82',
'#a7d1f7',
'#03188c',
'#683268',
'#fb38b3',
'#e9554c',
'#edfbb4',
'#13cf6d',
'#16bedf',
'#396f8d',
'#895b5c'
                ],}]};

                const config1_sbis = {
                  type: 'pie',
                  data: data1_sbis,
                  options: {
                    responsive: true,
                    plugins: {
                      legend: {
                        position: 'top',
                      },
                      title: {
                        display: true,
                        text: 'Типы исходящих документов'
                      }
                    }
                  },
                }

                const myChart1_sbis = new Chart(
                    document.getElementById('myChart1_sbis'),
                    config1_sbis                    
                );
                </script>");

            return sbResult.ToString();
        }
        /// <summary>
        /// SBIS counterpart of StatDiadocFlowType, with identical markup. For example, 0 inbound
        /// and 5 outbound give a total of 5.
        /// </summary>
        internal static string StatSbisFlowType(int inbox, int outbox)
        {
            return new StringBuilder(string.Format(@"<h4 style=""margin-left: 10px;"">По направлению обмена документами</h4>
                <table class=""table table-striped table-primary"" style=""width: auto; margin-left: 20px;"">
                    <thead>
                        <th></th>
                        <th>Входящие</th>
                        <th>Исходящие</th>
                        <th>Всего</th>
                    </thead>
                    <tr><td style=""font-weight: bold;"">Количество документов в базе данных</td><td>{0}</td><td>{1}</td><td>{2}</td>                    
                </table><br>", inbox, outbox, inbox + outbox)).ToString();
        }
        /// <summary>
        /// Builds one table per year for disk-loaded documents. Cells are placed purely by
        /// position: each item appends one cell to its year's "Всего" row, and the header has 17
        /// value columns (12 months, a quarter column after every third month, then the year). The
        /// caller must therefore group items by year and order each year's items to match the
        /// columns: Jan, Feb, Mar, Q1, Apr, ..., Dec, Q4, Year.
        /// </summary>
        internal static string StatDossierOrgDocPeriods(List<StatDossierDocPeriodInfo> docPeriods)
        {
            if (!docPeriods.Any())
            {
                return string.Empty;
            }
            var sbResult = new StringBuilder(@"<h4 style=""margin-left: 10px;"">По периодам</h4>");
            sbResult.AppendLine();
            // The value -1 marks that no table is open yet, so the first item starts one without
            // closing anything.
            var year = -1;
            var sbCurrentData = new StringBuilder();
            foreach (var dt in docPeriods)
            {
                // A change of Year flushes the collected row of the previous year and closes its
                // table, then starts a new header and row. If a year reappears after a different
                // year, it gets a second, separate table.
                if (year != dt.Year)
                {
                    if (year != -1)
                    {
                        sbResult.AppendLine(sbCurrentData.ToString());
                        sbResult.AppendLine("</table>");
                    }

                    year = dt.Year;
                    // The row starts with its label cell; the count cells for this year are
                    // appended below, one per item.
                    sbCurrentData = new StringBuilder(@"<tr><td style=""font-weight: bold;"">Всего</td>");

                    sbResult.AppendLine(string.Format(@"<h5 style=""margin-left: 10px;"">{0} год</h5>
                    <table class=""table table-striped table-info"" style=""margin-left: 20px;"">
                    <thead>
                    <th></th>
                    <th>Янв</th>
                    <th>Фев</th>
                    <th>Мар</th>
                    <th>1 кв</th>
                    <th>Апр</th>
                    <th>Май</th>
                    <th>Июн</th>
                    <th>2 кв</th>
                    <th>Июл</th>
                    <th>Авг</th>
                    <th>Сен</th>
                    <th>3 кв</th>
                    <th>Окт</th>
                    <th>Ноя</th>
                    <th>Дек</th>
                    <th>4 кв</th>
                    <th>Год</th>
                    </thead>", dt.Year));
                }

                sbCurrentData.Append(string.Format(@"<td>{0}</td>", dt.Count));
            }
            // After the loop, the last year's row and table are still pending and are flushed
            // here. The non-empty check at the top guarantees at least one exists.
            sbResult.AppendLine(sbCurrentData.ToString());
            sbResult.AppendLine("</table>");
            return sbResult.ToString();
        }
        /// <summary>
        /// Renders a table of processed files per document type and one pie chart of those counts,
        /// with table rows and chart labels in the same sorted order. The script declares
        /// data_dossier, config_dossier and myChart_dossier at top level. It can therefore share a
        /// page with the Diadoc and SBIS sections, but may appear only once.
        /// </summary>
        internal static string StatDossierOrgDocTypes(List<StatDossierDocTypeInfo> docTypes)
        {
            if (!docTypes.Any())
            {
                return string.Empty;
            }
            var sbResult = new StringBuilder(@"
                <h4 style=""margin-left: 10px;"">Сведения по обработанным файлам</h4>
                <table class=""table table-striped table-success"" style=""width:auto; margin-left: 20px;"">
                <thead>
                    <th></th>
                    <th>Файлы</th>
                </thead>");

            var sbDocType = new StringBuilder();
            var sbCount = new StringBuilder();

            foreach (var dt in docTypes.OrderBy(dt => dt.DocTypeName))
            {
                // The type name is HTML-encoded for the table cell, while the chart label below
                // gets JsString escaping instead.
                sbResult.AppendLine(string.Format(@"<tr><td style=""font-weight: bold;"">{0}</td><td>{1}</td>", WebUtility.HtmlEncode(dt.DocTypeName), dt.Count));
                sbDocType.AppendLine("'" + JsString(dt.DocTypeName) + "',");
                sbCount.AppendLine(string.Format("'{0}',", dt.Count));
            }
            sbResult.AppendLine("</table><br>");

            // The script below looks up the canvas id myChart_dossier by that name.
            sbResult.AppendLine(@"
            <div style=""display: flex"">
                <div>
                    <canvas id=""myChart_dossier"" style=""height: 250px;""></canvas>
                 </div>                
            </div><br>");
            //Диаграмма по типам документов для файлового архива
            sbResult.AppendLine(@"
                <script>    
                const data_dossier = { labels: [");
            sbResult.AppendLine(sbDocType.ToString());
            sbResult.AppendLine(@"],
              datasets: [
                {
                  label: 'Dataset 1',
                  data: [");
            // These counts form the chart's only dataset.
            sbResult.Append(sbCount.ToString().TrimEnd(',') ?? "");
            sbResult.Append(@"],
                backgroundColor:[
'#bf0016',
'#ef8a01',
'#ebfb32',
'#03622e',
'#4fa4f1',
'#825bf9',
'#f3598f',
'#d9a92f',
'#d7f70c',
'#5abe3b',
'#91f2f5',
'#3460bb',
'#a81de3',
'#840e0c',
'#d26a09',
'#f9da90',
'#0ffd82',
'#a7d1f7',
'#03188c',
'#683268',
'#fb38b3',
'#e9554c',
'#edfbb4',
'#13cf6d',
'#16bedf',
'#396f8d',
'#895b5c'
                ],}]};

                const config_dossier = {
                  type: 'pie',
                  data: data_dossier,
                  options: {
                    responsive: true,
                    plugins: {
                      legend: {
                        position: 'top',
                      },
                      title: {
                        display: true,
                        text: 'Типы входящих документов'
                      }
                    }
                  },
                };
               
                const myChart_dossier = new Chart(
                    document.getElementById('myChart_dossier'),
                    config_dossier);

                ");

            // Closes the script opened above, after the single chart has been set up.
            sbResult.Append(@"
                </script>");

            return sbResult.ToString();
        }
        /// <summary>
        /// Diadoc version of the yearly tables, with three rows per year built in parallel:
        /// inbound, outbound and their sum. The positional rule of StatDossierOrgDocPeriods
        /// applies. Items must be grouped by year, with each year's items in header column order,
        /// and every item adds one cell to each of the three rows.
        /// </summary>
        public static string StatDiadocOrgDocPeriods(List<StatDiadocDocPeriodInfo> docPeriods)
        {
            if (!docPeriods.Any())
            {
                return string.Empty;
            }
            var sbResult = new StringBuilder(@"<h4 style=""margin-left: 10px;"">По периодам и направлению обмена документами</h4>");
            sbResult.AppendLine();
            // The value -1 means no year table has been opened yet.
            var year = -1;
            var sbCurrentDataIn = new StringBuilder();
            var sbCurrentDataOut = new StringBuilder();
            var sbCurrentDataAll = new StringBuilder();
            foreach (var dt in docPeriods)
            {
                if (year != dt.Year)
                {
                    // Before closing the previous table, its three rows are flushed in the fixed
                    // order inbound, outbound, total.
                    if (year != -1)
                    {
                        sbResult.AppendLine(sbCurrentDataIn.ToString());
                        sbResult.AppendLine(sbCurrentDataOut.ToString());
                        sbResult.AppendLine(sbCurrentDataAll.ToString());
                        sbResult.AppendLine("</table>");
                    }

                    year = dt.Year;
                    sbCurrentDataIn = new StringBuilder(@"<tr><td style=""font-weight: bold;"">Входящие</td>");
                    sbCurrentDataOut = new StringBuilder(@"<tr><td style=""font-weight: bold;"">Исходящие</td>");
                    sbCurrentDataAll = new StringBuilder(@"<tr><td style=""font-weight: bold;"">Всего</td>");

                    sbResult.AppendLine(string.Format(@"<h5 style=""margin-left: 10px;"">{0} год</h5>
                    <table class=""table table-striped table-info"" style=""margin-left: 20px;"">
                    <thead>
                    <th></th>
                    <th>Янв</th>
                    <th>Фев</th>
                    <th>Мар</th>
                    <th>1 кв</th>
                    <th>Апр</th>
                    <th>Май</th>
                    <th>Июн</th>
                    <th>2 кв</th>
                    <th>Июл</th>
                    <th>Авг</th>
                    <th>Сен</th>
                    <th>3 кв</th>
                    <th>Окт</th>
                    <th>Ноя</th>
                    <th>Дек</th>
                    <th>4 кв</th>
                    <th>Год</th>
                    </thead>", dt.Year));
                }

                sbCurrentDataIn.Append(string.Format(@"<td>{0}</td>", dt.InboundCount));
                sbCurrentDataOut.Append(string.Format(@"<td>{0}</td>", dt.OutboundCount));
                // The total cell is computed per item. For example, an item with 10 inbound and 6
                // outbound puts 16 in the Всего row.
                sbCurrentDataAll.Append(string.Format(@"<td>{0}</td>", dt.InboundCount + dt.OutboundCount));
            }
            // Flushes the three rows of the final year, which the loop leaves pending.
            sbResult.AppendLine(sbCurrentDataIn.ToString());
            sbResult.AppendLine(sbCurrentDataOut.ToString());
            sbResult.AppendLine(sbCurrentDataAll.ToString());
            sbResult.AppendLine("</table>");

            return sbResult.ToString();
        }
        /// <summary>
        /// SBIS counterpart of StatDiadocOrgDocPeriods, with the same grouping, positional cells
        /// and three rows per year.
        /// </summary>
        public static string StatSbisOrgDocPeriods(List<StatSbisDocPeriodInfo> docPeriods)
        {
            if (!docPeriods.Any())
            {
                return string.Empty;
            }
            var sbResult = new StringBuilder(@"<h4 style=""margin-left: 10px;"">По периодам и направлению обмена документами</h4>");
            sbResult.AppendLine();
            var year = -1;
            var sbCurrentDataIn = new StringBuilder();
            var sbCurrentDataOut = new StringBuilder();
            var sbCurrentDataAll = new StringBuilder();
            foreach (var dt in docPeriods)
            {
                if (year != dt.Year)
                {
                    // Writes the previous year's inbound, outbound and total rows, then closes its
                    // table.
                    if (year != -1)
                    {
                        sbResult.AppendLine(sbCurrentDataIn.ToString());
                        sbResult.AppendLine(sbCurrentDataOut.ToString());
                        sbResult.AppendLine(sbCurrentDataAll.ToString());
                        sbResult.AppendLine("</table>");
                    }

                    year = dt.Year;
                    sbCurrentDataIn = new StringBuilder(@"<tr><td style=""font-weight: bold;"">Входящие</td>");
                    sbCurrentDataOut = new StringBuilder(@"<tr><td style=""font-weight: bold;"">Исходящие</td>");
                    sbCurrentDataAll = new StringBuilder(@"<tr><td style=""font-weight: bold;"">Всего</td>");

                    sbResult.AppendLine(string.Format(@"<h5 style=""margin-left: 10px;"">{0} год</h5>
                    <table class=""table table-striped table-info"" style=""margin-left: 20px;"">
                    <thead>
                    <th></th>
                    <th>Янв</th>
                    <th>Фев</th>
                    <th>Мар</th>
                    <th>1 кв</th>
                    <th>Апр</th>
                    <th>Май</th>
                    <th>Июн</th>
                    <th>2 кв</th>
                    <th>Июл</th>
                    <th>Авг</th>
                    <th>Сен</th>
                    <th>3 кв</th>
                    <th>Окт</th>
                    <th>Ноя</th>
                    <th>Дек</th>
                    <th>4 кв</th>
                    <th>Год</th>
                    </thead>", dt.Year));
                }

                sbCurrentDataIn.Append(string.Format(@"<td>{0}</td>", dt.InboundCount));
                sbCurrentDataOut.Append(string.Format(@"<td>{0}</td>", dt.OutboundCount));
                // The sum row adds inbound and outbound for the same column. For example, 3 and 9
                // show 12.
                sbCurrentDataAll.Append(string.Format(@"<td>{0}</td>", dt.InboundCount + dt.OutboundCount));
            }
            // The last year's rows are still pending after the loop and are written here.
            sbResult.AppendLine(sbCurrentDataIn.ToString());
            sbResult.AppendLine(sbCurrentDataOut.ToString());
            sbResult.AppendLine(sbCurrentDataAll.ToString());
            sbResult.AppendLine("</table>");

            return sbResult.ToString();
        }
    }
}
