/*
 * Turns an edited coupon print template back into the domain entity. Id 0 creates a new template;
 * any other id updates the stored one in place, and its element list is rebuilt from the submitted
 * items.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CouponPrintTemplateForEditionDTOToCouponPrintTemplateMapper : IMapper<CouponPrintTemplateForEditionDTO, CouponPrintTemplate>
{
    private readonly ICouponPrintTemplateRepository repository;

    public CouponPrintTemplateForEditionDTOToCouponPrintTemplateMapper(ICouponPrintTemplateRepository repository)
    {
        this.repository = repository;
    }

    public CouponPrintTemplate Map(CouponPrintTemplateForEditionDTO source)
    {
        // Id 0 marks a template not yet saved. For any other id the persisted entity is loaded, so
        // the edits below apply to that instance.
        var result = source.Id == 0 ? new CouponPrintTemplate() : repository.FindById(source.Id);
        result.Name = source.Name;
        result.NumberOfColumns = source.NumberOfColumns;
        // Clearing first makes the submitted list replace the old elements entirely and keeps the
        // submitted order.
        result.Elements.Clear();
        foreach (var element in source.Elements)
        {
            result.Elements.Add(GetElement(element));
        }

        return result;
    }

    /// <summary>
    /// Picks the concrete element class from the DTO's type tag. Image elements take only the image
    /// data; text elements take the text and its four format flags.
    /// </summary>
    private static ITemplateElement GetElement(TemplateElementDTO element)
    {
        switch (element.Type)
        {
            case TemplateElementType.Image:
                return new ImageElement
                {
                    ImageData = element.ImageData,
                };
            case TemplateElementType.Text:
                return new TextElement
                {
                    Format = new TextFormat
                    {
                        Bold = element.Bold,
                        DoubleHeight = element.DoubleHeight,
                        DoubleWidth = element.DoubleWidth,
                        Underlined = element.Underlined
                    },
                    Text = element.Text
                };
            default:
                // Any other type tag stops the whole mapping with an exception, so no partly
                // rebuilt template is returned.
                throw new ArgumentException($"No se esperaba un elemento del tipo {element.Type}");
        }
    }
}
