/*
 * Reports whether a kitchen print template is still in use before it is removed. It loads every
 * workplace and every POS, and sets CanBeDeleted to true only when none of them points at the
 * requested template id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenPrintTemplates
{
    /// <summary>
    /// Validates if kitchen print templates can be deleted
    /// </summary>
    public class CanDeleteKitchenPrintTemplateHandler : AutoCommitMessageHandler<CanDeleteKitchenPrintTemplateRequest>
    {
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IPosRepository posRepository;
        public CanDeleteKitchenPrintTemplateHandler(IWorkplaceRepository workplaceRepository, IPosRepository posRepository) 
        {
            this.workplaceRepository = workplaceRepository;
            this.posRepository = posRepository;
        }
        protected override AbstractMessage Process(CanDeleteKitchenPrintTemplateRequest request)
        {
            var allWorkplaces = workplaceRepository.FindAll();
            var allPosList = posRepository.FindAll();

            // Both conditions must hold. A workplace blocks deletion when its own template has the
            // id. A POS blocks it when any of its kitchen printers does; a null printer, or a
            // printer with no template, is passed over by the null-conditional chain. With no
            // workplaces and no POS, All returns true.
            return new CanDeleteKitchenPrintTemplateResponse { 
                CanBeDeleted = allWorkplaces.All(x => x.KitchenPrintTemplate.Id != request.Id) && 
                allPosList.All(x => x.KitchenPrinters.All(p => p?.KitchenPrintTemplate?.Id != request.Id)) 
            };
        }
    }
}
