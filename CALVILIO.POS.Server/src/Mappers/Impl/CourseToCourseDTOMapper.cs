/*
 * Builds the kitchen view of an ordered course. It reduces the product and add-ins to their sale
 * format names and delegates the preparation order to the injected mapper.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CourseToCourseDTOMapper: IMapper<Course, CourseDTO>
{
    private readonly IMapper<PreparationOrder, PreparationOrderDTO> mapper;

    public CourseToCourseDTOMapper(IMapper<PreparationOrder, PreparationOrderDTO> mapper)
    {
        this.mapper = mapper;
    }

    public CourseDTO Map(Course source)
    {
        // Notes are split on both CR and LF, and empty pieces are dropped. For example, "a\r\nb"
        // splits into "a", "", "b" and becomes ["a","b"].
        var result = new CourseDTO
        {
            Addins = source.Addins.Select(x => x.SaleFormatName).ToArray(),
            Family = source.Family,
            Notes = source.Notes.Split(new[] {'\r', '\n'}).Where(x => !string.IsNullOrEmpty(x)).ToArray(),
            PreparationOrder = mapper.Map(source.PreparationOrder),
            Product = source.Product.SaleFormatName,
            Quantity = source.Quantity
        };

        return result;
    }
}
