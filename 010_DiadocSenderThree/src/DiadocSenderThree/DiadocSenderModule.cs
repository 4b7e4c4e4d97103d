using Autofac;

namespace DiadocSenderThree
{
    /// <summary>
    /// Autofac module of the sending part, registered by the programs next to DiadocApiActionModule. The part's
    /// classes are made directly by their callers, so it registers no service.
    /// </summary>
    public class DiadocSenderModule : Module
    {
    }
}
