/*
 * Lists invoice correction kinds with implicit values counted from 0. NoCorrection is 0 and
 * therefore the default, and inserting a member shifts every later value.
 */
namespace Optima.Core.KSeF.Exports.Dto.Enums
{
    public enum CorrectionType
    {
        NoCorrection,
        QuantityCorrection,
        ValueCorrection,
        RateCorrection,
        CorrectionNote,
        BorderCorrection,
        CollectiveCorrection,
        DataCorrection,
        ExchangeRateCorrection
    }
}
