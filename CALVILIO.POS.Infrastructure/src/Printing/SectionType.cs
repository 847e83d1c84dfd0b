/*
 * Page sections, each of which has a PageHeader or PageFooter description.
 */
using System.ComponentModel;

namespace CALVILIO.POS.Infrastructure.Printing
{   
    public enum SectionType
    {
        [Description("PageHeader")]
        Header,
        [Description("PageFooter")]
        Footer
    }
}
