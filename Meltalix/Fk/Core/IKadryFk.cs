namespace Fk.Core
{
    /// <summary>
    /// The HR and payroll part of an accounting program.
    /// </summary>
    public interface IKadryFk
    {
    }
}
