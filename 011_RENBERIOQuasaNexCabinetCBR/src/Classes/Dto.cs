/*
 * Turns a message's JSON, as the serializer reads it, into the domain review object, and offers a
 * few helpers for settings and streams. Message, FileDto, ReceiptDto, RepositoryInfoDto and
 * SenderDto mirror the JSON tree. Utils.DtoToReview walks that tree in order: it copies scalar
 * fields, then the message's own files, then each receipt together with that receipt's files.
 * Guids become strings and DateTimeOffset values become UTC DateTime on the way. None of the
 * methods keep state between calls.
 */
using QuasaNex.Domain.Items.CabinetCB;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace RENBERIO.QuasaNex.CabinetCBR.Classes
{
    /// <summary>
    /// Root of the JSON tree that DtoToReview reads. Each JsonPropertyName repeats the property's
    /// own name, so the JSON key stays exactly as written even if the serializer is set up with a
    /// naming policy such as camelCase.
    /// </summary>
    public class Message
    {
        [JsonPropertyName("Id")]
        public Guid? Id { get; set; }
        [JsonPropertyName("CorrelationId")]
        public Guid? CorrelationId { get; set; }
        [JsonPropertyName("GroupId")]
        public Guid? GroupId { get; set; }
        [JsonPropertyName("Type")]
        public string Type { get; set; }
        [JsonPropertyName("Title")]
        public string Title { get; set; }
        [JsonPropertyName("Text")]
        public string Text { get; set; }

        [JsonPropertyName("CreationDate")]
        public DateTimeOffset? CreationDate { get; set; }

        [JsonPropertyName("UpdatedDate")]
        public DateTimeOffset? UpdatedDate { get; set; }

        [JsonPropertyName("Status")]
        public string Status { get; set; }

        [JsonPropertyName("TaskName")]
        public string TaskName { get; set; }

        [JsonPropertyName("RegNumber")]
        public string RegNumber { get; set; }

        [JsonPropertyName("TotalSize")]
        public Int64? TotalSize { get; set; }

        [JsonPropertyName("Sender")]
        public SenderDto Sender { get; set; }
        [JsonPropertyName("Files")]
        public IList<FileDto> Files { get; set; }

        [JsonPropertyName("Receipts")]
        public IList<ReceiptDto> Receipts { get; set; }


        /// <summary>
        /// Files and Receipts start as empty lists, so JSON that omits those keys gives empty
        /// collections. An explicit JSON null still overwrites them with null, which is why the
        /// mapping code checks for null.
        /// </summary>
        public Message()
        {
            Type = null;
            Title = null;
            Text = null;
            Status = null;
            TaskName= null;
            RegNumber=null;
            Sender = null;
            GroupId = null;
            Sender = null;
            Files = new List<FileDto>();
            Receipts = new List<ReceiptDto>();
        }
    }

    /// <summary>
    /// Size and Encrypted are non-nullable value types, unlike the Guid fields. A missing key
    /// leaves them at 0 and false.
    /// </summary>
    public class FileDto
    {
        [JsonPropertyName("Id")]
        public Guid? Id { get; set; }
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        [JsonPropertyName("Description")]
        public string Description { get; set; }
        [JsonPropertyName("Encrypted")]
        public bool Encrypted { get; set; }
        [JsonPropertyName("SignedFile")]
        public Guid? SignedFile { get; set; }
        [JsonPropertyName("Size")]
        public Int64 Size { get; set; }
        [JsonPropertyName("RepositoryInfo")]
        public List<RepositoryInfoDto> RepositoryInfo { get; set; }

        public FileDto()
        {
            Id= null;
            Name = null;
            Encrypted = false;
            RepositoryInfo = new List<RepositoryInfoDto>();
        }
    }


    /// <summary>
    /// Информация о квитации
    /// </summary>
    public class ReceiptDto
    {
        [JsonPropertyName("Id")]
        public Guid? Id { get; set; }
        [JsonPropertyName("ReceiveTime")]
        public DateTimeOffset? ReceiveTime { get; set; }
        [JsonPropertyName("StatusTime")]
        public DateTimeOffset? StatusTime { get; set; }
        [JsonPropertyName("Status")]
        public string Status { get; set; }
        [JsonPropertyName("Message")]
        public string Message { get; set; }
        [JsonPropertyName("Files")]
        public IList<FileDto> Files { get; set; }

        public ReceiptDto()
        {
            Id = null;
            Files = new List<FileDto>();
        }
    }

    public class RepositoryInfoDto
    {
        [JsonPropertyName("RepositoryType")]
        public string RepositoryType { get; set; }
        [JsonPropertyName("Host")]
        public string Host { get; set; }
        [JsonPropertyName("Port")]
        public int Port { get; set; }
        [JsonPropertyName("Path")]
        public string Path { get; set; }

        public RepositoryInfoDto()
        {
            RepositoryType = null;
            Host = null;
            Path = null;
        }
    }

    /// <summary>
    /// Информация об отправителе
    /// </summary>
    public class SenderDto
    {
        [JsonPropertyName("Inn")]
        public string Inn { get; set; }
        [JsonPropertyName("Ogrn")]
        public string Ogrn { get; set; }
        [JsonPropertyName("Bik")]
        public string Bik { get; set; }
        [JsonPropertyName("RegNum")]
        public string RegNum { get; set; }
        [JsonPropertyName("DivisionCode")]
        public string DivisionCode { get; set; }
        public SenderDto()
        {
            Bik = null;
            RegNum = null;
            DivisionCode = null;
        }
    }

    public static class Utils
    {
        /// <summary>
        /// Returns the connection settings from the program's App.config (appSettings WebServerURL,
        /// Login, Password); without them, the test portal and placeholder credentials.
        /// </summary>
        public static global::QuasaNex.Domain.Items.HttpExchange.Settings dbgGetSettings()
        {
            // ConfigurationManager.AppSettings returns null for a key that is absent, and each ??
            // then supplies the built-in value for that key on its own.
            var cfg = System.Configuration.ConfigurationManager.AppSettings;
            var СоединениеЛК_ЦБ_СервисПолучения = new global::QuasaNex.Domain.Items.HttpExchange.Settings()
            {
                WebServerURL = cfg["WebServerURL"] ?? "https://portal5test.cbr.ru/back/rapi2/",
                Login = cfg["Login"] ?? "<login>",
                Password = cfg["Password"] ?? "<password>"
            };
            return СоединениеЛК_ЦБ_СервисПолучения;
        }

        /// <summary>
        /// Fills a buffer of exactly length bytes. It loops because Stream.Read may return fewer
        /// bytes than asked for. For example, with length 10 and reads of 4 and 6 bytes, offset
        /// goes 0 → 4 → 10 and the loop ends.
        /// </summary>
        public static byte[] ToByteArray(this System.IO.Stream stream, long length)
        {
            var result = new byte[length];
            int offset = 0;
            while (offset < result.Length)
            {
                int read = stream.Read(result, offset, result.Length - offset);
                // A read of 0 means the stream has ended. The loop stops there and the rest of the
                // array stays zero, so the result is always length bytes long, even when the
                // stream was shorter.
                if (read <= 0) break;
                offset += read;
            }
            return result;
        }

        /// <summary>
        /// Drops the offset by converting to UTC. For example, 15:50 at +03:00 becomes 12:50 with
        /// DateTimeKind.Utc. A null input stays null.
        /// </summary>
        private static DateTime? dtOffsetToDt(DateTimeOffset? dto)
        {
            if (!dto.HasValue) return null;
            else return dto.Value.UtcDateTime;
        }

        /// <summary>
        /// преобразует DTO в обзор
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ReviewCabinetCB DtoToReview(Message message)
        {
            var result = new ReviewCabinetCB();
            // Guid.ToString() gives the 36-character hyphenated lowercase form. A missing Id maps
            // to null rather than to an empty Guid string.
            result.LK_CB_DocFlowId = message.Id.HasValue ? message.Id.Value.ToString() : null;
            result.CorrelationId = message.CorrelationId.HasValue ? message.CorrelationId.Value.ToString() : null;
            result.GroupId = message.GroupId.HasValue ? message.GroupId.Value.ToString() : null;
            result.Type = message.Type;
            result.Title = message.Title;
            result.Text = message.Text;
            result.CreationDate = dtOffsetToDt(message.CreationDate);
            result.UpdatedDate = dtOffsetToDt(message.UpdatedDate);
            result.Status = message.Status;
            result.TaskName = message.TaskName;
            result.RegNumber = message.RegNumber;
            // The review holds a plain number, so a missing TotalSize becomes 0.
            result.TotalSize = message.TotalSize.HasValue ? message.TotalSize.Value : 0;
            // With no Sender object, all five Sender_* fields keep whatever ReviewCabinetCB sets
            // them to.
            if (message.Sender != null)
            {
                result.Sender_Inn = message.Sender.Inn;
                result.Sender_Ogrn = message.Sender.Ogrn;
                result.Sender_Bik = message.Sender.Bik;
                result.Sender_RegNum = message.Sender.RegNum;
                result.Sender_DivisionCode = message.Sender.DivisionCode;
            }
            // Passing null as the receipt owner makes messageFilesToReview put these files into
            // the review's own Files list.
            messageFilesToReview(message.Files, result, null);
            messageReceiptsToReview(result, message);
            return result;
        }


        /// <summary>
        /// Shared by the message level and the receipt level. ownerRc picks the target list: the
        /// receipt's Files when it is given, otherwise the review's Files. Each ReviewFileInfo
        /// still gets both owners. A null source list adds nothing. Each RepositoryInfo entry is
        /// copied into a new ReviewRepositoryInfo, one to one.
        /// </summary>
        private static void messageFilesToReview(IList<FileDto> lstSrc, ReviewCabinetCB ownerRw, ReviewReceipt ownerRc)
        {
            IList<ReviewFileInfo> lstDest = ownerRc != null ? ownerRc.Files : ownerRw.Files;
            if (lstSrc!=null)
            {
                foreach (var itemSrc in lstSrc)
                {
                    var itemDest = new ReviewFileInfo(ownerRw, ownerRc);
                    itemDest.Id = itemSrc.Id;
                    itemDest.Name = itemSrc.Name;
                    itemDest.Description = itemSrc.Description;
                    itemDest.Encrypted = itemSrc.Encrypted;
                    itemDest.SignedFile = itemSrc.SignedFile;
                    itemDest.Size = itemSrc.Size;

                    if (itemSrc.RepositoryInfo != null) foreach (var its in itemSrc.RepositoryInfo)
                    {
                        var iteri = new ReviewRepositoryInfo();
                        iteri.Port = its.Port;
                        iteri.RepositoryType = its.RepositoryType;
                        iteri.Host = its.Host;
                        iteri.Path = its.Path;
                        itemDest.RepositoryInfo.Add(iteri);
                    }

                    lstDest.Add(itemDest);
                }
            }
        }

        /// <summary>
        /// For each receipt, the file list is mapped into recRv.Files first, with review passed as
        /// owner too, and then the receipt is appended to review.Receipts. A null Receipts list
        /// leaves review.Receipts untouched.
        /// </summary>
        private static void messageReceiptsToReview(ReviewCabinetCB review, Message message)
        {
            if (message.Receipts == null) return;
            foreach (var recepit in message.Receipts)
            {
                var recRv = new ReviewReceipt(review);
                recRv.Recept_Id = recepit.Id;
                recRv.ReceiveTime = dtOffsetToDt(recepit.ReceiveTime);
                recRv.StatusTime = dtOffsetToDt(recepit.StatusTime);
                recRv.Status = recepit.Status;
                recRv.Message = recepit.Message;
                messageFilesToReview(recepit.Files, review, recRv);
                review.Receipts.Add(recRv);
            }
        }

    }

    }
