/*
 * EPL label as edited in system management: an id, a display name, the EPL text itself, and a list
 * of installed printers.
 */
using ProtoBuf;

using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [ProtoContract]
    public class EplLabelForEditionDTO : IWithIdentity
    {
        public EplLabelForEditionDTO()
        {
            Id = 0;
            Name = "";
            EplContent = "";
        }

        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string EplContent { get; set; }

        /// <summary>
        /// Tag 9 leaves tags 4 to 8 unused in this type. The constructor does not set this array,
        /// so it is null until assigned.
        /// </summary>
        [ProtoMember(9)]
        public string[] InstalledPrinters { get; set; }
    }
};
