using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Sales;

namespace CALVILIO.POS.Bus.Common.DTOs
{
}
