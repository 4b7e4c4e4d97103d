/*
 * Lists three XML document kinds with fixed numeric values 0 to 2.
 */
namespace DiadocSenderThree.Transfer
{
	public enum XmlKind
{
	InvoiceUpd				= 0,

		
	InvoiceUpdCorrect	= 1,

	
	Torg12				= 2	
}
}
