/*
 * Pairs a Media entity with an InterMedia entity in one result.
 */
namespace RalleRo.Data.Factories.FactFindFile
{
    public class MediaQuery
    {
        public Media MediaMember { get; set; }
        public InterMedia InterMediaMember { get; set; }
    }
}
