using Optima.Core.Common;

namespace Optima.Core.FixedAssets.Config
{
    /// <summary>
    /// An accounting period by months: it starts in the given month and lasts Length months.
    /// </summary>
    public class AccountingPeriodYmData
    {
        public AccountingPeriodYmData(int oobId, string symbol, int year, int month, int length)
        {
            OObId = oobId;
            Symbol = symbol;
            Length = length;
            Start = new YearMonth(year, month);
            End = Start.WithAddedMonths(length - 1);
        }

        public int OObId { get; }
        public string Symbol { get; }
        public int Length { get; }
        public YearMonth Start { get; }
        public YearMonth End { get; }
    }
}
