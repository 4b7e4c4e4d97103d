/*
 * A box row under a Subjects_DiadocOrg, with BoxId and BoxIdGuid strings and a title.
 */
namespace RalleRo.Data
{
    public class DiadocBoxes
    {
        public int id { get; set; }
        public int SubjectDiadocOrgId { get; set; }
        public string BoxId { get; set; }
        public string BoxIdGuid { get; set; }
        public string Title { get; set; }

        public virtual Subjects_DiadocOrg Subjects_DiadocOrg { get; set; }
    }
}
