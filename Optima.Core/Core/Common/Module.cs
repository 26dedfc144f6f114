/*
 * Named module values; None and Base share 0, and the rest count up from KP at 1 to OA at 20.
 */
namespace Optima.Core.Common
{
    public enum Module
    {
        None,
        Base = None,
        KP,
        KH,
        KHP,
        ST,
        FA,
        MAG,
        PK,
        PKXL,
        CRM,
        ANL,
        DET,
        BIU,
        SRW,
        OBD,
        KB,
        KBP,
        HAP,
        CRMP,
        ADM,
        OA,
    }
}
