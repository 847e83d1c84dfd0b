/*
 * Stores a serie from the edit form and audits it. GetSerie builds a new Serie when the DTO's Id
 * is 0, otherwise it loads the existing one, and then copies the editable fields onto it. Process
 * adds the result to the repository and then registers an audit event with the DTO's text and
 * details.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using static CALVILIO.POS.Server.Services.Audit;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Series
{
  public class SaveSerieHandler : AutoCommitMessageHandler<SaveSerieRequest>
  {
    private readonly IAuditEventDAO auditory;
    private readonly ISerieRepository repository;

    public SaveSerieHandler(IAuditEventDAO auditory, ISerieRepository repository)
    {
      this.auditory = auditory;
      this.repository = repository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(SaveSerieRequest request)
    {
      var serie = GetSerie(request.Data);

      // Add is called for new and loaded series alike.
      repository.Add(serie);

      auditory.Register(Event(AuditEventType.Serie_Save, request)
      .Text(Res.Msg.MSG_SERIE_SAVED, String(request.Data))
      .Details(Details(request.Data)));

      return new SaveSerieResponse();
    }

    private Serie GetSerie(SerieForEditionDTO dto)
    {
      // The constructor's BasicInvoice type does not last, because the lines below overwrite it
      // with the DTO's Type.
      var serie = dto.Id == 0 ? new Serie(DocumentType.BasicInvoice, dto.Name) : repository.FindById(dto.Id);

      // The name is stored trimmed, which matches the trimmed input that ValidateSerieHandler
      // compares.
      serie.Name = dto.Name.Trim();
      serie.DocumentType = dto.Type;
      // The DTO carries the next number to issue, while the entity keeps the last one used. For
      // example, NewNextNumber 5 stores LastNumber 4, and NewNextNumber 1 stores 0.
      serie.LastNumber = dto.NewNextNumber - 1;

      return serie;
    }
  }
}
