namespace Common.Enums
{
    /// <summary>
    /// Kind of a client's recurring fee: the monthly bookkeeping fee or the payroll fee.
    /// </summary>
    public enum PlatnoscKntTyp
    {
        PodatekMies,
        PodatekKadry
    }
}
