/*
 * Gives a product its system of measurement by Id and name, with all its units in one array that
 * starts empty.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SystemOfMeasurementForProductDTO : IWithIdentity
{
    public SystemOfMeasurementForProductDTO()
    {
        Id = 0;
        Name = string.Empty;
        Units=[];
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public UnitOfMeasurementDTO[] Units
    {
        get;
        set;
    }

}
