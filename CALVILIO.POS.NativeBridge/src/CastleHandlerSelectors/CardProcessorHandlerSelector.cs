/*
 * Decides which registered implementation Windsor returns for the pinpad, card transaction
 * presenter and transaction reference provider services. When UseProcessor is false, the first
 * handler whose implementation name starts with Null wins. Otherwise, pinpads and reference
 * providers are matched to ProcessorType by name, and the presenter gets the first non-Null
 * implementation.
 */
using System;
using System.Linq;
using Castle.MicroKernel;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.CardProcessor;
using CALVILIO.POS.NativeBridge.Handlers.CardProcessor.UI;

namespace CALVILIO.POS.NativeBridge.CastleHandlerSelectors
{
    public class CardProcessorHandlerSelector : IHandlerSelector
    {
        private static readonly Type[] INTERESTING_TYPES = { typeof(IPinpad), typeof(ICardProcessorTransactionPresenter), typeof(ITransactionReferenceProvider) };

        public bool HasOpinionAbout(string key, Type service)
        {
            return INTERESTING_TYPES.Contains(service);
        }

        public bool UseProcessor { get; set; }

        public string ProcessorType { get; set; }

        public IHandler SelectHandler(string key, Type service, IHandler[] handlers)
        {
            if (service.IsIn(typeof(IPinpad), typeof(ITransactionReferenceProvider)))
            {
                if (!UseProcessor)
                    return handlers.FirstOrDefault(x => x.ComponentModel.Implementation.Name.StartsWith("Null"));
                // Case-insensitive substring match, so a ProcessorType of "xyz" picks a class
                // named XyzPinpad. First throws if no implementation name contains it.
                return handlers.First(x => x.ComponentModel.Implementation.Name.ToLower().Contains(ProcessorType.ToLower()));
            }

            if (!UseProcessor)
                return handlers.FirstOrDefault(x => x.ComponentModel.Implementation.Name.StartsWith("Null"));
            return handlers.First(x => !x.ComponentModel.Implementation.Name.StartsWith("Null"));
        }
    }
}
