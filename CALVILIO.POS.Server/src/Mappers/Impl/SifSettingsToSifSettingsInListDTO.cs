/*
 * Reduces SifSettings to a list row with id, Cif and fiscal name, leaving out the certificate,
 * password and schedule.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SifSettingsToSifSettingsInListDTO : IMapper<SifSettings, SifSettingsInListDTO>
    {
        public SifSettingsInListDTO Map(SifSettings source)
        {
            return new SifSettingsInListDTO
            {
                Id = source.Id,
                Cif = source.Cif,
                FiscalName = source.FiscalName
            };
        }
    }
}
