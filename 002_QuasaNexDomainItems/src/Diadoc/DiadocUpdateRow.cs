/*
 * Carries values for updating one record by Id; DocumentDate is a plain string here, not a
 * DateTime.
 */
namespace QuasaNex.Domain.Items.Diadoc
{
    public class DiadocUpdateRow
    {
        public long Id { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentDate { get; set; }

        public string Title { get; set; }

        public string DepartamentGuid { get; set; }
    }
}
