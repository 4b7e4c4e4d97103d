/*
 * Returns the value of the first attribute or element with the given name, searching from the root
 * down, or null. Elements match by local name only.
 */
using System.Linq;
using System.Xml.Linq;

public static class XmlExtensions
{
    public static string GetAttributeValue(this XDocument xml, string attributeName)
        => xml.Root.DescendantsAndSelf().Attributes(attributeName)?.FirstOrDefault()?.Value ?? null;

    public static string GetElementValue(this XDocument xml, string elementName) =>
        xml.Root.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName == elementName)?.Value ?? null;
}
