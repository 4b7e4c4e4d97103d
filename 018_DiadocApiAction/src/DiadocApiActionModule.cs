using System.Windows.Forms;
using Diadoc.Api;
using Diadoc.Api.Cryptography;
using QuasaNex.Core;
using QuasaNex.Interface;
using Autofac;

namespace DiadocApiAction
{
    /// <summary>
    /// Описание класса DiadocApiActionModule: Module; в пространстве DiadocApiAction;
    /// </summary>
    public class DiadocApiActionModule: Module
    {
        /// <summary>
        /// Описание метода Load класса DiadocApiActionModule;
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // A new TesterDiadocApi is created for every resolution of ITesterDiadocApi, because
            // Autofac's default lifetime is per dependency.
            builder.RegisterType<TesterDiadocApi>().As<ITesterDiadocApi>();
        }
    }
}
