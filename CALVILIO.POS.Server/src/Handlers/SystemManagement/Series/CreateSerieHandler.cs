/*
 * Builds the blank edit form for a new serie by mapping an unsaved Serie into the edition DTO. The
 * Serie has type BasicInvoice and a fixed default name. No repository is read.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Series
{
  public class CreateSerieHandler : AutoCommitMessageHandler<CreateSerieRequest>
  {
    private readonly IMapper<Serie, SerieForEditionDTO> mapper;

    public CreateSerieHandler(IMapper<Serie, SerieForEditionDTO> mapper)
    {
      this.mapper = mapper;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(CreateSerieRequest request)
    {
      var serie = new Serie(DocumentType.BasicInvoice, "Nueva Serie");
      var serieResponse = mapper.Map(serie);
      return new CreateSerieResponse { Data = serieResponse };
    }
  }
}
