/*
 * Holds an editable action display profile: its Id and POS type, a name, four Guid arrays of
 * action ids, button size and pager mode choices, and row, column and ticket line counts for the
 * views. The constructor sets Id 0, type Restaurant, Medium buttons, the ExternalBar pager, zero
 * counts and empty arrays, so no member is null on a fresh instance.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ActionDisplayProfileForEditionDTO : IWithIdentity
    {
        public ActionDisplayProfileForEditionDTO()
        {
            Id = 0;
            Type = PosType.Restaurant;
            Name = string.Empty;
            SelectLocationActions = new Guid[0];
            QuickActions = new Guid[0];
            CommonActions = new Guid[0];
            OtherActions = new Guid[0];
            // Each chosen enum value sits beside an array of the same enum type:
            // ExistingValueButtonSizes beside ValueButtonSize, and ExistingPagerModes beside
            // PagerMode. The arrays start empty, while the chosen values already hold Medium and
            // ExternalBar.
            ExistingValueButtonSizes = new ValueButtonSize[0];
            ValueButtonSize = ValueButtonSize.Medium;
            NumberOfProductGroupRows = 0;
            PagerMode = PagerMode.ExternalBar;
            ExistingPagerModes = new PagerMode[0];
            SelectSaleLocationViewActionButtonColumns = 0;
            SelectSaleLocationViewActionButtonRows = 0;
            MainViewActionButtonColumns = 0;
            MainViewActionButtonRows = 0;
            // NumberOfTicketLines is nullable yet starts at 0, so it is null only when a caller
            // assigns null; code that reads it sees both 0 and null.
            NumberOfTicketLines = 0;
        }

        public int Id { get; set; }
        public PosType Type { get; set; }
        public string Name { get; set; }
        public Guid[] QuickActions { get; set; }
        public Guid[] CommonActions { get; set; }
        public Guid[] OtherActions { get; set; }
        public ValueButtonSize[] ExistingValueButtonSizes { get; set; }
        public ValueButtonSize ValueButtonSize { get; set; }
        public Guid[] SelectLocationActions { get; set; }
        public int NumberOfProductGroupRows { get; set; }
        public PagerMode PagerMode { get; set; }
        public PagerMode[] ExistingPagerModes { get; set; }
        public int MainViewActionButtonRows { get; set; }
        public int MainViewActionButtonColumns { get; set; }
        public int SelectSaleLocationViewActionButtonRows { get; set; }
        public int SelectSaleLocationViewActionButtonColumns { get; set; }
        public int? NumberOfTicketLines { get; set; }
    }
}
