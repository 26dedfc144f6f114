namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// Bank events (cash and bank records) of an accounting program.
    /// </summary>
    public interface IZdarzeniaBnkManager
    {
        void Init(IProgramFKClass program);
    }
}
