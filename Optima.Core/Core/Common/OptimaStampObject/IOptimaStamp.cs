using System;

namespace Optima.Core.Common.OptimaStampObject
{
    /// <summary>
    /// Describes logic of object's and employee's connection, that calls this object.
    /// </summary>
    public interface IOptimaStamp : OptimaDbContext.IBeforeSaveOptimaDbContext, OptimaDbContext.IAfterSaveOptimaDbContext, IParentInitializeObject
    {
        /// <summary>
        /// ID pracownika, przez którego rekord został stworzony.
        /// </summary>
        int? StaZalId { get; set; }

        /// <summary>
        /// ID operatora, przez którego rekord został stworzony
        /// </summary>
        int? OpeZalId { get; set; }

        /// <summary>
        /// Data utworzenia
        /// </summary>
        DateTime? TS_Zal { get; set; }

        /// <summary>
        /// Data modyfikacji
        /// </summary>
        DateTime? TS_Mod { get; set; }

        /// <summary>
        /// ID pracownika, przez którego rekord został zmodyfikowany
        /// </summary>
        int? StaModId { get; set; }

        /// <summary>
        /// ID operatora, przez którego rekord został zmodyfikowany
        /// </summary>
        int? OpeModId { get; set; }

        /// <summary>
        /// The four string members below have no counterpart in the shown hooks or factory.
        /// </summary>
        string OpeModKod { get; set; }

        string OpeModNazwisko { get; set; }

        string OpeZalKod { get; set; }

        string OpeZalNazwisko { get; set; }
    }
}
