namespace CALVILIO.POS.Server.Extensions
{
    public static class MachineTypeExtensions
    {
        /// <summary>
        /// The machine type a sender declares, as the domain knows it. Unknown has no domain
        /// counterpart and becomes an undefined value that matches no machine type.
        /// </summary>
        public static CALVILIO.POS.Common.MachineType ToCommon(this CALVILIO.POS.Bus.Common.DTOs.MachineType type)
        {
            switch (type)
            {
                case CALVILIO.POS.Bus.Common.DTOs.MachineType.POS: return CALVILIO.POS.Common.MachineType.Pos;
                case CALVILIO.POS.Bus.Common.DTOs.MachineType.Server: return CALVILIO.POS.Common.MachineType.Server;
                case CALVILIO.POS.Bus.Common.DTOs.MachineType.WebAdmin: return CALVILIO.POS.Common.MachineType.WebAdmin;
                default: return (CALVILIO.POS.Common.MachineType)(-1);
            }
        }
    }
}
