/*
 * A point-of-sale station built on PosBase. Each one gets fresh default configurations for cash
 * control, card processor, auto-close session and scale, plus a customer display set to none. It
 * searches by text by default and reports its type as POS.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    ///     Representa un puesto de venta (pos)
    /// </summary>
    public class Pos : PosBase
    {
        #region Constructors

        /// <summary>
        ///     Constructor de la clase.
        /// </summary>
        public Pos()
            : this("")
        {
        }

        /// <summary>
        ///     Constructor de la clase.
        /// </summary>
        public Pos(string name)
            : base(name, new CashControlConfiguration(), new CardProcessorConfiguration(),
                   CustomerDisplayConfiguration.None(), new AutoCloseSessionConfiguration(),
                   new ScaleConfiguration())
        {
            // Runs after the base constructor has applied the configurations, so this default
            // search mode is set last.
            SearchMode = SearchMode.Text;
        }

        #endregion

        #region Protected Properties

        public override PosType Type
        {
            get { return PosType.POS; }
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // With Id 3 and Name "Barra" this returns "POS/3: Barra".
            return $"POS/{Id}: {Name}";
        }

        #endregion
    }
}
