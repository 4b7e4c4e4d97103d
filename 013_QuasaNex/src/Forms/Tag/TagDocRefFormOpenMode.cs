/*
 * Ways the tag document reference form can be opened: None, Edit or Select.
 */
namespace QuasaNex.Forms.Tag
{
    public enum TagDocRefFormOpenMode
    {
        None = 0,
        Edit = 1,
        Select = 2
    }
}
