/*
 * Picks the implementation Windsor returns for the cash control device, its presenters and
 * ICashControlService. The choice is driven by UseCashControl and CashControlType, which callers
 * can set but not read back. The device is matched to CashControlType by name. Every other listed
 * service gets its first non-Null implementation when cash control is on, and its Null-prefixed
 * one when it is off.
 */
using System;
using System.Linq;
using Castle.MicroKernel;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;

namespace CALVILIO.POS.NativeBridge.CastleHandlerSelectors
{
    public class CashControlHandlerSelector : IHandlerSelector
    {
        private static readonly Type[] InterestingTypes = new[] { 
            typeof(ICashControl), 
            typeof(IGiveChangeFromCashControlPresenter), 
            typeof(ICashControlTransactionPresenter),
            typeof(ICashControlOperationsPresenter),
            typeof(ICloseDayFromCashControlPresenter),
            typeof(ICashControlService)
        };

        public bool UseCashControl { private get; set; }

        public string CashControlType { private get; set; }


        public bool HasOpinionAbout(string key, Type service)
        {
            return InterestingTypes.Contains(service);
        }

        public IHandler SelectHandler(string key, Type service, IHandler[] handlers)
        {
            if (service == typeof(ICashControl))
            {
                // No Null device implementation exists, so resolving ICashControl with cash
                // control off is asserted against. The message points callers to
                // ICashControlService, which does have a Null implementation.
                Check.Assert(UseCashControl, "Si no se usa CashControl, no se debería estar resolviendo un ICashControl porque no existe un NullCashControl. Todo el acceso debería quedar encapsulado en ICashControlService, que sí que tiene una implementación Null.");
                // Case-insensitive substring match of CashControlType against implementation
                // names. First throws when nothing matches.
                return handlers.First(x => x.ComponentModel.Implementation.Name.ToLower().Contains(CashControlType.ToLower()));                
            }

            if (UseCashControl)
                return handlers.First(x => !x.ComponentModel.Implementation.Name.StartsWith("Null"));

            // FirstOrDefault yields null when no Null-prefixed handler exists for the service.
            return handlers.FirstOrDefault(x => x.ComponentModel.Implementation.Name.StartsWith("Null"));
        }
    }
}
