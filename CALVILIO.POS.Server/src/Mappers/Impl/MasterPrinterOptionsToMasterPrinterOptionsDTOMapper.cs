/*
 * Does the reverse of the DTO-to-domain printer options mapper, copying the same name and five
 * include flags into a new DTO, so a round trip keeps every field.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class MasterPrinterOptionsToMasterPrinterOptionsDTOMapper : IMapper<MasterPrinterOptions, MasterPrinterOptionsDTO>
{
    public MasterPrinterOptionsDTO Map(MasterPrinterOptions source)
    {
        return new MasterPrinterOptionsDTO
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
