/*
 * Saves a system of measurement received as an edition DTO. Handle opens a transaction, has
 * GetSystemOfMeasurement turn the DTO into an entity, saves it, registers an audit event and
 * commits. GetSystemOfMeasurement loads or creates the system and reconciles its additional units
 * against the DTO, then orders them as the DTO lists them. A DomainException thrown there leaves
 * Commit unreached.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SystemsOfMeasurement
{
    public class SaveSystemOfMeasurementHandler : AbstractMessageHandler<SaveSystemOfMeasurementRequest>
    {
        private readonly ISystemOfMeasurementRepository repository;
        private readonly IAuditEventDAO auditory;

        public SaveSystemOfMeasurementHandler(ISystemOfMeasurementRepository repository,
            IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        public override AbstractMessage Handle(SaveSystemOfMeasurementRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                SystemOfMeasurement systemOfMeasurementToSave = GetSystemOfMeasurement(message.Data);
                repository.Save(systemOfMeasurementToSave);

                // The audit event is registered after Save and before Commit, so it belongs to the
                // same transaction as the change.
                auditory.Register(Audit.Event(AuditEventType.SystemOfMeasurement_Save, message)
                    .Text(Msg.MSG_SYSTEM_OF_MEASUREMENT_SAVED, Audit.String(systemOfMeasurementToSave))
                    .Details(Audit.Details(systemOfMeasurementToSave)));

                transaction.Commit();
                return new SaveSystemOfMeasurementResponse();
            }
        }

        private SystemOfMeasurement GetSystemOfMeasurement(SystemOfMeasurementForEditionDTO dto)
        {
            // When FindById returns null, a new system is created with a base unit named
            // dto.BaseUnit. The name assignments below run in both cases.
            SystemOfMeasurement systemOfMeasurement = repository.FindById(dto.Id) ??
                new SystemOfMeasurement(dto.Name, UnitOfMeasurement.Base(dto.BaseUnit));

            systemOfMeasurement.Name = dto.Name;
            systemOfMeasurement.BaseUnit.Name = dto.BaseUnit;

            // This list starts as all current additional units and ends as the full set to store.
            // Units missing from the DTO are taken out and units with Id 0 are appended.
            var unitsToRemove = systemOfMeasurement.GetAdditionalUnits().ToList();

            // The loop runs over a copy because the list itself is changed inside it.
            foreach (var unit in unitsToRemove.ToList())
            {
                var mappedUnit = dto.AdditionalUnits.SingleOrDefault(x => x.Id == unit.Id);

                if (mappedUnit == null)
                {
                    if (!repository.UnitCanBeDeleted(unit.Id))
                    {
                        throw new DomainException(Localize.Text(Msg.MSG_CANNOT_DELETE_UNIT_OF_MEASUREMENT_BECAUSE_IT_HAS_USES, unit.Name));
                    }
                    unitsToRemove.Remove(unit);
                }
                else
                {
                    // Renaming is always allowed, but a changed factor is refused once the unit is
                    // used in movements.
                    if (unit.UnitToBaseFactor != mappedUnit.UnitToBaseFactor && repository.UnitIsUsedInMovements(unit.Id))
                    {
                        throw new DomainException(Localize.Text(Msg.MSG_CANNOT_UPDATE_UNIT_OF_MEASUREMENT_BECAUSE_IT_IS_USED_IN_MOVEMENTS, unit.Name));
                    }

                    unit.Name = mappedUnit.Name;
                    unit.UnitToBaseFactor = mappedUnit.UnitToBaseFactor;
                }
            }

            foreach (var unit in dto.AdditionalUnits.Where(x => x.Id == 0))
            {
                unitsToRemove.Add(UnitOfMeasurement.Additional(unit.Name, unit.UnitToBaseFactor));
            }

            var orderedNames = dto.AdditionalUnits.Select(x => x.Name).ToArray();
            // Units are sorted by the position of their name in the DTO, so DTO names [Box, Pack]
            // put Box first. A name not in the array gets -1 and sorts ahead of the rest.
            systemOfMeasurement.SetAdditionalUnits(unitsToRemove.OrderBy(unit => Array.IndexOf(orderedNames, unit.Name)));
            return systemOfMeasurement;
        }
    }
}
