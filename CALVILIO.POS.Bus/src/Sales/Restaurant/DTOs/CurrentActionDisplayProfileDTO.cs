/*
 * Screen layout profile for the point of sale. It holds lists of action identifiers for the quick,
 * common, other and location-selection groups, along with the button size, the pager mode, the
 * action grid sizes and the terminal type. The constructor starts every action list empty and
 * every grid dimension at zero.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Restaurant;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class CurrentActionDisplayProfileDTO
    {
        public CurrentActionDisplayProfileDTO()
        {
            // Array.Empty returns a shared zero-length array, so the four action lists start empty
            // without allocating.
            SelectSaleLocationActions = Array.Empty<Guid>();
            QuickActions = Array.Empty<Guid>();
            CommonActions = Array.Empty<Guid>();
            OtherActions = Array.Empty<Guid>();
            ButtonSize = ValueButtonSize.Medium;
            // Three product group rows is the only non-zero count set by default.
            NumberOfProductGroupRows = 3;
            PagerMode = PagerMode.ExternalBar;
            MainViewActionButtonColumns = 0;
            MainViewActionButtonRows = 0;
            SelectSaleLocationViewActionButtonColumns = 0;
            SelectSaleLocationViewActionButtonRows = 0;
            Type = PosType.POS;
            // NumberOfTicketLines is nullable, yet it starts at 0 rather than null.
            NumberOfTicketLines = 0;
        }

        public Guid[] QuickActions { get; set; }

        public Guid[] CommonActions { get; set; }

        public Guid[] OtherActions { get; set; }

        public ValueButtonSize ButtonSize { get; set; }

        public Guid[] SelectSaleLocationActions { get; set; }

        public int NumberOfProductGroupRows { get; set; }

        public PagerMode PagerMode { get; set; }

        public int MainViewActionButtonColumns { get; set; }

        public int MainViewActionButtonRows { get; set; }

        public int SelectSaleLocationViewActionButtonColumns { get; set; }

        public int SelectSaleLocationViewActionButtonRows { get; set; }

        public PosType Type { get; set; }

        public int? NumberOfTicketLines { get; set; }
    }
}
