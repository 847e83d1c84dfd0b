/*
 * Applies scale-counter rules to a counter being edited. Each override adds NotificationMessageDTO
 * entries keyed by property name instead of throwing, so one DTO can collect several messages. The
 * counter number must be unique among the other counters and lie in 1–9. The key-table dimensions
 * must be positive with at most 999 keys per table. The scale count must be 1–9, and the total
 * across all counters must stay within the registered licenses.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Server.ScaleSystem.Impl {
    public class EpelsaScaleCounterValidator : ScaleCounterValidator {
        public EpelsaScaleCounterValidator(IScaleCounterRepository scaleCounterRepository, ILicenseManager licenseManager, IObjectPersister<ServerSettings> store)
            : base(scaleCounterRepository, licenseManager, store) {
        }

        /// <summary>
        /// Counters with the DTO's own Id are skipped, so saving an existing counter does not clash
        /// with itself. Because the second check is an else-if, the range message appears only when
        /// the number is unique.
        /// </summary>
        protected override void ValidateCounterNumber(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages, IEnumerable<ScaleCounter> scaleCounters) {
            if (scaleCounters.Any(n => n.Number == dto.CounterNumber && n.Id != dto.Id)) {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "CounterNumber",
                    MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_NUMBER_MUST_BE_UNIQUE)
                });
            }
            else if (dto.CounterNumber <= 0 || dto.CounterNumber > 9) {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "CounterNumber",
                    MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_NUMBER_MUST_BE_BETWEEN_1_AND_9)
                });
            }
        }

        /// <summary>
        /// The checks are independent, so several messages can be added for the same DTO.
        /// </summary>
        protected override void ValidateScaleKeys(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages) {
            if (dto.KeyTables <= 0) {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "KeyTables",
                    MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_KEY_TABLES_MUST_GREATER_THAN_ZERO),
                }
                );
            }
            if (dto.KeyTableColumns <= 0) {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "KeyTableColumns",
                    MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_KEY_TABLE_COLUMNS_MUST_GREATER_THAN_ZERO)
                }
                );
            }
            if (dto.KeyTableRows <= 0) {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "KeyTableRows",
                    MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_KEY_TABLE_ROWS_MUST_GREATER_THAN_ZERO)

                });
            }
            // The product is checked even when one factor already failed. For example, 40 columns
            // × 25 rows gives 1000, which flags both fields with the same message.
            if ((dto.KeyTableColumns * dto.KeyTableRows) > 999) {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "KeyTableColumns",
                    MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_KEY_TABLE_KEYS_MUST_BE_BETWEEN_1_AND_999)
                });
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "KeyTableRows",
                    MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_KEY_TABLE_KEYS_MUST_BE_BETWEEN_1_AND_999)
                });
            }
        }

        protected override void ValidateScaleCount(ScaleCounterForEditionDTO dto, ICollection<NotificationMessageDTO> messages, IEnumerable<ScaleCounter> scaleCounters, int registeredLicenses) {
            // This sums the scale counts of every other counter. With others totalling 5,
            // dto.ScaleCount 3 and 7 licenses, the total is 8 > 7, so the message reports 7 and 8.
            var currentTotalCounters = scaleCounters.Where(x => x.Id != dto.Id).Sum(x => x.ScaleCount);
            if (registeredLicenses < currentTotalCounters + dto.ScaleCount) {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "ScaleCount",
                    MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_SCALE_COUNT_MUST_NOT_EXCEED_MODULE_LICENSES, registeredLicenses, currentTotalCounters + dto.ScaleCount)
                });
            }
            // Checked independently of the license total, so both messages can appear together.
            if (dto.ScaleCount <= 0 || dto.ScaleCount > 9) {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "ScaleCount",
                    MessageText = Localize.Text(Res.Msg.MSG_SCALE_COUNTER_SCALE_COUNT_MUST_BE_BETWEEN_1_AND_9)
                });
            }
        }
    }
}
