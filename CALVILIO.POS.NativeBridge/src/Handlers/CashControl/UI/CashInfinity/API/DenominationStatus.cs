/*
 * Holds the pieces of one face value split between change and drawer, and derives counts and
 * amounts by simple sums and products.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API
{
    public class DenominationStatus
    {
        private readonly decimal value;
        private readonly int drawerPieces;
        private readonly int changePieces;

        /// <summary>
        /// The change count comes before the drawer count in the parameter list, which is the
        /// reverse of the field order.
        /// </summary>
        public DenominationStatus(decimal value, int changePieces, int drawerPieces)
        {
            this.value = value;
            this.drawerPieces = drawerPieces;
            this.changePieces = changePieces;
        }

        public decimal Value { get { return value; } }
        public int DrawerPieces { get { return drawerPieces; } }
        public int ChangePieces { get { return changePieces; } }
        public int TotalPieces => ChangePieces+DrawerPieces;
        public decimal TotalDrawerAmount => drawerPieces*value;
        public decimal TotalChangeAmount => changePieces*value;
        /// <summary>
        /// E.g. value 0.50 with 10 change and 4 drawer pieces gives 14 pieces, 5.00 change plus
        /// 2.00 drawer, 7.00 in all.
        /// </summary>
        public decimal TotalAmount => TotalDrawerAmount + TotalChangeAmount;
    }
}
