namespace Fk.Core.Attributes
{
    /// <summary>
    /// Names of the register-entry kinds a creator creates.
    /// </summary>
    public enum TypeRvatStrings
    {
        RvatSale
    }
}
