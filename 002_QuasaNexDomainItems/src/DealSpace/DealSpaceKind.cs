namespace QuasaNex.Domain.Items.DealSpace
{
    /// <summary>
    /// Grouping a deal-space node represents. The values are unnumbered, so reordering them shifts
    /// the stored integers.
    /// </summary>
    public enum DealSpaceKind
    {
        DealType,
        MyOrganization,
        Department,
        Counteragent,
        Period,
        // A nested node of a deal (its story), below the root deal node.
        Story
    }
}
