/*
 * Builds the edit form for a coupon print template. Each element is dispatched to the text or
 * image mapper by its runtime type, and the form includes the printers currently installed.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;
using CALVILIO.POS.Infrastructure.Printing;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CouponPrintTemplateToCouponPrintTemplateForEditionDTOMapper :
    IMapper<CouponPrintTemplate, CouponPrintTemplateForEditionDTO>
{
    /// <summary>
    /// Element mappers used by GetTemplateElements, one for each supported element class.
    /// </summary>
    private readonly IMapper<TextElement, TemplateElementDTO> textElementMapper;
    private readonly IMapper<ImageElement, TemplateElementDTO> imageElementMapper;
    /// <summary>
    /// Supplies the installed printer list for the form.
    /// </summary>
    private readonly IPrinterManager printerManager;

    public CouponPrintTemplateToCouponPrintTemplateForEditionDTOMapper(
        IMapper<TextElement, TemplateElementDTO> textElementMapper,
        IMapper<ImageElement, TemplateElementDTO> imageElementMapper,
        IPrinterManager printerManager)
    {
        this.textElementMapper = textElementMapper;
        this.imageElementMapper = imageElementMapper;
        this.printerManager = printerManager;
    }

    public CouponPrintTemplateForEditionDTO Map(CouponPrintTemplate source)
    {
        return new CouponPrintTemplateForEditionDTO
        {
            Id = source.Id,
            Name = source.Name,
            NumberOfColumns = source.NumberOfColumns,
            Elements = GetTemplateElements(source.Elements),
            InstalledPrinters = printerManager.GetInstalledPrinters()
        };
    }

    /// <summary>
    /// Keeps the template's element order. A text element goes to the text mapper and an image
    /// element to the image mapper.
    /// </summary>
    private TemplateElementDTO[] GetTemplateElements(IEnumerable<ITemplateElement> elements)
    {
        var result = new List<TemplateElementDTO>();
        foreach (var element in elements)
        {
            if (element is TextElement text)
            {
                result.Add(textElementMapper.Map(text));
            }
            else if (element is ImageElement image)
            {
                result.Add(imageElementMapper.Map(image));
            }
            else
            {
                // An element of any other class makes the whole mapping fail instead of being
                // silently dropped.
                throw new ArgumentException($"No se esperaban elementos del tipo {element.GetType()}");
            }
        }

        return result.ToArray();
    }

}
