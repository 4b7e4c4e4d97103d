/*
 * Opening modes of the organization form. None is -1, below all other values.
 */
namespace QuasaNex.NsiForms
{
    public enum OrgFormOpenMode
    {
        Edit = 0,
        SelectOrg = 1,
        SelectCounter = 2,
        EditMyOrg = 3,
        EditCounteragent = 4,
        None = -1
    }
}
