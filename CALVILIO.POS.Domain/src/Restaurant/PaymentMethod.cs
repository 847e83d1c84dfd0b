using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    ///     Forma de pago
    /// </summary>
    public class PaymentMethod : LogicalDeletionEntity<PaymentMethod>, IAssignableToPosGroups, IStylable
    {
         #region Attributes
        
        /// <summary>
        ///     PosGroups asociados a la forma de pago.
        /// </summary>
        private readonly ISet<PosGroup> validPosGroups;
        private CustomerType requiredCustomerType;

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor de la clase.
        /// </summary>
        public PaymentMethod()
            : this("")
        {
        }

        /// <summary>
        ///     Constructor de la clase.
        /// </summary>
        /// <param name="name">Nombre de la forma de pago.</param>
        public PaymentMethod(string name)
        {
            // Only null is rejected. The parameterless constructor passes an empty name.
            Check.Require(name != null, "El nombre no puede ser vacío");

            Name = name;
            validPosGroups = new HashSet<PosGroup>();
            // New methods start valid for every POS group, so ContainsPosGroup returns true until
            // this is turned off.
            ValidForAllPosGroups = true;
            // The style is built from the name given here. Later changes to Name do not rebuild
            // it.
            Style = new Style(name);

            Priority = 0;
            // Goes through the property setter, which stores null for the null customer type.
            RequiredCustomerType = null;
            MaxAllowedPayment = null;

            // Defaults: usable in refunds and not a refund voucher. MaxAllowedPayment starts as
            // null.
            IsValidForRefund = true;
            IsRefundVoucher = false;
        }

   
        #endregion

        #region Properties

        /// <summary>
        /// Si el método de pago es efectivo.
        /// </summary>
        public bool IsCash { get { return Id == (int)Ordering.CashMethod.Cash; } }

        /// <summary>
        ///     Permite información extra en el momento de pago
        /// </summary>
        public bool AllowExtraInformation { get; set; }

        /// <summary>
        ///     Abrir Cajón de Efectivo
        /// </summary>
        public bool OpenCashDrawer { get; set; }

        /// <summary>
        ///     Nombre de la forma de pago
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Cash Byte: indica que si el método intercambia información con
        ///     este dispositivo, en este caso el movimiento se regitrará en
        ///     el balance de caja.
        /// </summary>
        public bool IncludeInBalance { get; set; }

        /// <summary>
        ///     Cuando se resta el importe de la venta a pagar nos devuelve lo que sobra.
        /// </summary>
        public bool GiveChange { set; get; }

        /// <summary>
        ///     ¿Registra Propina?: Cuando seleccionamos ESTE tipo de pago
        ///     ¿Registra Propina?: Propina cobrada a través de este tipo de pago,
        ///     'ESTE pago' duplica su cantidad:
        ///     - una vez ³quedará en caja̲
        ///     - otra será restado del resto del pago
        ///     propina = -2*tip
        ///     Propina:
        ///     El excel habia una propiedad: TipCoef: que se usa para calcular la prop.
        ///     tip*TipCoef
        /// </summary>
        public bool RegisterTip { get; set; }

        /// <summary>
        ///     +A puede que para cuando el Cash Byte este activado 
        ///     quiera registrar lo que sobra ej: [dar la vuelta]
        /// </summary>
        public bool AllowOverPaid { get; set; }

        /// <summary>
        ///     Indica si la forma de pago es valida para ventas
        /// </summary>
        public bool IsValidForSale { get; set; }

        /// <summary>
        ///     Indica si la forma de pago es valida para compras
        /// </summary>
        public bool IsValidForPurchase { get; set; }

        /// <summary>
        ///     Activa/desactiva el uso de un procesador de tarjeta (ver tabla mov callback)
        /// </summary>
        public bool UseCardProcessor { get; set; }

        /// <summary>
        ///     Extraer propina de la caja...
        /// </summary>
        public bool ExtractTipFromCashdrawer { get; set; }

        /// <summary>
        /// Estilo que utilizará la vista al representar el método de pago.
        /// </summary>
        public Style Style { get; set; }

        /// <summary>
        ///     Orden en el que se ha de mostrar las formas de pago de tipo Medium
        /// </summary>
        public int Priority { set; get; }

        /// <summary>
        ///     Indica si la forma de pago se puede actualiza como forma de pago de reserva online
        /// </summary>
        public bool UseAsOnlineReservationPayment { get; set; }

        /// <summary>
        ///     Indica si es obligatorio seleccionar un cliente para pagar con esta forma de pago.
        /// </summary>
        public bool RequireCustomer { get; set; }

        /// <summary>
        ///     Importe máximo permitido para este método de pago. Si se deja vacío o se deja en 0 no se comprueba.
        /// </summary>
        public decimal? MaxAllowedPayment { get; set; }
        
        /// <summary>
        /// Indica si debe incluir la propina en la visualización del arqueo.
        /// </summary>
        public bool IncludeTipInBalance{ get; set; }


        /// <summary>
        /// Indica si la forma de pago es válida para ser anotada en un pedido de teléfono.
        /// </summary>
        public bool IsValidForPhoneOrder { get; set; }

        /// <summary>
        /// Indica si el método de pago sirve para redondear el balance mensual de un repartidor.
        /// <para />
        /// Un repartidor puede realizar varios recorridos en el mes, y al final de cada recorrido (liquidación)
        /// se superpone la liquidación calculada con la liquidación real y en función de si el efectivo real es mayor,
        /// igual o inferior a la esperada, el repartidor quedará deudor, saldado o se le devolverá parte de su salario.
        /// <para />
        /// Con este flag se consigue que un método de pago en concreto (generalmente el efectivo, que ya no existe)
        /// indique que es el método que se debe utilizar para redondear el mes pagandole al repartidor (o haciendo que deba)
        /// según corresponda.
        /// </summary>
        public bool UseAsDeliveryPersonBalance { get; set; }

        /// <summary>
        /// Indica si la forma de pago es válida en una devolución en caja.
        /// </summary>
        public bool IsValidForRefund { get; set; }
        
        /// <summary>
        /// Indica si la forma de pago se utilizará para emitir un cupón.
        /// </summary>
        public bool IsRefundVoucher { get; set; }

        /// <summary>
        /// Tipo de cliente obligatorio para procesar un pago. Si se deja a null no se comprueba.
        /// </summary>
        public CustomerType RequiredCustomerType
        {
            // Callers never see null, because an unset type reads as CustomerType.Null.
            get { return requiredCustomerType ?? CustomerType.Null; }
            set
            {
                // Both null and CustomerType.Null are stored as null, so the field only ever holds
                // a real type.
                requiredCustomerType = Equals(value, CustomerType.Null) ? null : value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///     Comprueba si contiene un PosGroup.
        ///     Si la propiedad ValidForAllPosGroups es true, este siempre devolverá true
        /// </summary>
        /// <param name="posGroupId">Id a comprobar.</param>
        /// <returns>True si lo contiene, false si no lo contiene.</returns>
        public bool ContainsPosGroup(int posGroupId)
        {
            // With ValidForAllPosGroups off and no groups assigned, every id returns false.
            return ValidForAllPosGroups || posGroupId.IsIn(ValidPosGroups.Select(x => x.Id).ToArray());
        }

        #endregion

        #region IAssignableToPosGroups

        /// <summary>
        ///     Devuelve la relación de PosGroups asignados
        /// </summary>
        /// <remarks>
        ///     Debe de ser virtual para que NHibernate pueda anular el método
        /// </remarks>
        public virtual IEnumerable<PosGroup> ValidPosGroups
        {
            // Returns the live set typed as a sequence, not a copy, so it reflects later adds and
            // clears.
            get { return validPosGroups.AsEnumerable(); }
        }

        /// <summary>
        ///     Elimina todos los PosGroups asociados a la forma de pago.
        /// </summary>
        /// <remarks>
        ///     Debe de ser virtual para que NHibernate pueda anular el método
        /// </remarks>
        public virtual void ClearPosGroups()
        {
            validPosGroups.Clear();
        }


        /// <summary>
        ///     Añade varios PosGroups a la forma de pago.
        /// </summary>
        /// <param name="groups">Grupos a añadir.</param>
        /// <remarks>
        ///     Debe de ser virtual para que NHibernate pueda anular el método
        /// </remarks>
        public virtual void AddPosGroups(IEnumerable<PosGroup> groups)
        {
            // ToList enumerates the input once before adding. A null sequence throws, and groups
            // already present are kept once.
            validPosGroups.AddAll(groups.ToList());
        }


        /// <summary>
        ///     Indica si la forma de pago es válida para todos los PosGroups.
        /// </summary>
        /// <remarks>
        ///     Debe de ser virtual para que NHibernate pueda anular el método.
        /// </remarks>
        public virtual bool ValidForAllPosGroups { get; set; }

        #endregion

        #region Override

        public override string ToString()
        {
            return string.Format("Forma de Pago/{0}: {1}", Id, Name);
        }

        #endregion

    }
}
