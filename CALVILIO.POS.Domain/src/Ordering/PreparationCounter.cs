using CALVILIO.Common;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Ordering {
    /// <summary>
    /// Single-row counter for preparation numbers; the id must be 1.
    /// </summary>
    public class PreparationCounter {

        private int lastNumber;
        private int id; 

		public PreparationCounter() {}

        public PreparationCounter(int id, int lastNumber) {
            DBC.Check.Require(id == 1, "el id debe ser 1 ");
            this.lastNumber = lastNumber;
            this.id = id;
        }

        public int LastNumber {
            get { return lastNumber; }
        }

        //Incrementa y devuelve el último número
        public int GetNextNumber() {
            // Wraps after 1000 back to 1. Example: 1000 gives 1, 5 gives 6. Values stay in 1..1000
            // once incremented.
            lastNumber = (lastNumber % 1000) + 1;
            return lastNumber;
        }

		//Este método NUNCA debería de tener que usarse salvo para reiniciar el contador.
        public void SetLastNumber(int lastNumber) {
            // No range check, so a value outside 1..1000 is only brought back into range by the
            // next increment.
            this.lastNumber = lastNumber;
        }

        public override string ToString() {
            return string.Format("Número de Pedido/{0}", lastNumber);
        }
    }
}
