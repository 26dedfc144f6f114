/*
 * An IProgressOption whose only data is one settable TypFakturyKsef value.
 */
using Common.Core.Interfaces;
using Ksef.Logic;

namespace Common.Scan.Items
{
    public class PobierzZKsefOption : IProgressOption
    {
        public TypFakturyKsef KsefInvoiceType { get; set; }
    }
}
