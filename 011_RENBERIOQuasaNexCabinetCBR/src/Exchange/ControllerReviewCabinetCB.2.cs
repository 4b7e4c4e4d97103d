/*
 * Loads one flow's review through the factory the first time it is read and keeps it for later
 * reads. It exposes the review's receipts as a list that is never null, and saves the
 * confidentiality flag back under the same flow id.
 */
using QuasaNex.Domain.Items.CabinetCB;
using RalleRo.Data.Factories.CabinetCB;
using System.Collections.Generic;
using System.Linq;

namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    public class ControllerReviewCabinetCB
    {
        /// <summary>
        /// With the parameterless constructor this stays 0, and that 0 is the id used for loading
        /// and saving.
        /// </summary>
        private readonly long flowId;

        private ReviewCabinetCB _reviewCabinet;
        public ReviewCabinetCB reviewCabinetCB
        {
            get
            {
                // The cache is tested for null, so if the factory returns null the next read
                // queries it again.
                if (_reviewCabinet == null)
                {
                    _reviewCabinet = CabinetCbFlowFactory.DocReviewById(flowId);
                }
                return _reviewCabinet;
            }
        }

        public ControllerReviewCabinetCB(long flowId) : this()
        {
            this.flowId = flowId;
        }

        public ControllerReviewCabinetCB()
        {
            _reviewCabinet = null;
        }

        public bool HasReceipts
        {
            get
            {
                return reviewCabinetCB.Receipts != null && reviewCabinetCB.Receipts.Any();
            }
        }

        public IList<ReviewReceipt> Receipts
        {
            get
            {
                if (!HasReceipts)
                {
                    // A new empty list is built on each call, so anything a caller adds to it is
                    // not kept on the review.
                    return Enumerable.Empty<ReviewReceipt>().ToList();
                }
                return reviewCabinetCB.Receipts;
            }
        }

        public void saveConfidential(bool confident)
        {
            CabinetCbFlowFactory.SaveConfidential(flowId, confident);
        }

    }
}
