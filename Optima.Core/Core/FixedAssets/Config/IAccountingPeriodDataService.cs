/*
 * Defines accountancy types numbered 1 to 3 and a lookup that returns accounting period data keyed
 * by int for a range of years given by fromYear and toYear.
 */
using System.Collections.Generic;

namespace Optima.Core.FixedAssets.Config
{
    public enum AccountingType
    {
        e_MK_RodzajKsiegowosci_Ryczalt = 1,
        e_MK_RodzajKsiegowosci_KPiR = 2,
        e_MK_RodzajKsiegowosci_Kontowa = 3
    }

    public interface IAccountingPeriodDataService
    {

        IDictionary<int, AccountingPeriodYmData> GetAccountingPeriodsDictionary(int fromYear, int toYear);
    }
}
