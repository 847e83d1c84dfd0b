/*
 * Dibal-specific validation rules for editing a scale counter. The base validator supplies the
 * repository, license manager and settings and calls these hooks. Counter-number and scale-key
 * checks are turned off for Dibal by empty overrides, and the scale-count check compares the total
 * licenses needed against the registered count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Server.ScaleSystem.Impl
{
    public class DibalScaleCounterValidator : ScaleCounterValidator
    {
        public DibalScaleCounterValidator(IScaleCounterRepository scaleCounterRepository, 
                                          ILicenseManager licenseManager, 
                                          IObjectPersister<ServerSettings> store) 
            : base(scaleCounterRepository, licenseManager, store) { }

        protected override void ValidateCounterNumber(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages, IEnumerable<ScaleCounter> scaleCounters) { }
        protected override void ValidateScaleKeys(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages) { }

        /// <summary>
        /// Each counter needs its ScaleCount plus one licenses. The edited counter is left out of
        /// the stored set by Id so it is not counted twice. For example, others with ScaleCount 2
        /// and 0 need 3 + 1 = 4, and an edited counter with ScaleCount 1 brings the total to 4 + 2
        /// = 6. With 5 registered licenses, a message on ScaleCount is added showing 5 and 6.
        /// </summary>
        protected override void ValidateScaleCount(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages, IEnumerable<ScaleCounter> scaleCounters, Int32 registeredLicenses)
        {
            var currentScaleCounts = scaleCounters.Where(x => x.Id != dto.Id).Sum(x => x.ScaleCount + 1);
            var availableLicensesCount = currentScaleCounts + dto.ScaleCount + 1;
            if (registeredLicenses < availableLicensesCount)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "ScaleCount",
                    MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_DIBAL_SCALE_COUNT_MUST_NOT_EXCEED_MODULE_LICENSES, registeredLicenses, availableLicensesCount)
                });
            }
        }
    }
}
