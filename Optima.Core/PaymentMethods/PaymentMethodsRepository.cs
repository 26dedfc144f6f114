/*
 * Finds the id of an active payment form in the company database, either by its KSeF code or by
 * its name. Each call opens its own company connection and disposes it when the query ends. A null
 * argument returns null without querying the database.
 */
using System;
using System.Threading.Tasks;
using Dapper;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Imports.Abstractions;

namespace PaymentMethods;

/// <summary>
/// Repository dla operacji na formach płatności w bazie firmy.
/// </summary>
internal class PaymentMethodsRepository : IPaymentMethodsRepository
{
    private readonly IOptimaDbConnectionFactory _connectionFactory;
    public PaymentMethodsRepository(IOptimaDbConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    public async Task<int?> GetPaymentFormIdByKsefIdAsync(int? ksefId)
    {
        if (ksefId is null)
            return null;
        
        using var db = _connectionFactory.CreateCompanyConnection();
        // IF EXISTS/ELSE returns a single NULL row when no active form matches, so the scalar
        // comes back null. Forms with FPl_NieAktywny other than 0 are ignored. Without an ORDER
        // BY, which row is returned is not fixed when several active forms share the KSeF id.
        return await db.ExecuteScalarAsync<int?>(
            @"
            IF EXISTS (SELECT 1 FROM cdn.FormyPlatnosci WHERE FPl_NieAktywny = 0 AND FPl_KSeFId = @KSeFId)
                SELECT TOP 1 FPl_FPlId 
                FROM cdn.FormyPlatnosci 
                WHERE FPl_NieAktywny = 0 AND FPl_KSeFId = @KSeFId;
            ELSE 
                SELECT NULL;
            ", 
            new { KSeFId = ksefId });
    }
    
    public async Task<int?> GetPaymentFormIdByNameAsync(string? name)
    {
        if (name is null)
            return null;
        
        using var db = _connectionFactory.CreateCompanyConnection();
        // Follows the same pattern as the KSeF lookup but compares FPl_Nazwa with the given name.
        // An empty string is still queried, because only null returns early.
        return await db.ExecuteScalarAsync<int?>(
            @"
            IF EXISTS (SELECT 1 FROM cdn.FormyPlatnosci WHERE FPl_NieAktywny = 0 AND FPl_Nazwa = @Name)
                SELECT TOP 1 FPl_FPlId 
                FROM cdn.FormyPlatnosci 
                WHERE FPl_NieAktywny = 0 AND FPl_Nazwa = @Name;
            ELSE 
                SELECT NULL;
            ", 
            new { Name = name });
    }
}
