/*
 * Builds a two-part summary of what a scale counter would receive: the sale formats it accepts and
 * the ones it rejects. The counter is loaded by id. The data provider splits its formats into
 * valid and invalid ones. Each group then becomes one named, localized entry of text lines in the
 * response.
 */
using System.Linq;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.ScaleSystem;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters
{
  public class GetScaleCounterDataSummaryHandler : AutoCommitMessageHandler<GetScaleCounterDataSummaryRequest>
  {
    private readonly IScaleCounterRepository repository;
    private readonly IScaleSystemDataProvider dataProvider;

    public GetScaleCounterDataSummaryHandler(IScaleCounterRepository repository, IScaleSystemDataProvider dataProvider)
    {
      this.repository = repository;
      this.dataProvider = dataProvider;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(GetScaleCounterDataSummaryRequest request)
    {
      // The provider returns the valid formats and, through the out list, the rejected ones, so
      // one call builds both parts of the summary.
      var scaleCounter = repository.FindById(request.ScaleCounterId);
      // ToArray runs the query before invalidFormats is read below.
      var formats = dataProvider.GetSaleFormatsFor(scaleCounter, out var invalidFormats).ToArray();

      // The first entry lists each valid format as "Id / Name", so format 12 named Bread gives "12
      // / Bread". In the second entry, an InvalidPLU rejection uses the product-without-PLU
      // message, and any other rejection type uses the size-and-colour message.
      return new GetScaleCounterDataSummaryResponse
      {
        Summary = new[]
        {
          new EntitySummaryDTO { Name = Localize.Text(Res.Doc.DATA_PRODUCTS), Items = formats.Select(x => $"{x.Id} / {x.Name}").ToArray() },
          new EntitySummaryDTO { Name = Localize.Text(Res.Doc.DATA_ERRORS), Items = invalidFormats.Select(x => x.Type == InvalidFormatForScaleCounterType.InvalidPLU
            ? Localize.Text(Res.Msg.MSG_PRODUCT_WITHOUT_PLU, x.Format.Id, x.Format.Name) : Localize.Text(Res.Msg.MSG_PRODUCT_WITH_SIZE_AND_COLOR, x.Format.Id, x.Format.Name)).ToArray() }
        }
      };
    }
  }
}
