/*
 * Builds a text preview of a printed menu without printing it. PrintMenuHandler's static builder
 * turns the request's menu groups into print lines. The menu printing service receives those lines
 * with the menu name and returns the preview text. That text is then wrapped in a preview DTO
 * fixed to the ESC/POS template type.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.Printing;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue {
  public class GetPrintMenuPreviewHandler : AutoCommitMessageHandler<GetPrintMenuPreviewRequest> {
    private readonly IMenuPrintingService menuPrintingService;
    private readonly IProductRepository productRepository;
    private readonly ICategoryRepository categoryRepository;
    private readonly IDisplayOrderService displayOrderService;

    public GetPrintMenuPreviewHandler(IMenuPrintingService menuPrintingService,
      IProductRepository productRepository, ICategoryRepository categoryRepository,
      IDisplayOrderService displayOrderService, IMapper<PrintPreview, PrintPreviewDTO> mapper) {
      this.menuPrintingService = menuPrintingService;
      this.productRepository = productRepository;
      this.categoryRepository = categoryRepository;
      this.displayOrderService = displayOrderService;
    }

    protected override AbstractMessage Process(GetPrintMenuPreviewRequest request) {
      // The lines come from the builder that PrintMenuHandler exposes, so preview lines and
      // printed lines are produced by the same code. The builder is given the category and product
      // repositories and the display order service.
      MenuPrintDataLine[] menuPrintDataLines = PrintMenuHandler.BuildMenuPrintDataLines(request.Menu.MenuGroups, categoryRepository, displayOrderService, productRepository);
      var menuPreviewText = menuPrintingService.GetPrintMenuPreview(new MenuPrintData(request.Menu.MenuName, menuPrintDataLines));
      return new GetPrintMenuPreviewResponse {
        Preview = BuildPrintPreview(menuPreviewText)
      };
    }

    /// <summary>
    /// The preview is plain text, so the DTO always declares 48 ESC/POS columns and an empty RDL
    /// image array. The column count is a constant here and does not depend on the request.
    /// </summary>
    private static PrintPreviewDTO BuildPrintPreview(String printPreviewString) {
      return new PrintPreviewDTO {
        EscPosNumberOfColumns = 48,
        EscPosPreview = printPreviewString,
        RdlBase64Images = Array.Empty<String>(),
        TemplateType = PrintTemplateType.EscPos
      };
    }
  }
}
