/*
 * Declares a public class whose only member is an empty parameterless constructor.
 */
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Documents.Types;
using DiadocApiAction.ApiCommand;
using QuasaNex.Domain;
using System.Windows.Forms;

namespace DiadocSenderThree
{
    public class Classes
    {
        public Classes()
        {
        }
    }
}
