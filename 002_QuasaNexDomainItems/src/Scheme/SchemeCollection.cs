using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Scheme
{
    /// <summary>
    /// Коллекция схем
    /// </summary>
    public  class SchemeCollection:List<SchemeOne>
    {

    }
}
