/*
 * Exception carrying the id of a delivery note that does not exist. Its default message comes from
 * the localized resource text.
 */
using static CALVILIO.POS.Common.Localization.Localize;
using System;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Common.Exceptions
{
    public class DeliveryNoteNotFoundException : Exception
    {
        public int NoteId { get; }

        public DeliveryNoteNotFoundException(int noteId) : this(noteId, string.Format(Text(Msg.MSG_DELIVERY_NOTE_DOES_NOT_EXIST)))
        {
        }

        public DeliveryNoteNotFoundException(int noteId, string message) : base(message)
        {
            NoteId = noteId;
        }
    }
}
