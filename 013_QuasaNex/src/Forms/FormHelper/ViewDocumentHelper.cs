/*
 * Opens a modal document card for one document flow record, choosing the form class from a numeric
 * type code. Each branch builds its form from the same id, shows it with ShowDialog and reports
 * whether the user closed it with OK.
 */
using QuasaNex.Core;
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
        /// Returns true only when a form was shown and closed with DialogResult.OK. A null type
        /// matches no case and falls to the default.
        /// </summary>
        public static bool ShowDocForm(long docFlowId, short? type)
        {
            switch (type)
            {
                case 1:
                    {
                        DiadocDocForm form = new DiadocDocForm(docFlowId, false);
                        return form.ShowDialog() == DialogResult.OK; 
                    }
                case 0:
                    {
                        DossierDocForm form = new DossierDocForm(docFlowId, false);
                        return form.ShowDialog() == DialogResult.OK;
                    }
                case 3:
                    {
                        SbisDocForm form = new SbisDocForm(docFlowId);
                        return form.ShowDialog() == DialogResult.OK;
                    }
                case 100:
                    {
                        KiasDocForm form = new KiasDocForm(docFlowId, false);
                        return form.ShowDialog() == DialogResult.OK;
                    }
                case 5:
                    {
                        TaxComForm form = new TaxComForm(docFlowId);
                        return form.ShowDialog() == DialogResult.OK;
                    }
                case 200:
                    {
                        DocCardBankRossiiForm form = new DocCardBankRossiiForm(docFlowId);
                        return form.ShowDialog() == DialogResult.OK;
                    }
                case 2:
                    {
                        // Type 2 opens its form only when ApplicationProperty.IsDebug is set.
                        // Otherwise it returns false without showing anything.
                        if (ApplicationProperty.IsDebug)
                        {

                            KonturExternDocForm form = new KonturExternDocForm(docFlowId, false);
                            return form.ShowDialog() == DialogResult.OK;
                        }
                        return false;
                    }
                // Any unlisted code, including null, returns false with no form shown, so callers
                // see the same result as a cancelled dialog.
                default:return false;
            }
        }
    }
}
