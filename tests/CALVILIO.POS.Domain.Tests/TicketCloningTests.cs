/*
 * Checks that cloning a sample ticket with identity keeps its id, GlobalId, line ids and net
 * amount. Cloning without identity gives id 0 and a new GlobalId.
 */
using System.Linq;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories.Impl;
using Xunit;

namespace CALVILIO.POS.Domain.Tests
{
    public class TicketCloningTests
    {
        [Fact]
        public void ReopeningWithIdentityKeepsTheIdsOfTheTicketAndItsLines()
        {
            var original = SampleDocuments.CreateTicket();
            // Both factory dependencies are null; the clone methods used here don't reach them.
            var factory = new TicketFactory(null, null);

            var reopened = factory.CloneOpenedWithIdentity(original, keepDiscounts: true);
            var fresh = factory.CloneOpenedWithoutIdentity(original, keepDiscounts: true);

            Assert.Equal(original.Id, reopened.Id);
            Assert.Equal(original.GlobalId, reopened.GlobalId);
            Assert.Equal(original.Lines.Select(x => x.Id), reopened.Lines.Select(x => x.Id));
            Assert.Equal(original.Amount.Net, reopened.Amount.Net);
            // Id 0 marks the fresh clone as not yet saved, and its new GlobalId keeps it apart
            // from the original.
            Assert.Equal(0, fresh.Id);
            Assert.NotEqual(original.GlobalId, fresh.GlobalId);
        }
    }
}
