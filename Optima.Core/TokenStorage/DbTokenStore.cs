/*
 * Persists tokens per operator in the CDN.KSeFTokens table of the company database, encrypting
 * each value with AesTokenProtector before writing and decrypting it after reading. Storing first
 * removes earlier rows of the same type and operator. Each reader returns the newest row of a
 * fixed type, chosen by the highest KFT_KFTId. Every method opens its own connection from the
 * factory and disposes it when done.
 */
using Dapper;
using KSeFConnector.ApiKsef.Models.Authorization;
using KSeFTokenRepository;
using Optima.Core.Abstractions;
using Optima.Core.KSeF.Token;
using System;
using System.Threading.Tasks;

namespace TokenStorage
{
    internal class DbTokenStore : ITokenRepository
    {
        private readonly IOptimaDbConnectionFactory _connectionFactory;
        public DbTokenStore(IOptimaDbConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// The delete and the insert run one after the other on separate connections, so earlier
        /// rows of this type and operator are removed before the new row is written.
        /// </summary>
        public async Task StoreToken(string token, DateTime expirationDate, TokenType tokenType, int operatorId)
        {
            if (string.IsNullOrEmpty(token))
                throw new ArgumentNullException(nameof(token));

            await DeleteTokens(tokenType, operatorId);

            var protector = GetProtector();
            var encryptedToken = protector.Encrypt(token);

            // Dapper binds each property to the SQL parameter of the same name. The enum is stored
            // as its integer value, and expirationDate becomes KFT_ValidUntil.
            var param = new
            {
                token = encryptedToken,
                type = (int)tokenType,
                validUntil = expirationDate,
                contextId = string.Empty,
                operatorId = operatorId
            };

            using (var db = _connectionFactory.CreateCompanyConnection())
            {
                await db.ExecuteAsync(@"
                INSERT INTO CDN.KSeFTokens (KFT_Token, KFT_Type, KFT_ValidUntil, KFT_ContextId, KFT_OpeId)
                VALUES (@token, @type, @validUntil, @contextId, @operatorId)", param);
            }
        }

        /// <summary>
        /// Public entry to the same delete that StoreToken runs before inserting.
        /// </summary>
        public async Task DeleteAll(TokenType tokenType, int operatorId)
        {
            await DeleteTokens(tokenType, operatorId);
        }

        private async Task DeleteTokens(TokenType tokenType, int operatorId)
        {
            var param = new
            {
                type = (int)tokenType,
                operatorId = operatorId
            };

            using (var db = _connectionFactory.CreateCompanyConnection())
            {
                await db.ExecuteAsync(
                "DELETE FROM CDN.KSeFTokens WHERE KFT_Type = @type AND KFT_OpeId = @operatorId",
                 param);
            }
        }

        public async Task<TokenInfo> GetTokenInfo(int operatorId)
        {
            using (var db = _connectionFactory.CreateCompanyConnection())
            {
                // Only type 2 rows still valid by the database server clock are considered. With
                // no match Dapper returns the default tuple, whose null Token leads to the null
                // return below.
                var row = await db.QueryFirstOrDefaultAsync<(string Token, DateTime ValidUntil)>(@"
                SELECT TOP 1 KFT_Token, KFT_ValidUntil
                FROM CDN.KSeFTokens
                WHERE KFT_Type = @type AND KFT_ValidUntil > GETDATE() and KFT_OpeId = @operatorId
                ORDER BY KFT_KFTId DESC",
                    new { type = 2, operatorId });

                if (row.Token == null || string.IsNullOrEmpty(row.Token))
                    return null;
                var refreshTokenDecryted = GetProtector().Decrypt(row.Token);
                return new TokenInfo
                {
                    Token = refreshTokenDecryted,
                    ValidUntil = row.ValidUntil
                };
            }
        }

        /// <summary>
        /// Reads type 3 rows and, unlike GetTokenInfo, applies no expiry filter, so the newest row
        /// is returned even if it has expired.
        /// </summary>
        public async Task<string> GetTokenValue(int operatorId)
        {
            using (var db = _connectionFactory.CreateCompanyConnection())
            {
                string token = await db.QueryFirstOrDefaultAsync<string>(@"
                SELECT TOP 1 KFT_Token
                FROM CDN.KSeFTokens
                WHERE KFT_Type = @type AND KFT_OpeId = @operatorId
                ORDER BY KFT_KFTId DESC",
                     new { type = 3, operatorId });

                if (string.IsNullOrEmpty(token))
                    return null;
                return GetProtector().Decrypt(token);
            }
        }

        /// <summary>
        /// Builds a new protector on each call from the same key string, so every stored and read
        /// value uses one key.
        /// </summary>
        private ITokenProtector GetProtector()
        {
            string keyString = "TOKEN_PROTECTION_KEY_PLACEHOLDER";
            return new AesTokenProtector(keyString);
        }
    }
}
