using System.IO;
using System.Xml.Linq;
using QuasaNex.Domain.Items.Task;
using QuasaNex.Download.Background;
using QuasaNex.Forms.Other.BackgroundTask;

namespace AppBackgroundMission
{
    public class RunMission
    {
        public BackgroundTaskDom _task;

        /// <summary>
        /// Старт. Определение типа задачи и получение из ее описания параметров задачи.
        /// Запуск программы в зависимости от типа задачи.
        /// </summary>
        /// <param name="taskName"></param>
        public void GetMission(string taskName)
        {
            _task = BackgorundTask.GetBackgroundTask(taskName);

            // ReadXmlUnloadingDiadoc never returns null, so this check always passes and Unload
            // always runs.
            var item = ReadXmlUnloadingDiadoc(_task.TaskXml);
            if (item != null)
            {
                new DiadocUnloading(item).Unload();
            }
        }

        /// <summary>
        /// Получение параметров по выгрузке их ящиков из Диадок
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private TaskFormItem ReadXmlUnloadingDiadoc(string xml)
        {
            // Without an Unloading/Diadoc/Boxes element the item stays empty: InitType is null, so
            // Unload stops at sign-in.
            var formTask = new TaskFormItem();
            var xDoc = XDocument.Load(new StringReader(xml));
            var result = xDoc.Root.Element("Unloading")?.Element("Diadoc")?.Element("Boxes");
            if (result != null)
            {
                // Each missing attribute leaves its field null rather than throwing.
                formTask.Name = result.Attribute("Name")?.Value;
                formTask.CertSerial = result.Attribute("CertSerial")?.Value;
                formTask.Login = result.Attribute("Login")?.Value;
                formTask.Password = result.Attribute("Password")?.Value;
                formTask.InitType = result.Attribute("InitType")?.Value;
                foreach (var item in result.Elements("Box"))
                {
                    // Boxes are stored as (Id, Title) pairs in document order; a Box without Id or
                    // Title adds null for that part.
                    formTask.DiadocBoxes.Add((item.Attribute("Id")?.Value, item.Attribute("Title")?.Value));
                }
            }

            return formTask;
        }
    }
}
