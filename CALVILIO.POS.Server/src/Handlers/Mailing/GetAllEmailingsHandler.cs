/*
 * Returns every stored emailing as a list DTO by mapping the repository's full set one by one into
 * the response's All array. It follows the same pattern as the email-account list handler, with no
 * filtering or paging.
 */
using System.Linq;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for <see cref="Emailing"/> entities.
    /// </summary>
    public class GetAllEmailingsHandler : AutoCommitMessageHandler<GetAllEmailingsRequest>
    {
        private readonly IEmailingRepository repository = null;
        /// <summary>
        /// Converts one emailing into its list form; it is invoked once for each stored emailing.
        /// </summary>
        private readonly IMapper<Emailing, Bus.Mailing.DTOs.EmailingInListDTO> mapper = null;

        /// <summary>
        /// Base constructor for GetAllEmailing handlers.
        /// </summary>
        /// <param name="repository">Emailing repository.</param>
        /// <param name="mapper">Mapper.</param>
        public GetAllEmailingsHandler(IEmailingRepository repository, IMapper<Emailing, Bus.Mailing.DTOs.EmailingInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(GetAllEmailingsRequest request)
        {

            // ToArray runs the mapper for each emailing before the response leaves Process, in
            // repository order; with no emailings stored, All is an empty array.
            GetAllEmailingsResponse response = new GetAllEmailingsResponse() { All = this.repository.FindAll().Select(x => this.mapper.Map(x)).ToArray() };
            
            return response;
        }
    }
}
