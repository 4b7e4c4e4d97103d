/*
 * Holds the fixed file extensions and names used to find the parts of a container; each xml name
 * is its base name plus ".xml", such as "card.xml".
 */
namespace RENBERIO.QuasaNex.Taxcom.Engine
{
    public static class Common
    {
        public const string dotZip = ".zip";
        public const string dotXml = ".xml";

        public const string nameCard = "card";
        public const string xmlCard = nameCard + dotXml;
        public const string nameMeta = "meta";
        public const string xmlMeta = nameMeta + dotXml;
        public const string nameWarrant = "warrant";
        public const string xmlWarrant = nameWarrant + dotXml;
    }
}
