namespace Common.Enums
{
    /// <summary>
    /// Income tax rule of a taxpayer.
    /// </summary>
    public enum PodatekDochodowy
    {
    }
}
