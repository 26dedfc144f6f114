namespace Optima.Core.HrPayroll.Payrolls.Models
{
    /// <summary>
    /// Represents a data set containing information about an employee.
    /// </summary>
    public class PracownikDataSet
    {
        /// <summary>
        /// Gets or sets the employee identifier.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the abbreviation.
        /// </summary>
        public string Akronim { get; set; }
    }
}
