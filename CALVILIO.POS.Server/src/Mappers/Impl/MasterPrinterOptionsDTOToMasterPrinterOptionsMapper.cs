/*
 * Converts a master printer options DTO into the domain object by copying its name and its five
 * include flags (bar, dessert, cold, kitchen and warm) one to one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class MasterPrinterOptionsDTOToMasterPrinterOptionsMapper : IMapper<MasterPrinterOptionsDTO, MasterPrinterOptions>
{
    public MasterPrinterOptions Map(MasterPrinterOptionsDTO source)
    {
        return new MasterPrinterOptions
        {
            Name = source.Name,
            IncludeBar = source.IncludeBar,
            IncludeDessert = source.IncludeDessert,
            IncludeCold = source.IncludeCold,
            IncludeKitchen = source.IncludeKitchen,
            IncludeWarm = source.IncludeWarm
        };
    }
}
