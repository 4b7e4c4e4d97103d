using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace QuasaNex.Forms.Other.BackgroundTask
{
    /// <summary>
    /// The settings of a Diadoc download task, as program 003 (AppBackgroundMission) reads them from the
    /// task's XML: Task/Unloading/Diadoc/Boxes with the sign-in (InitType "0" by certificate serial,
    /// "1" by login and password) and one Box (Id, Title) per box to download.
    /// </summary>
    public class TaskFormItem
    {
        public string Name { get; set; }
        public string CertSerial { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string InitType { get; set; }
        public List<(string BoxId, string Title)> DiadocBoxes { get; set; } = new List<(string BoxId, string Title)>();

        public string ToXml()
        {
            var boxes = new XElement("Boxes", new XAttribute("Name", Name ?? ""), new XAttribute("InitType", InitType ?? ""),
                new XAttribute("CertSerial", CertSerial ?? ""), new XAttribute("Login", Login ?? ""), new XAttribute("Password", Password ?? ""),
                DiadocBoxes.Select(b => new XElement("Box", new XAttribute("Id", b.BoxId ?? ""), new XAttribute("Title", b.Title ?? ""))));
            return new XDocument(new XElement("Task", new XElement("Unloading", new XElement("Diadoc", boxes)))).ToString();
        }

        public static TaskFormItem FromXml(string xml)
        {
            var item = new TaskFormItem();
            var boxes = string.IsNullOrEmpty(xml) ? null
                : XDocument.Load(new StringReader(xml)).Root?.Element("Unloading")?.Element("Diadoc")?.Element("Boxes");
            if (boxes == null) return item;
            item.Name = boxes.Attribute("Name")?.Value;
            item.InitType = boxes.Attribute("InitType")?.Value;
            item.CertSerial = boxes.Attribute("CertSerial")?.Value;
            item.Login = boxes.Attribute("Login")?.Value;
            item.Password = boxes.Attribute("Password")?.Value;
            item.DiadocBoxes = boxes.Elements("Box").Select(b => (b.Attribute("Id")?.Value, b.Attribute("Title")?.Value)).ToList();
            return item;
        }
    }
}
