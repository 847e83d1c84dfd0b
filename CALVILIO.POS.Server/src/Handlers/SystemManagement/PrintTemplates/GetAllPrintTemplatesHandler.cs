/*
 * Lists every print template of any kind, mapping each PrintTemplate to a list DTO inside a
 * transaction. The full array is built before commit and returned in the response's All property.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class GetAllPrintTemplatesHandler : AbstractMessageHandler<GetAllPrintTemplatesRequest>
{
    private readonly IPrintTemplateRepository templateRepository;
    private readonly IMapper<PrintTemplate, PrintTemplateInListDTO> mapper;
    public GetAllPrintTemplatesHandler(IPrintTemplateRepository templateRepository, IMapper<PrintTemplate, PrintTemplateInListDTO> mapper)
    {
        this.templateRepository = templateRepository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(GetAllPrintTemplatesRequest message)
    {
        using IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction();

        // Select is deferred, so at this point no template has been mapped yet. The mapping runs
        // only when the sequence is enumerated.
        IEnumerable<PrintTemplateInListDTO> templates = templateRepository.FindAll().Select<PrintTemplate, PrintTemplateInListDTO>(delegate(PrintTemplate template)
        {
            return mapper.Map(template);
        });

        // ToArray forces the query and every mapper call to run now, while the transaction is
        // still open, rather than after Commit when the response is serialized.
        var response = new GetAllPrintTemplatesResponse { All = templates.ToArray() };

        transaction.Commit();

        return response;
    }
}
