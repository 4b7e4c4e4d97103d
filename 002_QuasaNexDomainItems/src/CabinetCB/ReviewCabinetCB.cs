/*
 * Models a reviewed CabinetCB exchange item: a ReviewCabinetCB holds files and receipts, each
 * receipt holds its own files, and each file holds repository locations. Files and receipts keep
 * references to their owners, so a file reads its DocFlowId from the owning review's FlowID and
 * its ReceiptId from the owning receipt's Id at the moment of reading. The static helpers decide
 * whether a review counts as confidential, and setConfidential stores either a given value or the
 * computed one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaNex.Domain.Items.MainTreeView;

namespace QuasaNex.Domain.Items.CabinetCB
{
    public class ReviewCabinetCB :  DocReview
    {
        /// <summary>
        /// isOutBox matches cOutBox against Type, ignoring case.
        /// </summary>
        public const string cInBox = "inbox";
        public const string cOutBox = "outbox";

        public long FlowID { get; set; }

        public string LK_CB_DocFlowId { get; set; }
        public string CorrelationId { get; set; }

        public string GroupId { get; set; }

        public string Type { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }

        public DateTime? CreationDate { get; set; }

        public DateTime? UpdatedDate { get; set; }

        public string Status { get; set; }

        public string TaskName { get; set; }

        public string RegNumber { get; set; }

        public long TotalSize { get; set; }
        
        public string Sender_Inn { get; set; }

        public string Sender_Ogrn { get; set; }

        public string Sender_Bik { get; set; }

        public string Sender_RegNum { get; set; }

        public string Sender_DivisionCode { get; set; }

        public IList<ReviewFileInfo> Files { get; }

        public IList<ReviewReceipt> Receipts { get; }

        public bool Confidential { get; set; }


        /// <summary>
        /// Both sides are upper-cased, so "OUTBOX", "outbox" and "OutBox" all match. Type must not
        /// be null, since ToUpper is called on it.
        /// </summary>
        public static bool isOutBox(ReviewCabinetCB R)
        {
            return cOutBox.ToUpper() == R.Type.ToUpper();
        }

        /// <summary>
        /// A set Confidential flag wins. Otherwise only outbox reviews are inspected, and they
        /// count as confidential when any of their own files or any receipt file is Encrypted.
        /// Example: with the flag false, Type "inbox" and encrypted files the result is false; the
        /// same review with Type "outbox" gives true.
        /// </summary>
        public static bool isConfidential(ReviewCabinetCB R)
        {
            if (!R.Confidential)
            {
                if (isOutBox(R))
                {
                    if (R.Files.Any(f => f.Encrypted))
                        return true;

                    if (R.Receipts != null && R.Receipts.SelectMany(rc => rc.Files).Any(a=>a.Encrypted))
                        return true;
                }
                else
                    return false;
            }
            else
                return true;

            return false;
        }

        /// <summary>
        /// With no argument the computed value is stored. Because isConfidential returns true
        /// whenever Confidential is already true, recomputing never clears the flag; only an
        /// explicit false does.
        /// </summary>
        public static void setConfidential(ReviewCabinetCB R, bool? isConfidential = null)
        {
            R.Confidential = isConfidential == null ? ReviewCabinetCB.isConfidential(R) : isConfidential.Value;
        }


        /// <summary>
        /// Files and Receipts are get-only, so these lists are created once here and can be filled
        /// but not replaced.
        /// </summary>
        public ReviewCabinetCB()
        {
            Files = new List<ReviewFileInfo>();
            Receipts = new List<ReviewReceipt>();
        }
    }

    /// <summary>
    /// A receipt tied to its review. CabinetCB_Id reads the owner's FlowID on each access, so it
    /// follows later changes and needs a non-null owner.
    /// </summary>
    public class ReviewReceipt
    {
        private readonly ReviewCabinetCB owner;
        public long CabinetCB_Id => owner.FlowID;

        public ReviewReceipt(ReviewCabinetCB owner)
        {
            this.owner = owner;
            Files = new List<ReviewFileInfo>();
        }

        public IList<ReviewFileInfo> Files { get; }


        
        public long Id { get; set; }

        /// <summary>
        /// Gives an empty string when Recept_Id is null, otherwise the Guid in its default
        /// hyphenated form.
        /// </summary>
        public string ReceiptId_AsString
        {
            get
            {
                if (Recept_Id == null)
                    return string.Empty;
                else
                    return Recept_Id.Value.ToString();
            }
        }

        public Guid? Recept_Id { get; set; }

        public DateTime? ReceiveTime { get; set; }

        public DateTime? StatusTime { get; set; }

        public string Status { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// A file attached either straight to a review or to one of its receipts; both owners are fixed
    /// at construction.
    /// </summary>
    public class ReviewFileInfo
    {

        private readonly ReviewCabinetCB _ownerReview;
        private readonly ReviewReceipt _ownerReceipt;

        /// <summary>
        /// Creates an empty file with the same two owners as master; no other value of master is
        /// copied.
        /// </summary>
        public static ReviewFileInfo createNew(ReviewFileInfo master)
        {
            return new ReviewFileInfo(master.OwnerReview, master.OwnerReceipt);
        }

        public ReviewFileInfo(ReviewCabinetCB ownerReview, ReviewReceipt ownerReceipt)
        {
            _ownerReview = ownerReview;
            _ownerReceipt = ownerReceipt;
            RepositoryInfo = new List<ReviewRepositoryInfo>();
        }

        public ReviewCabinetCB OwnerReview => _ownerReview;

        public ReviewReceipt OwnerReceipt => _ownerReceipt;


        public IList<ReviewRepositoryInfo> RepositoryInfo { get; }

        public long MediaId { get; set; }

        /// <summary>
        /// Reads the owning review's FlowID on each access, so a review owner is required.
        /// </summary>
        public long DocFlowId => _ownerReview.FlowID;

        /// <summary>
        /// Null for a file with no receipt owner, otherwise that receipt's current Id.
        /// </summary>
        public long? ReceiptId
        {
            get
            {
                if (_ownerReceipt != null)
                    return _ownerReceipt.Id;
                else
                    return null;
            }
        }


        public Guid? Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Encrypted { get; set; }

        public bool Decrypted { get; set; }

        public Guid? SignedFile { get; set; }

        public long Size { get; set; }
        public string Parent_Id_File { get; set; }

        public string IdFileAsString
        {
            get
            {
                if (Id == null)
                    return string.Empty;
                else
                    return Id.Value.ToString();
            }
        }

        public string SignedFileAsString
        {
            get
            {
                if (SignedFile == null)
                    return string.Empty;
                else
                    return SignedFile.Value.ToString();
            }
        }
    }

    public class ReviewRepositoryInfo
    {
        public ReviewRepositoryInfo()
        {
            RepositoryType = null;
            Host = null;
            Path = null;
        }

        public int Port { get; set; }

        public string RepositoryType { get; set; }

        public string Host { get; set; }

        public string Path { get; set; }
    }
}
