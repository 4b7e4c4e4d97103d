using QuasaNex.Domain.Items.Nomenclature;

namespace RalleRo.Data.Factories.FactNomenclature
{
    /// <summary>
    /// Параметры для запроса номенклатуры
    /// </summary>
    public class NomenclatureCriteria
    {

        #region Properties

        /// <summary>
        /// Год
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// Организация
        /// </summary>
        public int OrgId { get; set; }

        /// <summary>
        /// Отдел делопроизводства
        /// </summary>
        public int DepId { get; set; }

        /// <summary>
        /// Исключить элемент номенклатуры с Id (Используется при перемещении элемента)
        /// </summary>
        public int NomencId { get; set; }

        /// <summary>
        /// Уровень необходимой выборки
        /// </summary>
        public NomencTreeLevel? NomencTreeLevel { get; set; }

        #endregion

    }

}
