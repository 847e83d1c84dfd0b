/*
 * Carries a system of measurement for editing: a name, a base unit given as plain text, and an
 * array of additional UnitOfMeasurementDTO entries that starts empty.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SystemOfMeasurementForEditionDTO : IWithIdentity
{
    public SystemOfMeasurementForEditionDTO()
    {
        Id = 0;
        Name = string.Empty;
        BaseUnit = string.Empty;
        AdditionalUnits = [];
    }
    public int Id { get; set; }
    public string Name { get; set; }
    public string BaseUnit
    {
        get;
        set;
    }
    public UnitOfMeasurementDTO[] AdditionalUnits
    {
        get;
        set;
    }
}
