/*
 * Holds one queued kitchen notice: its preparation type, its text and the related courses.
 * MessageKitchenCommand.Notify creates these items, and KitchenMessage groups them. The courses
 * sequence is stored as passed, so a lazy sequence is evaluated only when it is read.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class MessageItem
    {
        private readonly string text;
        private readonly PreparationType preparationType;
        private readonly IEnumerable<Course> courses;

        public MessageItem(PreparationType preparationType, string text, IEnumerable<Course> courses)
        {
            this.text = text;
            this.preparationType = preparationType;
            this.courses = courses;
        }

        public PreparationType PreparationType => preparationType;

        public string Text => text;

        public IEnumerable<Course> Courses => courses;
    }
}
