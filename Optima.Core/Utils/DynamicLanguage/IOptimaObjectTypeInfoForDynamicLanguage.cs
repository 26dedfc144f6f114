/*
 * Exposes one object's data to the dynamic language as get-only properties: type, subtype and ID,
 * number, name and description, subject, value and currency, dates, e-mail recipients and further
 * fields.
 */
using System;

namespace Optima.Utils.DynamicLanguage
{
    public interface IOptimaObjectTypeInfoForDynamicLanguage
    {
        int Type { get; }

        int SubType { get; }

        int ID { get; }

        string FullNumber { get; }

        string Name { get; }

        string Description { get; }

        int SubjectId { get; }

        int SubjectType { get; }

        double Value { get; }

        string Currency { get; }

        DateTime Date { get; }

        DateTime DateLimit { get; }

        string EMailTo { get; }

        string EMailCC { get; }

        int ModOpeId { get; }

        string Pesel { get; }

        DateTime BirthDate { get; }

        string PasswordForPrintout { get; }

        int DefaultFormProcedureID { get; }
    }
}
