using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Common.DTOs
{
}
