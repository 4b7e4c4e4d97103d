/*
 * Opens one document-flow record in a modal form chosen by its numeric source type, and reports
 * whether the user confirmed it. Each branch builds its form from the record id, shows it with
 * ShowDialog and turns the result into a bool.
 */
using QuasaNex.DossierForms;
using QuasaNex.Forms.Cabinet_CB;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.Sbis;
using QuasaNex.Forms.TaxCom;
using System.Windows.Forms;

namespace QuasaNex.Forms.FormHelper
{
    public class ViewDocumentHelper
    {
        /// <summary>
        /// Открытие формы документа по типу источника документооборота
        /// </summary>
        public static bool ShowDocForm(long docFlowId, short? type)
        {
            // The short? is compared with each enum value cast to short, so a null type matches no
            // branch and falls through to the final return.
            if (type == (short)SourceDocFlowType.Diadoc)
            {
                DiadocDocForm form = new DiadocDocForm(docFlowId, false);
                // True only for DialogResult.OK; closing or cancelling the form gives false.
                return form.ShowDialog() == DialogResult.OK;
            }
            else if (type == (short)SourceDocFlowType.ScanFlow)
            {
                DossierDocForm form = new DossierDocForm(docFlowId, false);
                return form.ShowDialog() == DialogResult.OK;
            }
            else if (type == (short)SourceDocFlowType.Sbis)
            {
                SbisDocForm form = new SbisDocForm(docFlowId);
                return form.ShowDialog() == DialogResult.OK;
            } else if (type == (short)SourceDocFlowType.Kias)
            {
                var form = new KiasDocForm(docFlowId, false);
                return form.ShowDialog() == DialogResult.OK;
            }
            else if (type == (short)SourceDocFlowType.ЭлектроннаяТаможня)
            {
                TaxComForm form = new TaxComForm(docFlowId);
                return form.ShowDialog() == DialogResult.OK;
            }
            else if (type == (short)SourceDocFlowType.КабинетКЦБРФ)
            {
                DocCardBankRossiiForm form = new DocCardBankRossiiForm(docFlowId);
                return form.ShowDialog() == DialogResult.OK;
            }

            // Reached for a null or unmatched type: no form opens, and callers cannot tell this
            // from a cancelled dialog.
            return false;
        }
    }
}
