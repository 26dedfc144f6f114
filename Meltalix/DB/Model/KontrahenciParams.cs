namespace Meltalix.DB.Model
{
    /// <summary>
    /// A client's switches for the automatic invoices.
    /// </summary>
    public class KontrahenciParams
    {
        public virtual bool FaktobotNieLiczOdsetek { get; set; }
    }
}
