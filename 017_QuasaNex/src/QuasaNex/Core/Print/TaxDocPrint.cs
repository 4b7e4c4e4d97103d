/*
 * Drives a registered COM print component through late binding. EnadledComObject reports whether
 * the component can be created. PreviewFile creates it, points it at the TGD folder beside the
 * executable, passes the recipient tax authority name and opens a preview of the file.
 */
using System;

namespace QuasaNex.Core.Print
{
    public class TaxDocPrint
    {
        public static bool EnadledComObject()
        {
            try
            {
                // Passing true makes an unregistered ProgID throw, which the catch turns into
                // false.
                dynamic printObj = Activator.CreateInstance(Type.GetTypeFromProgID("TAXDOCPrt.TAXDOCPrint", true));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool PreviewFile(string taxName, string fName)
        {
            try
            {
                dynamic printObj = Activator.CreateInstance(Type.GetTypeFromProgID("TAXDOCPrt.TAXDOCPrint", true));

                printObj.PrintTiffFolder = System.Windows.Forms.Application.StartupPath + "\\TGD";

                printObj.SetPrintTiffParam("Наименование налогового органа-получателя", taxName);
                printObj.PreviewFile(fName, 0);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
