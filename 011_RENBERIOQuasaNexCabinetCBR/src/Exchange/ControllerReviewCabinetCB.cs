/*
 * Wraps one review record, identified by a flow id, that is fetched from the cabinet factory on
 * first use and cached for later property reads. Receipts returns an empty list rather than null
 * when there are none. The confidential flag is written straight through the factory by flow id.
 */
using RalleRo.Data.Factories.CabinetCB;
using QuasaNex.Domain.Items.CabinetCB;
using System.Collections.Generic;
using System.Linq;

namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    public class ControllerReviewCabinetCB
    {
        private readonly long flowId;
        private ReviewCabinetCB _reviewCabinet = null;

        public ControllerReviewCabinetCB(long flowId)
            : this()
        {
            this.flowId = flowId;
        }

        public ControllerReviewCabinetCB()
        {
            _reviewCabinet = null;
        }
        public ReviewCabinetCB reviewCabinetCB
        {
            get
            {
                // A null result is not cached, so the next access queries the factory again.
                if (_reviewCabinet == null)
                {
                    _reviewCabinet = CabinetCbFlowFactory.DocReviewById(flowId);
                }
                return _reviewCabinet;
            }
        }

        public bool HasReceipts
        {
            get
            {
                return reviewCabinetCB.Receipts != null ? reviewCabinetCB.Receipts.Any() : false;
            }
        }

        public IList<ReviewReceipt> Receipts
        {
            get
            {
                // Returns a fresh empty list when the review's receipt list is null or empty, so
                // callers can enumerate without a null check.
                if (!HasReceipts)
                {
                    IList<ReviewReceipt> result = Enumerable.Empty<ReviewReceipt>().ToList();
                    return result;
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
