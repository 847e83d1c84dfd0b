/*
 * Holds the system-wide settings that the edit and save messages move across the bus. These cover
 * close-out report options, a low-stock warning switch, auto-close and its time, and line
 * compaction on sale. They also cover the series chosen for tickets, invoices, delivery notes,
 * both kinds of refund and sales orders, and the array of existing series to pick from. Id
 * satisfies IWithIdentity, and every member is tagged for protobuf-net.
 */
using System;
using ProtoBuf;
using CALVILIO.Common;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [ProtoContract]
    public class SystemSettingsDTO : IWithIdentity
    {
        /// <summary>
        /// Every member except SelectedSalesOrderSerie gets a value here. That one stays null
        /// unless it is set or read from a payload, so code reading it must allow for null.
        /// </summary>
        public SystemSettingsDTO()
        {
            Id  = 0;
            IncludeProductSalesInSystemCloseOut = false;
            IncludeUserSalesInSystemCloseOut = false;
            IncludeFamilySalesInSystemCloseOut = false;
            WarnOnLowStock = false;
            // Each selected series starts as its own empty SerieInListDTO, so none of these
            // references is null after construction.
            SelectedTicketSerie = new SerieInListDTO();
            SelectedDeliveryNoteSerie = new SerieInListDTO();
            SelectedInvoiceSerie = new SerieInListDTO();
            // In a fresh instance ExistingSeries is an empty array. The selected series above are
            // separate objects, not elements of it.
            ExistingSeries = new SerieInListDTO[0];
            SelectedTicketRefundSerie = new SerieInListDTO();
            SelectedInvoiceRefundSerie = new SerieInListDTO();
            EnableAutoClose = false;
            // DateTime.MinValue serves as the unset time, alongside EnableAutoClose being false.
            AutoCloseTime = DateTime.MinValue;
            CompactLinesOnSale = false;
            IncludeInvitationsByUserInSystemCloseOut = false;
        }

        #region Id
        [ProtoMember(1)]
        public int Id { get; set; }
        #endregion
		
        #region IncludeProductSalesInSystemCloseOut
        [ProtoMember(2)]
        public bool IncludeProductSalesInSystemCloseOut { get; set; }
        #endregion

        #region IncludeUserSalesInSystemCloseOut
        [ProtoMember(3)]
        public bool IncludeUserSalesInSystemCloseOut { get; set; }
        #endregion

        #region IncludeFamilySalesInSystemCloseOut
        [ProtoMember(4)]
        public bool IncludeFamilySalesInSystemCloseOut { get; set; }
        #endregion

        #region WarnOnLowStock
        [ProtoMember(5)]
        public bool WarnOnLowStock { get; set; }
        #endregion

        #region SelectedTicketSerie
        /// <summary>
        /// Ticket, invoice and delivery note series are tags 6, 7 and 8. The constructor sets them
        /// in a different order, which has no effect on the wire.
        /// </summary>
        [ProtoMember(6)]
        public SerieInListDTO SelectedTicketSerie { get; set; }
        #endregion

        #region SelectedInvoiceSerie
        [ProtoMember(7)]
        public SerieInListDTO SelectedInvoiceSerie { get; set; }
        #endregion

        #region SelectedDeliveryNoteSerie
        [ProtoMember(8)]
        public SerieInListDTO SelectedDeliveryNoteSerie { get; set; }
        #endregion

        #region ExistingSeries
        [ProtoMember(9)]
        public SerieInListDTO[] ExistingSeries { get; set; }
        #endregion

        #region SelectedTicketRefundSerie
        [ProtoMember(10)]
        public SerieInListDTO SelectedTicketRefundSerie { get; set; }
        #endregion

        #region SelectedInvoiceRefundSerie
        [ProtoMember(11)]
        public SerieInListDTO SelectedInvoiceRefundSerie { get; set; }
        #endregion

        #region EnableAutoClose
        [ProtoMember(12)]
        public bool EnableAutoClose { get; set; }
        #endregion

        #region AutoCloseTime
        [ProtoMember(13)]
        public DateTime AutoCloseTime { get; set; }
        #endregion

        #region CompactLinesOnSale
        [ProtoMember(14)]
        public bool CompactLinesOnSale { get; set; }
        #endregion

        #region IncludeInvitationsByUserInSystemCloseOut
        /// <summary>
        /// Tag 17 follows tag 14 here. Any new member needs a tag not used by another member of
        /// this contract, because protobuf-net matches fields by number.
        /// </summary>
        [ProtoMember(17)]
        public bool IncludeInvitationsByUserInSystemCloseOut { get; set; }
        #endregion

        #region SelectedSalesOrderSerie
        /// <summary>
        /// This member is tag 18 and, unlike the other selected series, gets no default in the
        /// constructor.
        /// </summary>
        [ProtoMember(18)]
        public SerieInListDTO SelectedSalesOrderSerie { get; set; }
        #endregion
    }
}
