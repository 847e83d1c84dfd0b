/*
 * Returns every kitchen print template as a list DTO. FindAll results are mapped one by one and
 * materialized with ToArray inside Process, so the response holds a finished array rather than a
 * deferred query. With no templates stored, the array is empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenPrintTemplates
{
    public class GetAllKitchenPrintTemplateHandler : AutoCommitMessageHandler<GetAllKitchenPrintTemplateRequest>
    {
        #region Private Fields

        private readonly IKitchenPrintTemplateRepository repository;
        private readonly IMapper<KitchenPrintTemplate, KitchenPrintTemplateInListDTO> mapper;

        #endregion

        #region Public Methods & Operators

        public GetAllKitchenPrintTemplateHandler(
            IKitchenPrintTemplateRepository repository,
            IMapper<KitchenPrintTemplate, KitchenPrintTemplateInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        #endregion

        #region Protected Methods

        protected override AbstractMessage Process(GetAllKitchenPrintTemplateRequest request)
        {
            // Only list DTOs, not KitchenPrintTemplate entities, go into the response.
            return new GetAllKitchenPrintTemplateResponse
            {
                All = repository.FindAll()
                                .Select(x => mapper.Map(x))
                                .ToArray(),
            };
        }

        #endregion
    }
}
