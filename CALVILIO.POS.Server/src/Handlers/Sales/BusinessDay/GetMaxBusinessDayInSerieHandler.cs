/*
 * Finds the latest business day already used in the series that a POS employs for a given document
 * type. The POS's WebAdmin series provider chooses the series. The series repository then returns
 * the maximum business day recorded under that series name.
 */
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Sales.BusinessDay
{

    public class GetMaxBusinessDayInSerieHandler :AutoCommitMessageHandler<GetMaxBusinessDayInSerieRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly ISerieRepository serieRepository;

        public GetMaxBusinessDayInSerieHandler(IPosRepository posRepository, ISerieRepository serieRepository)
        {
            this.posRepository = posRepository;
            this.serieRepository = serieRepository;
        }

        protected override AbstractMessage Process(GetMaxBusinessDayInSerieRequest request)
        {
            var pos = posRepository.FindById(request.PosId);
            // A missing POS is reported as a deleted document with a localized DomainException, so
            // no series lookup is attempted.
            if (pos == null)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_POS_DOCUMENT_HAS_BEEN_DELETED));
            }

            // The series comes from the WebAdmin origin, so the result reflects that origin's
            // series for the requested document type.
            Serie serie = pos.GetSerieProvider(SerieOrigin.WebAdmin).GetSerie(request.DocumentType, false);

            System.DateTime maxBusinessDay = serieRepository.GetMaxExistingBusinessDay(serie.Name);

            return new GetMaxBusinessDayInSerieResponse()
            {
                MaxBusinessDay = maxBusinessDay
            };
        }

    }
}
