/*
 * Checks a warehouse edit request and gathers the problems it finds as notification messages keyed
 * by property name, without saving anything. Handle loads all warehouses once inside a
 * transaction. It then runs the name, POS-group, fiscal-info and document-series checks in that
 * order, each adding to one shared list. The response carries that list, and an empty list means
 * the data passed. The name and series checks compare against the loaded warehouses but skip the
 * one with the request's Id, so an edit is not flagged against its own stored record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    using Warehouse = CALVILIO.POS.Domain.Warehouse.Warehouse;
    public class ValidateWarehouseHandler : AbstractMessageHandler<ValidateWarehouseRequest>
    {
        private readonly IWarehouseRepository repository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IPosRepository posRepository;
        private readonly IObjectPersister<ServerSettings> settingsStore;


        public ValidateWarehouseHandler(IWarehouseRepository repository,
                                        ISaleCenterRepository saleCenterRepository,
                                        IPosRepository posRepository,
                                        IObjectPersister<ServerSettings> settingsStore)
        {
            this.repository = repository;
            this.saleCenterRepository = saleCenterRepository;
            this.posRepository = posRepository;
            this.settingsStore = settingsStore;
        }

        public override AbstractMessage Handle(ValidateWarehouseRequest request)
        {
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var messages = new List<NotificationMessageDTO>();
                // Loaded once and passed to both ValidateName and ValidateSeries, so the two
                // checks see the same set of warehouses.
                var allWarehouses = repository.FindAll();
                ValidateName(request.Data, messages, allWarehouses);
                ValidatePosGroups(request.Data, messages);
                ValidateFiscalInfo(request.Data, messages);
                ValidateSeries(request.Data, messages, allWarehouses);
                var response = new ValidateWarehouseResponse {
                    Notification = new NotificationDTO {
                        Messages = messages.ToArray(),
                    }
                };
				
                // Ends the transaction opened for the repository reads; the response is already
                // built at this point.
                transaction.Commit();

                return response;
            }
        }

        /// <summary>
        /// Each of the three series (purchase order, purchase invoice, incoming delivery note) gets
        /// two kinds of test. An Id of 0 counts as not chosen and yields a required-value message.
        /// The serie is also tested for fiscal compatibility with every other warehouse already
        /// using the same serie Id. Both messages can appear for the same property, and the
        /// compatibility test still runs when the Id is 0.
        /// </summary>
        private void ValidateSeries(WarehouseForEditionDTO data, List<NotificationMessageDTO> messages, IList<Warehouse> allWarehouses)
        {
            // Leaves out the warehouse being edited, so its stored fiscal info does not count
            // against the new values. If no stored warehouse has the request's Id, all warehouses
            // remain.
            var allOtherWarehouses = allWarehouses.Where(x => x.Id != data.Id);
            if (data.PurchaseOrderSerie.Id.Equals(0))
            {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "PurchaseOrderSerie",
                    MessageText = Localize.Text(Res.Msg.MSG_VALUE_REQUIRED)
                });
            }
            if (data.PurchaseInvoiceSerie.Id.Equals(0))
            {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "PurchaseInvoiceSerie",
                    MessageText = Localize.Text(Res.Msg.MSG_VALUE_REQUIRED)
                });
            }
            if (data.IncomingDeliveryNoteSerie.Id.Equals(0))
            {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "IncomingDeliveryNoteSerie",
                    MessageText = Localize.Text(Res.Msg.MSG_VALUE_REQUIRED)
                });
            }
            // The candidate fiscal info is built from the request rather than from the stored
            // warehouse, and it is appended to the fiscal infos of other warehouses on this
            // purchase order serie. AreCompatible judges the combined sequence: for example, two
            // warehouses already sharing the serie plus the request make three entries.
            if (!WarehouseFiscalInfo.AreCompatible(allOtherWarehouses.Where(x => x.PurchaseOrderSerie.Id == data.PurchaseOrderSerie.Id).Select(x => x.FiscalInfo).Concat(new WarehouseFiscalInfo {
                    UseInDocuments = data.UseFiscalInfoInDocuments,
                    Cif = data.Cif,
                    FiscalName = data.FiscalName
                }.AsArray<WarehouseFiscalInfo>())))
            {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "PurchaseOrderSerie",
                    MessageText = Localize.Text(Res.Msg.MSG_CANNOT_USE_SERIE_ASSIGNED_TO_WAREHOUSES_WITH_OTHER_FISCAL_INFO)
                });
            }
            // Same compatibility test for the incoming delivery note serie. The messages come in a
            // different order from the required-value checks above.
            if (!WarehouseFiscalInfo.AreCompatible(allOtherWarehouses.Where(x => x.IncomingDeliveryNoteSerie.Id == data.IncomingDeliveryNoteSerie.Id).Select(x => x.FiscalInfo).Concat(new WarehouseFiscalInfo {
                    UseInDocuments = data.UseFiscalInfoInDocuments,
                    Cif = data.Cif,
                    FiscalName = data.FiscalName
                }.AsArray<WarehouseFiscalInfo>())))
            {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "IncomingDeliveryNoteSerie",
                    MessageText = Localize.Text(Res.Msg.MSG_CANNOT_USE_SERIE_ASSIGNED_TO_WAREHOUSES_WITH_OTHER_FISCAL_INFO)
                });
            }
            // Same compatibility test for the purchase invoice serie.
            if (!WarehouseFiscalInfo.AreCompatible(allOtherWarehouses.Where(x => x.PurchaseInvoiceSerie.Id == data.PurchaseInvoiceSerie.Id).Select(x => x.FiscalInfo).Concat(new WarehouseFiscalInfo {
                    UseInDocuments = data.UseFiscalInfoInDocuments,
                    Cif = data.Cif,
                    FiscalName = data.FiscalName
                }.AsArray<WarehouseFiscalInfo>())))
            {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "PurchaseInvoiceSerie",
                    MessageText = Localize.Text(Res.Msg.MSG_CANNOT_USE_SERIE_ASSIGNED_TO_WAREHOUSES_WITH_OTHER_FISCAL_INFO)
                });
            }
        }

        /// <summary>
        /// Cif and fiscal name are required only when the warehouse uses fiscal info in documents;
        /// otherwise nothing is checked. A null value is treated as empty, and whitespace alone
        /// also counts as empty, so a Cif of "  " trims to "" and is reported.
        /// </summary>
        private void ValidateFiscalInfo(WarehouseForEditionDTO data, ICollection<NotificationMessageDTO> messages)
        {
            if (!data.UseFiscalInfoInDocuments)
            {
                return;
            }
            if (string.IsNullOrEmpty((data.Cif ?? string.Empty).Trim()))
            {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "Cif",
                    MessageText = Localize.Text(Res.Msg.MSG_CIF_CANNOT_BE_EMPTY)
                });
            }
            if (string.IsNullOrEmpty((data.FiscalName ?? string.Empty).Trim()))
            {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "FiscalName",
                    MessageText = Localize.Text(Res.Msg.MSG_FISCAL_NAME_CANNOT_BE_EMPTY)
                });
            }
        }

        /// <summary>
        /// Unlike the fiscal fields, Name has no null guard before Trim, so a null name throws. The
        /// uniqueness test trims and lowercases the requested name but only lowercases stored
        /// names. It runs even when the name is empty and skips the warehouse with the request's
        /// Id.
        /// </summary>
        private void ValidateName(WarehouseForEditionDTO data, ICollection<NotificationMessageDTO> messages, IEnumerable<Warehouse> allWarehouses)
        {
            if (string.IsNullOrEmpty(data.Name.Trim()))
            {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_NAME_MUST_NOT_BE_EMPTY)
                });
            }
            var nameExists = allWarehouses.Any(s => s.Name.ToLower() == data.Name.Trim().ToLower() && s.Id != data.Id);
            if (nameExists)
            {
                messages.Add(new NotificationMessageDTO {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_WAREHOUSE_NAME_MUST_BE_UNIQUE, data.Name.Trim())
                });
            }
        }

        /// <summary>
        /// Checks POS groups in two ways. Each POS terminal assigned to this warehouse must have
        /// its group accepted by IsValidForPosGroup on the requested data. Each sale center
        /// assigned to it must have POS groups that are a subset of the warehouse's. Every failing
        /// terminal or sale center adds its own message under ValidForAllPosGroups, naming the
        /// group and terminal or the sale center.
        /// </summary>
        private void ValidatePosGroups(WarehouseForEditionDTO warehouse, ICollection<NotificationMessageDTO> messages)
        {
            posRepository.FindAll()
                .Where(x => x.Warehouse.Id == warehouse.Id)
                .Where(x => !x.Warehouse.Equals(Warehouse.Null))
                .ToList()
                .ForEach((pos) => {
                    if (!warehouse.IsValidForPosGroup(pos.Group.Id))
                    {
                        messages.Add(new NotificationMessageDTO { PropertyName = "ValidForAllPosGroups", MessageText = Localize.Text(Res.Msg.MSG_POS_GROUP_MUST_BE_ADDED_TO_THIS_WAREHOUSE,
                                                                                                                                    pos.Group.Name,
                                                                                                                                    pos.Name) });
                    }
                });
            // Sale centers have no Warehouse.Null filter here, so any sale center whose warehouse
            // Id equals the requested Id is checked.
            saleCenterRepository.FindAll()
                .Where(x => x.Warehouse.Id == warehouse.Id)
                .ToList()
                .ForEach((saleCenter) => {
                    if (!saleCenter.PosGroupsAreASubsetOf(warehouse))
                    {
                        messages.Add(new NotificationMessageDTO { PropertyName = "ValidForAllPosGroups", MessageText = Localize.Text(Res.Msg.MSG_POS_GROUPS_ARE_NOT_VALID_FOR_THIS_WAREHOUSE,
                                                                                                                                    saleCenter.Name) });
                    }
                });
        }
    }
}
