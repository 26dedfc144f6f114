namespace Common.Enums
{
    /// <summary>
    /// Kind of an attribute of a register entry in the accounting host: the document's own, a
    /// JPK_VAT one or a JPK_FA one.
    /// </summary>
    public enum AtrybutOptima
    {
        Document,
        JpkVAT,
        JpkFA
    }
}
