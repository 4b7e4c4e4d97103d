/*
 * Base for the document transfer classes. Constructing it with a file loads that file as XML when
 * its extension is .xml, and TestXsd validates the loaded document against a schema file kept
 * under the application folder. Post sends a prepared message through TransferCommand and returns
 * the result together with an error text instead of throwing. Each attachment helper builds one
 * kind of attachment through a new TransferCommand.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Schema;
using Diadoc.Api.Proto.Events;
using DiadocApiAction.ApiCommand;
using NLog;

namespace DiadocSenderThree.Transfer
{
    public class Transfer
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public Transfer(FileInfo fileOper)
        {
            FileOper = fileOper;
            // The extension comparison is exact, so a name ending in ".XML" leaves XmlDoc null.
            GetXml();
        }

        public FileInfo FileOper { get; set; }

        public XDocument XmlDoc { get; set; }

        /// <summary>
        /// Leaves FileOper and XmlDoc null, which is all Post needs; its error log then names no
        /// file.
        /// </summary>
        public Transfer()
        {
        }

        internal bool TestXsd(string schema)
        {
            XmlSchemaSet set = new XmlSchemaSet();

            // Schemas are read from Xml\Xsd under the application start folder.
            set.Add("", Path.Combine(Application.StartupPath, @"Xml\Xsd\", schema));

            string errorMessage = string.Empty;
            // Each validation error overwrites errorMessage, so only the last one is logged. When
            // no document was loaded, no validation runs and the method returns true.
            XmlDoc?.Validate(set, (o, e) =>
            {
                errorMessage = e.Message;
            });

            if (!string.IsNullOrEmpty(errorMessage))
            {
                _logger.Error(errorMessage);
            }

            return string.IsNullOrEmpty(errorMessage);
        }

        public (Diadoc.Api.Proto.Events.Message, string) Post(MessageToPost messageToPost)
        {
            _logger.Info(string.Format(@"Отправляется пакет-сообщение", Array.Empty<object>()));

            var message = new Diadoc.Api.Proto.Events.Message();
            var error = string.Empty;
            try
            {
                var transferCommand = new TransferCommand();

                message = transferCommand.PostMessage(messageToPost);
                _logger.Info($"Отправлен пакет-сообщение {message.MessageId}");
            }
            catch (Exception ex)
            {
                // On failure, message stays the empty Message created above, and the non-empty
                // error text tells the caller the post failed.
                error = ex.Message;
                _logger.Error(ex, FileOper?.Name ?? string.Empty);
            }


            return (message, error);
        }

        #region Подготовка сообщения

        public DocumentAttachment GetMessageAttachment(GeneratedFile generatedFile)
        {
            var transferCommand = new TransferCommand();

            return transferCommand.CreateAttachment(generatedFile);
        }

        public XmlDocumentAttachment GetMessageXmlAttachment(GeneratedFile generatedFile)
        {
            var transferCommand = new TransferCommand();

            return transferCommand.CreateXmlAttachment(generatedFile);
        }

        public NonformalizedAttachment GetNonFomalizedAttachment(FileInfo file, bool needRecipientSignature = false)
        {
            var transferCommand = new TransferCommand();

            return transferCommand.CreateNonFormalizeAttachment(file, needRecipientSignature);
        }

        #endregion

        private void GetXml()
        {
            if (FileOper.Extension != ".xml")
            {
                return;
            }

            try
            {
                // Any load failure is swallowed, leaving XmlDoc null.
                XmlDoc = XDocument.Load(FileOper.FullName);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        protected void AddToMessageList()
        {
        }

        internal static void WriteTransferInfo()
        {
        }

        /// <summary>
        /// Writes an XML file with a declaration and an empty B2DiadocSenderMessages root to path,
        /// overwriting any existing file, and returns false on any exception.
        /// </summary>
        private static bool CreateInfoXml(string path)
        {
            try
            {
                var xdoc = new XDocument
                {
                    Declaration = new XDeclaration("1.0", "UTF-8", null)
                };
                xdoc.Add(new XElement("B2DiadocSenderMessages"));
                xdoc.Save(path);
                return true;
            }
            catch (Exception)
            {
                // ignored
            }

            return false;
        }
    }
}
