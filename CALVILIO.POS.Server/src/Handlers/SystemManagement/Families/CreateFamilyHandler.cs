/*
 * Answers a request to create a family by mapping a freshly constructed domain Family into a
 * FamilyForEditionDTO, so the client gets a form carrying whatever defaults a new Family has;
 * nothing is stored.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Families
{
    public class CreateFamilyHandler : AutoCommitMessageHandler<CreateFamilyRequest>
    {
        private readonly IMapper<Domain.Catalogue.Family, FamilyForEditionDTO> mapper;

        public CreateFamilyHandler(IMapper<Domain.Catalogue.Family, FamilyForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        /// <summary>
        /// The request's own fields are not read, so every call yields the same blank family.
        /// </summary>
        protected override AbstractMessage Process(CreateFamilyRequest request)
        {
            var family = mapper.Map(new Domain.Catalogue.Family());

            return new CreateFamilyResponse()
            {
                Data = family
            };
        }
    }
}
