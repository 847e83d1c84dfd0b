/*
 * Maps a PosType to the matching PosBase subclass and passes the given name to that subclass's
 * constructor.
 */
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Factories.Impl
{
    public class PosFactory : IPosFactory
    {
        public PosBase Create(string name, PosType type)
        {
            PosBase pos;
        
            switch (type)
            {
                case PosType.POS:
                    pos = new Pos(name);
                    break;

                case PosType.SMARTPHONE:
                    pos = new Smartphone(name);
                    break;

                case PosType.TABLET:
                    pos = new Tablet(name);
                    break;

                // Any PosType other than POS, SMARTPHONE or TABLET, including an undefined enum
                // value, throws DomainException instead of returning null.
                default:
                    throw new DomainException(
                        string.Format("No existe ningún punto de venta del tipo {0}", type));
            }
            
            return pos;
        }

    }
}
