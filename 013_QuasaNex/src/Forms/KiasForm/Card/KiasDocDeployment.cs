/*
 * Assigns KIAS documents that have no nomenclature entry yet to the organization's nomenclature
 * sections, and returns a Russian text report. GetOrgData finds the organization by INN and loads
 * its nomenclature rows whose index belongs to a known KIAS document type. Deploy groups the brief
 * documents by the year of Docdate. For each document it maps the document type to a nomenclature
 * index, then looks for a row with that index whose BeginDate falls in the same year. It writes a
 * story row for each match and counts them per year and in total.
 */
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.KIAS;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuasaNex.Forms.KiasForm.Card
{
    class KiasDocDeployment
    {
        internal string Deploy()
        {
            // One factory instance is reused for every SetNomenclature call in the loops below.
            NomenclatureStoryFactory story_f = new NomenclatureStoryFactory();

            StringBuilder result = new StringBuilder();

            var org_data = GetOrgData();
            var non_noms = new NomenclatureStoryFactory().GetNonEntryKiasDoc();
            var briefs = new FactoryKiasDocuments().GetKiasBriefDocuments(non_noms);

            // A deferred distinct query over the years; it is enumerated again by Count at the
            // end.
            var briefs_years = briefs.Select(s => s.Docdate.Value.Year).Distinct();

            int all = 0;
            foreach (int year in briefs_years)
            {
                // Counts the documents placed in this year only; it is reset for every year.
                int calc = 0;
                var year_briefs = briefs.Where(w => w.Docdate.Value.Year == year);
                foreach (var brief in year_briefs)
                {
                    // A document whose type is not in ListKiasDocTypes leaves nomcIdx null.
                    var docType = FactoryKiasDocuments.ListKiasDocTypes.FirstOrDefault(f => f.DocType == brief.DocType);
                    string nomcIdx = docType?.NomencIdx;

                    // Takes the first organization row with the same year and index. A document
                    // with no such row is skipped and ends up in the "not placed" total.
                    var n = org_data.noms.FirstOrDefault(f => f.BeginDate.Value.Year == year && f.IndexNmc == nomcIdx);
                    if (n != null)
                    {
                        // Each story row is stamped with the current time and the logged-in user,
                        // under a fixed remark.
                        story_f.SetNomenclature(new NomenclatureStoryRow
                        {
                            DocFlowId = brief.DocFlowId,
                            NomenclatureId = n.Id,
                            InDate = DateTime.Now,
                            UserId = SecContext.Obj.CurrentUser.UserId,
                            Remark = "Автоматическое распределение документов КИАС"
                        }, false);
                        calc++;
                    }
                }
                // Appends one line per year, even when calc is 0; Pluralize picks the word form
                // that agrees with calc.
                result.AppendLine($"В разделы номенклатуры дел {year} года включены {calc} {StringExtensions.Pluralize(calc, PluralizeData.docStrings)}.");
                all += calc;
            }
            // The summary line appears only when documents span more than one year. For example,
            // 10 briefs with 7 placed reports 7 placed and 3 not placed.
            if (briefs_years.Count() > 1)
            {
                result.AppendLine($"Разнесено документов по разделам номенклатуры дел {all}. Не удалось разнести {briefs.Count - all}.");
            }

            return result.ToString();
        }


        /// <summary>
        /// Returns an empty array and an empty list when no subject's INN matches either check.
        /// </summary>
        internal static (string[] kiasdocs_department_min, List<NomenclatureRow> noms) GetOrgData()
        {
            (string[], List<NomenclatureRow>) result = (new string[0], new List<NomenclatureRow>());
            SubjectList subjects = new SubjectFactory().GetMasterSubjectList();
            //ищем организацию по ИНН
            int? org_id = subjects.FirstOrDefault(f => Constants.VelrolorInn.Contains(f.Inn))?.Id;
            if (org_id == null)
            {
                // Fallback INN, tried only when no VelrolorInn entry matches a subject.
                org_id = subjects.FirstOrDefault(f => "7700000001" == f.Inn)?.Id;
            }

            if (org_id != null)
            {
                // Item1 holds the distinct department names of all KIAS document types, in lower
                // case.
                result.Item1 = FactoryKiasDocuments.ListKiasDocTypes.Select(s => s.Department.ToLower())
                    .Distinct().ToArray();

                //Запросить всю списочную для организации
                List<NomenclatureRow> noms = new NomenclatureFactory().FetchNomenclatureList(0, org_id.Value, 0)
                    .Where(f => FactoryKiasDocuments.ListKiasDocTypes.Select(s => s.NomencIdx).Distinct().ToArray().Contains(f.IndexNmc) && f.SubjectId == org_id.Value)
                    .ToList();
                // The list keeps only rows of this subject whose IndexNmc equals the NomencIdx of
                // some KIAS document type.
                result.Item2 = noms;
            }
            return result;
        }
    }
}
