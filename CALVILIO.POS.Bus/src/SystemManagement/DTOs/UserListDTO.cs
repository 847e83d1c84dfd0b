using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
}
