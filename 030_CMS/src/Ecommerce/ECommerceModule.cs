using CMS;
using CMS.CMSEcommerce;
using CMS.Core;
using CMS.DataEngine;
using CMS.Ecommerce;
using CMS.GlobalHelper;

[assembly: RegisterModule(typeof(ECommerceModule))]

namespace CMS.Ecommerce
{
    /// <summary>
    /// The "CMS.Ecommerce" module: the commands other parts call through ModuleCommands.ECommerce*.
    /// </summary>
    internal class ECommerceModule : Module
    {
        public ECommerceModule()
            : base(new ModuleMetadata(ModuleName.ECOMMERCE))
        {
        }


        /// <summary>
        /// Registers GetMainCurrency (the site's main currency: the store's one) and RecalculateValuesCleanup
        /// (the flags of CurrencyInfoProvider.RecalculateValuesCleanup, "T"/"F" strings, from a web farm task).
        /// </summary>
        protected override void RegisterCommands()
        {
            base.RegisterCommands();
            RegisterCommand("GetMainCurrency", p => CurrencyInfoProvider.GetMainCurrency());
            RegisterCommand("RecalculateValuesCleanup", p =>
            {
                CurrencyInfoProvider.RecalculateValuesCleanup(Flag(p, 0), Flag(p, 1), Flag(p, 2), Flag(p, 3), Flag(p, 4), Flag(p, 5), Flag(p, 6));
                return null;
            });
        }


        private static bool Flag(object[] parameters, int index)
        {
            return (parameters.Length > index) && (ValidationHelper.GetString(parameters[index], "") == "T");
        }
    }
}
