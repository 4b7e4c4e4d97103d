/*
 * Turns one page of docflow JSON into ExternRow objects, and carries a sample page of that JSON as
 * a constant. ParseExternRows walks the "docflows-page-item" array and maps each item and its
 * "description" block onto one row. ParseGuid and ParseDate turn unparsable text into null instead
 * of throwing, and GetPeriod builds the period text. Every row gets one placeholder file entry
 * marked as root. The class keeps no state, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json.Linq;
using QuasaNex.Domain.Items.Fns;

namespace QuasaNex.Download.KonturExtern
{
    class ExternRowParse
    {
        /// <summary>
        /// A sample page with two items that exercises both regulator branches. The first item has
        /// its period directly in "description"; the second has it only inside "section-infos" and
        /// has no "knd", so GetPeriod's section path and the null Knd case both run.
        /// </summary>
        public const string json = @"{
  ""skip"": 0,
  ""take"": 100,
  ""total-count"": 2293,
  ""docflows-page-item"": [
    {
      ""id"": ""e7c6b56c-a611-415f-8793-91d61ab98f9b"",
      ""abonent-id"": ""82567ac3-953a-46ee-ae1b-9dcfee6997f0"",
      ""extern-user-id"": ""3771ab72-4d45-464a-ae9f-a229778b4ee6"",
      ""organization-id"": ""1904b74c-6eeb-48cc-bcdd-748c592fcfc9"",
      ""description"": {
        ""form-version"": {
          ""knd"": ""1151001"",
          ""version"": ""101020"",
          ""form-fullname"": ""Налоговая декларация по налогу на добавленную стоимость"",
          ""form-shortname"": ""НДС""
        },
        ""recipient"": ""0087"",
        ""final-recipient"": ""0087"",
        ""correction-number"": 0,
        ""period-begin"": ""2026-01-01T00:00:00.0000000"",
        ""period-end"": ""2026-03-31T00:00:00.0000000"",
        ""period-code"": ""21"",
        ""payer-inn"": ""7725088527-772501001"",
        ""original-draft-id"": ""8ea36114-3a2b-40e9-ab7b-7045fd61adcb""
      },
      ""type"": ""urn:docflow:fns534-report"",
      ""status"": ""urn:docflow-common-status:finished"",
      ""success-state"": ""urn:docflow-state:successful"",
      ""links"": [
        {
          ""rel"": ""self"",
          ""href"": ""https://extern-api.testkontur.ru/v1/3771ab72-4d45-464a-ae9f-a229778b4ee6/docflows/e7c6b56c-a611-415f-8793-91d61ab98f9b""
        },
        {
    ""rel"": ""organization"",
          ""href"": ""https://extern-api.testkontur.ru/v1/3771ab72-4d45-464a-ae9f-a229778b4ee6/organizations/1904b74c-6eeb-48cc-bcdd-748c592fcfc9""
        },
        {
    ""rel"": ""web-docflow"",
          ""href"": ""https://setter.testkontur.ru?forward_to_rel=%2F%23%2Ffns%2FdocflowList%2Freports%2Fout%3FdcType%3DFnsReport%26dcKey%3Dw3pWgjqV7kauG53P7mmX8Ey3BBnrbsxIvN10jFkvz8lyq3E3RU1KRq6foil3i07mbLXG5xGmX0GHk5HWGrmPmw%253d%253d""
        }
      ],
      ""send-date"": ""2026-10-21T08:21:41.7336046"",
      ""last-change-date"": ""2026-10-21T05:22:19.1580857Z""
    },
    {
    ""id"": ""fa5f41fa-cb2e-49c2-9871-f684976cff5f"",
      ""abonent-id"": ""82567ac3-953a-46ee-ae1b-9dcfee6997f0"",
      ""extern-user-id"": ""3771ab72-4d45-464a-ae9f-a229778b4ee6"",
      ""organization-id"": ""1904b74c-6eeb-48cc-bcdd-748c592fcfc9"",
      ""description"": {
        ""form-version"": {
            ""version"": ""3000103"",
          ""form-fullname"": ""Сведения для ведения индивидуального (персонифицированного) учета и сведения о начисленных страховых взносах на обязательное социальное страхование от несчастных случаев на производстве и профессиональных заболеваний (ЕФС-1)"",
          ""form-shortname"": ""ЕФС-1""
        },
        ""recipient"": ""555-555"",
        ""registration-number"": ""1003483029"",
        ""payer-inn"": ""7725088527"",
        ""final-recipient"": ""555-555"",
        ""sender-certificate-thumbprint"": ""fd1db6f72a7a2a6205a99271a4cdd5ff97850efd"",
        ""section-infos"": [
          {
            ""form-version"": {
                ""version"": ""3000703"",
              ""form-fullname"": ""Сведения о начисленных страховых взносах на обязательное социальное страхование от несчастных случаев на производстве и профессиональных заболеваний"",
              ""form-shortname"": ""4-ФСС""
            },
            ""correction-number"": 0,
            ""period-begin"": ""2026-01-01T00:00:00.0000000"",
            ""period-end"": ""2026-03-31T00:00:00.0000000""
          }
        ],
        ""original-draft-id"": ""7ff38da2-f342-465e-95e7-ae0ff590bfc1""
      },
      ""type"": ""urn:docflow:sfr-report"",
      ""status"": ""urn:docflow-common-status:finished"",
      ""success-state"": ""urn:docflow-state:successful"",
      ""links"": [
        {
        ""rel"": ""self"",
          ""href"": ""https://extern-api.testkontur.ru/v1/3771ab72-4d45-464a-ae9f-a229778b4ee6/docflows/fa5f41fa-cb2e-49c2-9871-f684976cff5f""
        },
        {
        ""rel"": ""organization"",
          ""href"": ""https://extern-api.testkontur.ru/v1/3771ab72-4d45-464a-ae9f-a229778b4ee6/organizations/1904b74c-6eeb-48cc-bcdd-748c592fcfc9""
        },
        {
        ""rel"": ""web-docflow"",
          ""href"": ""https://setter.testkontur.ru?forward_to_rel=%2F%23%2Fsfr%2FdocflowList%2Freports%2Fout%3FdcType%3DSfrReport%26dcKey%3Dw3pWgjqV7kauG53P7mmX8Ey3BBnrbsxIvN10jFkvz8lyq3E3RU1KRq6foil3i07m%252bkFf%252bi7LwkmYcfaEl2z%252fXw%253d%253d""
        }
      ],
      ""send-date"": ""2026-10-20T14:12:04.2346207"",
      ""last-change-date"": ""2026-10-20T11:12:17.1030079Z""
    }]}";

        public static List<ExternRow> ParseExternRows(string json)
        {
            var root = JObject.Parse(json);
            var result = new List<ExternRow>();

            // A page without the array yields an empty list rather than a null dereference.
            var items = root["docflows-page-item"] ?? new JArray();

            foreach (var item in items)
            {
                var description = item["description"];
                // Null-conditional access keeps an item without "description" or "form-version"
                // parseable; the fields read from them simply become null.
                var formVersion = description?["form-version"];

                string type = (string)item["type"];
                string regulator = null;

                // Only these two exact type URNs set a regulator; any other value, or a missing
                // type, leaves Regulator null.
                if (type == "urn:docflow:fns534-report")
                    regulator = "ФНС";
                else if (type == "urn:docflow:sfr-report")
                    regulator = "СФР";

                // Guid stays empty and both ids go through ParseGuid, so a malformed id becomes
                // null on that row instead of failing the whole page. Type keeps only the text
                // after the last colon, cut to ten characters: "urn:docflow:fns534-report" gives
                // "fns534-report", stored as "fns534-rep". Reciever takes "final-recipient" and
                // falls back to "recipient" only when that key is absent.
                var row = new ExternRow
                {
                    Guid = Guid.Empty,
                    ExternDocFlowId = ParseGuid((string)item["id"]),
                    ExternUserAccountId = ParseGuid((string)item["extern-user-id"]),

                    Type = type == null ? null : new string(((string)type).Split(':').LastOrDefault().Take(10).ToArray()),
                    Knd = (string)formVersion?["knd"],
                    Regulator = regulator,
                    Reciever = (string)(description?["final-recipient"] ?? description?["recipient"]),
                    DocumentName = (string)formVersion?["form-fullname"],
                    Status = (string)item["status"],

                    SendDate = ParseDate((string)item["send-date"]),
                    LastStatusDate = ParseDate((string)item["last-change-date"]),

                    // Период строкой.
                    Period = GetPeriod(description)
                };
                // Each row starts with one placeholder file already marked as root; its FileType
                // matches neither root-file check in KonturExternDocument, so that step leaves
                // Type as parsed here.
                row.ExternFLowFiles.Add(new ExternFLowFileRow { FileContent = "xxx", FileFormat = "", FileId = Guid.Empty, FileName = "xxx.txt", FileType = ".xxx", Guid = Guid.Empty, OuterFlowGuid = Guid.Empty, Root = true});

                result.Add(row);
            }

            return result;
        }

        private static Guid? ParseGuid(string value)
        {
            // Null, empty or malformed text gives null rather than an exception.
            return Guid.TryParse(value, out var g) ? g : (Guid?)null;
        }

        private static DateTime? ParseDate(string value)
        {
            // RoundtripKind keeps the zone marker: a value ending in Z comes back with Kind Utc,
            // and one without any offset, like send-date here, with Kind Unspecified.
            // InvariantCulture keeps the result independent of the machine's locale.
            return DateTime.TryParse(
                value,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.RoundtripKind,
                out var dt) ? dt : (DateTime?)null;
        }

        private static string GetPeriod(JToken description)
        {
            string begin = (string)description?["period-begin"];
            string end = (string)description?["period-end"];

            // Either bound alone is enough; the missing one joins as empty text, so only a begin
            // gives "begin — ".
            if (begin != null || end != null)
                return begin + " — " + end;

            var sections = description?["section-infos"] as JArray;
            // No top-level bounds and no section list means no period at all.
            if (sections == null) return null;

            // Each section becomes "shortname: begin — end", and the parts are joined with "; ".
            // An empty array gives an empty string, not null.
            return string.Join("; ", sections.Select(section =>
            {
                string sBegin = (string)section["period-begin"];
                string sEnd = (string)section["period-end"];
                string name = (string)section["form-version"]?["form-shortname"];

                return name + ": " + sBegin + " — " + sEnd;
            }));
        }
    }
}
