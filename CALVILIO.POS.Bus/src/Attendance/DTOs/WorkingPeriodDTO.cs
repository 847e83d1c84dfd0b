using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Attendance.DTOs
{
    /// <summary>
    /// A working period with all its clockings. Index i of ClocksIn and PosIns describe the same
    /// clock-in, and likewise ClocksOut and PosOuts; the arrays start empty, never null.
    /// </summary>
    [TypeScriptMessage]
    public class WorkingPeriodDTO
    {
        public WorkingPeriodDTO()
        {
            BusinessDay = DateTime.MinValue;
            User = new UserInListDTO();
            ClocksIn = [];
            ClocksOut = [];
            PosIns = [];
            PosOuts = [];
        }

        public DateTime BusinessDay { get; set; }

        public UserInListDTO User { get; set; }

        public DateTime[] ClocksIn { get; set; }

        public DateTime[] ClocksOut { get; set; }

        public PosInListDTO[] PosIns { get; set; }

        public PosInListDTO[] PosOuts { get; set; }
    }
}
