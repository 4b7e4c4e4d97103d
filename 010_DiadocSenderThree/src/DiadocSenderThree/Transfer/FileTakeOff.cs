/*
 * Turns a list of files chosen for sending into Diadoc messages and posts them, in two steps that
 * must run in order: a preparation call fills ListPost, then Post sends each entry and writes back
 * each file's status. PreparationAsync first numbers files into packets by directory and recipient
 * box, then converts each eligible file into an attachment of the matching kind: formalized titles
 * after an XSD check, and anything else as a non-formalized document. PreparationAsInnerAsync
 * instead builds one internal message per file between two departments of one organization. The
 * FileToSend objects are shared and changed in place, since Packet, Status and Warnings are
 * written here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Events;
using DiadocApiAction;
using DiadocApiAction.ApiCommand;
using DiadocSenderThree.FileProccecing;

namespace DiadocSenderThree.Transfer
{
    public class FileTakeOff
    {
        public FileTakeOff(List<FileToSend> sendList)
        {
            // The list is kept by reference, so status and packet changes made during preparation
            // and posting show up in the caller's objects.
            SendList = sendList;
        }

        public List<FileToSend> SendList { get; }

        /// <summary>
        /// Keyed by packet number. Each preparation call replaces it with a new dictionary, so Post
        /// sends only what the latest preparation built.
        /// </summary>
        public Dictionary<int, MessageToPost> ListPost { get; set; }

        /// <summary>
        /// Entity ids taken from the messages returned while posting; reset on each Post call and
        /// null until the first one.
        /// </summary>
        public List<string> PostedEnitiesId { get; private set; }

        /// <summary>
        /// Only files that are checked and still have status Ready or Nobody get an attachment;
        /// files that fail conversion stay in their packet with status Failed and no attachment.
        /// </summary>
        public async Task PreparationAsync(string orgBoxId, IProgress<int> progress)
        {
            ListPost = new Dictionary<int, MessageToPost>();
            // Progress counts only files that pass both filters below, starting at 1, so the last
            // reported value is the number of files processed, not the size of the list.
            int prg = 1;

            // Packet numbers are assigned to every file in SendList, checked or not, before the
            // loop reads f.Packet.
            OrganizePackets();
            await Task.Run(() =>
            {
                foreach (FileToSend f in SendList)
                {
                    if (f.IsChecked == false)
                    {
                        continue;
                    }

                    if (f.Status != SendStatus.Ready && f.Status != SendStatus.Nobody)
                    {
                        continue;
                    }

                    // On a dictionary without that key, FirstOrDefault yields a default pair whose
                    // Value is null. So the first file of each number creates a new packet, and
                    // later files with that number add to the stored one.
                    MessageToPost packet = ListPost.FirstOrDefault(p => p.Key == f.Packet).Value;
                    if (packet == null)
                    {
                        // The recipient is taken from the first file of the packet;
                        // OrganizePackets shares one number only among files of a directory that
                        // all have the same AgentBoxId.
                        packet = new MessageToPost { FromBoxId = orgBoxId, ToBoxId = f.AgentBoxId };
                    }

                    progress.Report(prg++);
                    var fileinfo = new FileInfo(f.FileFullName);
                    // Branches are tried in order and the first match wins. Either the file name
                    // prefix or the KND code picks the document kind, and a file matching none of
                    // them goes as a non-formalized document.
                    if (System.Text.RegularExpressions.Regex.IsMatch(fileinfo.Name, "^ON_NSCHFDOPPR") || f.Knd == "1115131")
                    {
                        var transfer = new TransferUpd820(fileinfo);
                        // A schema failure also sets a warning text for the user, while a failure
                        // in generation below only sets Failed and leaves its cause in the log.
                        if (transfer.CheckXsd())
                        {
                            var generatedFile = transfer.GenerateUpdXml(orgBoxId, f.Function);
                            if (generatedFile != null)
                            {
                                // TypeNamedId is set by GenerateUpdXml, so it is read only after
                                // that call; the generated content is signed with the current
                                // certificate before it is attached.
                                var attachment = new DocumentAttachment
                                {
                                    TypeNamedId = transfer.TypeNamedId,
                                    SignedContent = new SignedContent
                                    {
                                        Content = generatedFile.Content,
                                        Signature = DiadocInstance.CurrentApi.Crypt.Sign(generatedFile.Content, DiadocInstance.CurrentApi.ReadCertContent())
                                    }
                                };
                                packet.DocumentAttachments.Add(attachment);
                            }
                            else
                            {
                                f.Status = SendStatus.Failed;
                            }
                        }
                        else
                        {
                            f.Status = SendStatus.Failed;
                            f.Warnings = "Ошибка формата формализованного документа (см. протокол выполнения программы)";
                        }
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(fileinfo.Name, "^ON_NKORSCHFDOPPR") || f.Knd == "1115133")
                    {
                        var transfer = new TransferUkd736(fileinfo);
                        if (transfer.CheckXsd())
                        {
                            var generatedFile = transfer.GenerateUkdXml(orgBoxId, f.Function);
                            if (generatedFile != null)
                            {
                                // Correction documents use a fixed type id here, unlike the UPD
                                // branch, which takes it from the transfer object.
                                var attachment = new DocumentAttachment
                                {
                                    TypeNamedId = "UniversalCorrectionDocument",
                                    SignedContent = new SignedContent
                                    {
                                        Content = generatedFile.Content,
                                        Signature = DiadocInstance.CurrentApi.Crypt.Sign(generatedFile.Content, DiadocInstance.CurrentApi.ReadCertContent())
                                    }
                                };
                                packet.DocumentAttachments.Add(attachment);
                            }
                            else
                            {
                                f.Status = SendStatus.Failed;
                            }
                        }
                        else
                        {
                            f.Status = SendStatus.Failed;
                            f.Warnings = "Ошибка формата формализованного документа (см. протокол выполнения программы)";
                        }
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(fileinfo.Name, "^DP_REZRUZAK") || f.Knd == "1175013")
                    {
                        var transfer = new TransferAct552(fileinfo);
                        if (transfer.CheckXsd())
                        {
                            GeneratedFile generatedFile = transfer.GenerateActXml();
                            if (generatedFile != null)
                            {
                                // Act and Torg-12 titles go into their own lists of the message as
                                // XML attachments built by the base class, with no signature added
                                // at this point.
                                packet.XmlAcceptanceCertificateSellerTitles.Add(transfer.GetMessageXmlAttachment(generatedFile));
                            }
                            else
                            {
                                f.Status = SendStatus.Failed;
                            }
                        }
                        else
                        {
                            f.Status = SendStatus.Failed;
                            f.Warnings = "Ошибка формата формализованного документа (см. протокол выполнения программы)";
                        }
                    }
                    else if (System.Text.RegularExpressions.Regex.IsMatch(fileinfo.Name, "^DP_TOVTORGPOK") || f.Knd == "1175011")
                    {
                        var transfer = new TransferTorg12_551(fileinfo);
                        if (transfer.CheckXsd())
                        {
                            var generatedFile = transfer.GenerateTorg12SellerTitle();
                            if (generatedFile != null)
                            {
                                packet.XmlTorg12SellerTitles.Add(transfer.GetMessageXmlAttachment(generatedFile));
                            }
                            else
                            {
                                f.Status = SendStatus.Failed;
                            }
                        }
                        else
                        {
                            f.Status = SendStatus.Failed;
                            f.Warnings = "Ошибка формата формализованного документа (см. протокол выполнения программы)";
                        }
                    }
                    else
                    {
                        // The base Transfer loads the file as XML only when its extension is .xml;
                        // the non-formalized attachment is built from the file itself.
                        var transfer = new Transfer(fileinfo);
                        NonformalizedAttachment nonformalizedAttachment = transfer.GetNonFomalizedAttachment(fileinfo, f.NeedRecipientSignature);
                        if (nonformalizedAttachment != null)
                        {
                            packet.NonformalizedDocuments.Add(nonformalizedAttachment);
                        }
                        else
                        {
                            f.Status = SendStatus.Failed;
                        }
                    }

                    // The packet is stored even when it holds no attachment, so Post still sends
                    // it; its files have failed here and keep that status.
                    if (ListPost.FirstOrDefault(p => p.Key == f.Packet).Value == null)
                    {
                        ListPost.Add(f.Packet, packet);
                    }
                }
            });
        }

        /// <summary>
        /// Builds one internal message per file, sent from the organization's first box and first
        /// department to its second department. Every file in SendList is included, whatever its
        /// check mark or status. The organization needs at least one box and two departments, or
        /// First and ElementAt throw.
        /// </summary>
        public async Task PreparationAsInnerAsync(Organization org, IProgress<int> progress)
        {
            ListPost = new Dictionary<int, MessageToPost>();
            int prg = 1;
            await Task.Run(() =>
            {
                foreach (FileToSend f in SendList)
                {
                    MessageToPost packet = new MessageToPost
                    {
                        FromBoxId = org.Boxes.First().BoxId,
                        IsInternal = true,
                        FromDepartmentId = org.Departments.First().DepartmentId,
                        ToDepartmentId = org.Departments.ElementAt(1).DepartmentId
                    };

                    progress.Report(prg++);
                    var fileinfo = new FileInfo(f.FileFullName);
                    var transfer = new Transfer(fileinfo);
                    NonformalizedAttachment nonformalizedAttachment = transfer.GetNonFomalizedAttachment(fileinfo, f.NeedRecipientSignature);
                    if (nonformalizedAttachment != null)
                    {
                        packet.NonformalizedDocuments.Add(nonformalizedAttachment);
                    }
                    else
                    {
                        f.Status = SendStatus.Failed;
                    }

                    // Each file is a message of its own, numbered from 1, so Post marks each file
                    // by its own result.
                    f.Packet = ListPost.Count + 1;
                    // Count grows by one on each pass, so numbers run 1, 2, 3 and so on, and Add
                    // never meets a duplicate key.
                    ListPost.Add(f.Packet, packet);
                }
            });
        }

        /// <summary>
        /// Numbers packets directory by directory. A directory whose files all share one AgentBoxId
        /// becomes one packet; otherwise every file in that directory gets a number of its own,
        /// even files that share a box. Example: directory A with three files for box X gets 1, 1,
        /// 1; directory B with two files for X and one for Y then gets 2, 3, 4.
        /// </summary>
        private void OrganizePackets()
        {
            int i = 0;
            foreach (var group in SendList.GroupBy(g => g.Directory).ToList())
            {
                var innerg = group.AsQueryable().GroupBy(g => g.AgentBoxId);
                if (innerg.Count() == 1)
                {
                    ++i;
                    foreach (var g in innerg)
                    {
                        foreach (var elem in g)
                        {
                            elem.Packet = i;
                        }
                    }
                }
                else
                {
                    foreach (var g in innerg)
                    {
                        foreach (var elem in g)
                        {
                            elem.Packet = ++i;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Posts each prepared packet and marks the files of that packet number that it carries
        /// Sended or Failed by the post result.
        /// </summary>
        public async Task Post(IProgress<int> progress)
        {
            // Cleared on each call, so it holds only the entities from this run.
            PostedEnitiesId = new List<string>();
            await Task.Run(() =>
            {
                int i = 1;
                // Built without a file, so no XML is loaded and its error logs name no file.
                var tm = new Transfer();
                foreach (var post in ListPost)
                {
                    // Item2 holds the exception text when posting fails and is empty on success,
                    // and that alone decides the status set below.
                    var report = tm.Post(post.Value);
                    if (report.Item1 != null)
                    {
                        report.Item1.Entities.ForEach(f => PostedEnitiesId.Add(f.EntityId));
                    }

                    // PreparationAsync attaches only checked files still Ready or Nobody, so files
                    // unchecked, sent before or failed in preparation keep their status; an internal
                    // packet carries its one file whatever its mark.
                    foreach (var send in SendList.Where(w => w.Packet == post.Key && (post.Value.IsInternal || w.IsChecked && (w.Status == SendStatus.Ready || w.Status == SendStatus.Nobody))))
                    {
                        send.Status = string.IsNullOrEmpty(report.Item2) ? SendStatus.Sended : SendStatus.Failed;
                    }

                    // Progress counts packets, not files.
                    progress.Report(i++);
                }
            });
        }
    }
}
