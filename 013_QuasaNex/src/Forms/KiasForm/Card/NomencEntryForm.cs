/*
 * Places KIAS documents into the nomenclature sections of one department. On load, Init finds the
 * master organisation by INN, then its department whose name contains the claims-settlement text,
 * then that department's sections whose names match kiasNomencPattern. It also fetches the
 * document IDs from GetNonEntryKiasDoc and enables the action button only when both lists are
 * non-empty. The click handler groups those documents by year and assigns each group to the
 * section whose begin year matches. It then writes a per-year report into labelInfo. The click
 * relies on the fields that Init fills.
 */
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace QuasaNex.Forms.KiasForm.Card
{
  /// <summary>
  /// Форма раскидывания документов КИАС в разделы номенклатуры.
  /// </summary>
  public partial class NomencEntryForm : Form
  {
    #region Поля формы

    GeneralDepart _dep;
    /// <summary>
    /// Filled by Init; the click handler reads it without a null check, so the button's enabled
    /// state is what guards it.
    /// </summary>
    long[] _nonIds;
    /// <summary>
    /// Starts empty so the Count checks in Init still work when no organisation or department is
    /// found.
    /// </summary>
    List<NomenclatureRow> _nomencs = new List<NomenclatureRow>();
    const string kiasNomencName = "Страховые акты";
    /// <summary>
    /// Matches a word starting with "страхов", then whitespace, then a word starting with "акт". It
    /// is applied case-insensitively, so "Страховые акты 2023" matches.
    /// </summary>
    const string kiasNomencPattern = @"\bстрахов\w*\s+акт\w*\b";

    #endregion

    #region Конструктор и инициализация

    public NomencEntryForm()
    {
      InitializeComponent();
    }

    private void Init()
    {
      var subjects = new SubjectFactory().GetMasterSubjectList();
      // The organisation is looked up first by the INNs in Constants.VelrolorInn, then by the
      // fixed INN.
      int? orgId = subjects.FirstOrDefault(f => Constants.VelrolorInn.Contains(f.Inn))?.Id;

      if (!orgId.HasValue)
        orgId = subjects.FirstOrDefault(f => "7725088527" == f.Inn)?.Id;

      if (orgId.HasValue)
      {
        // The department name is compared case-insensitively by lowering both sides. Only the
        // first department of this organisation that matches is kept.
        _dep = new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new[] { orgId.Value })
          .FirstOrDefault(f => f.Name.ToLower().Contains("Управление урегулирования убытков".ToLower())
            && f.SubjectId == orgId);

        // Without a department, _nomencs stays empty and the button stays disabled.
        if (_dep != null)
          _nomencs = new NomenclatureFactory().FetchNomenclatureList(0, orgId.Value, _dep.Id)
            .Where(f => Regex.IsMatch(f.Name, kiasNomencPattern, RegexOptions.IgnoreCase)).ToList();
      }

      labelTop.Text = _nomencs.Count() == 0
        ? "Не найдены разделы номенклатуры дел для документов КИАС, в наименовании которых содержится \"Страховые акты\""
        : "Полученные из КИАС документы будут распределяться по разделам номенклатур с наименованием \"Страховые акты\".";

      _nonIds = new NomenclatureStoryFactory().GetNonEntryKiasDoc();

      labelInfo.Text = _nonIds.Length == 0
        ? "Все документы КИАС распределены по разделам номенклатуры"
        : $"Найдены документы КИАС, доступные для распределения по разделам номенклатуры: {_nonIds.Length}";

      buttonAct.Enabled = _nomencs.Count() > 0 && _nonIds.Length != 0;
    }

    #endregion

    #region Обработчики событий

    /// <summary>
    /// Загрузка формы
    /// </summary>
    private void NomencEntryForm_Load(object sender, EventArgs e)
    {
      Init();
    }

    /// <summary>
    /// Распределение документов по разделам номенклатуры дел
    /// </summary>
    private void buttonAct_Click(object sender, EventArgs e)
    {
      var nomencStoryFactory = new NomenclatureStoryFactory();
      var sb = new StringBuilder();

      var docs = new DocFlowFactory().GetDocumentBriefData(_nonIds);
      // Assumes every fetched document has a Docdate, since Value is read directly.
      var years = docs.Select(s => s.Docdate.Value.Year).Distinct();
      int k = 0;
      foreach (var year in years)
      {
        // If several sections start in the same year, the first one in list order receives all of
        // that year's documents.
        var mn = _nomencs.FirstOrDefault(f => f.BeginDate.Value.Year == year);
        // Documents of a year with no section are left unassigned and only reported; they show up
        // in the final "not placed" difference.
        if (mn == null)
        {
          sb.AppendLine($"Не найден подходящий раздел номенклатуры дел для документов {year} года.");
          continue;
        }

        int i = 0;
        foreach (var item in docs.Where(w => w.Docdate.Value.Year == year))
        {
          nomencStoryFactory.SetNomenclature(new NomenclatureStoryRow
          {
            DocFlowId = item.DocFlowId,
            NomenclatureId = mn.Id,
            InDate = DateTime.Now,
            UserId = SecContext.Obj.CurrentUser.UserId,
            Remark = "Групповое добавление из формы получения документов КИАС",
          }, false);
          ++i;
        }

        sb.AppendLine($"В раздел номенклатуры дел {year} года {mn.Name} включены документы количеством: {i}");
        k += i;
      }

      // The summary appears only for more than one year. Example: 3 documents dated in one year
      // with no section and 2 in another that has one give k = 2 and "не удалось" 5 - 2 = 3.
      if (years.Count() > 1)
        sb.AppendLine($"Разнесено документов по разделам номенклатуры дел {k}. Не удалось разнести {docs.Count - k}.");

      labelInfo.Text = sb.ToString();
    }

    #endregion

  }
}
