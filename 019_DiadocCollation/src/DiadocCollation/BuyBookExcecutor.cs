// ReSharper disable InconsistentNaming

namespace DiadocCollation {
	/// <summary>
	/// Adds nothing to ExcelExecutor and hands the arguments straight to its constructor.
	/// </summary>
	public class BuyBookExcecutor : ExcelExecutor {
		public BuyBookExcecutor(BookCollationArgs args) :
			base(args) {
		}
	}
}
