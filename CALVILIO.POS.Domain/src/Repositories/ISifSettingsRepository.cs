/*
 * Declares storage for SIF settings: list, find by id, save and delete. It also checks whether
 * settings can be deleted, whether they are in use, whether VerifactuData uses them, and whether
 * several settings are in use.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ISifSettingsRepository
    {
        IList<SifSettings> GetAll();
        SifSettings FindById(Int32 id);
        void Save(SifSettings sifSettings);
        void Delete(SifSettings sifSettings);
        Boolean CanDelete(SifSettings sifSettings);
        /// <summary>
        /// IsInUse and IsInUseByVerifactuData both take only the Int32 id, while CanDelete takes
        /// the SifSettings entity.
        /// </summary>
        Boolean IsInUse(Int32 sifSettingsId);
        Boolean IsInUseByVerifactuData(Int32 sifSettingsId);
        Boolean HasSeveralSifSettingsInUse();
    }
}
