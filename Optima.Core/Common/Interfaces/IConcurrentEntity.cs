namespace Optima.Common.Interfaces
{
	/// <summary>
	/// An entity read from the host that is written back through the host's object of the same id.
	/// </summary>
	public interface IConcurrentEntity
	{
		int? Id { get; }

		string ConcurrencyToken { get; }
	}
}
