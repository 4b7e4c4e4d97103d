/*
 * Holds a static array of KIAS document type names, with one entry.
 */
using RalleRo.Data.Factories.FactFlows;
using QuasaNex.Core;
using QuasaNex.Interface;

namespace QuasaNex.Forms.KiasForm.Card
{
    public class KiasOuterData
  {
    public static string[] KiasTypes = new string[] { "Страховой акт"};
  }
}
