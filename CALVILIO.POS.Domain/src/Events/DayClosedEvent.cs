using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;

using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Events
{
  /// <summary>
  /// Cierre de día del TPV maestro. Un TPV esclavo no necesitará lanzar este evento nunca, cuando lo cierra
  /// lanzará el cierre del TPV maestro.
  /// </summary>
  public class DayClosedEvent : DomainEvent
  {
    /// <summary>
    /// Un cierre de caja de un TPV Master en modo multipos, es siempre nulo, indicando cierre colectivo de todos los esclavos.
    /// También puede ser nulo cuando el TPV que lanza el evento es un esclavo (un TPV esclavo nunca lanza cierre de caja, delega este
    /// cierre al TPV master.
    /// </summary>
    public Maybe<PosCloseOut> CloseOut { get; private set; }
    /// <summary>
    /// Set by the caller. It is stored as given and not checked here.
    /// </summary>
    public bool IsForced { get; private set; }

    public Workplace Workplace { get; private set; }

    public PosBase OriginPos { get; private set; }

    /// <summary>
    /// Enforces that an empty closeOut comes only from a slave terminal. A present closeOut must
    /// belong to originPos, and originPos must not be a slave. A violation fails Check.Require.
    /// </summary>
    public DayClosedEvent(Workplace workplace, PosBase originPos, Maybe<PosCloseOut> closeOut, bool isForced)
    {
      closeOut.IfEmpty(() => Check.Require(originPos.IsSlave, "Si no tenemos closeOut es porque el TPV lo ha cerrado un master"));
      closeOut.Apply(x => Check.Require(x.Pos == originPos && !originPos.IsSlave, "El closeOut siempre es de un master"));

      this.CloseOut = closeOut;
      this.IsForced = isForced;
      this.Workplace = workplace;
      this.OriginPos = originPos;
    }
  }
}
