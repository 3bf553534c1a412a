/*
 * Reads user records and reads or writes per-user mobile permission settings through one injected
 * IDbConnection, using Dapper queries. LoginAsync only checks that a matching Kullanici row
 * exists: it returns nothing and throws ArgumentException when none is found. GetPermissionsAsync
 * maps the user's MobilYetkiler row into a MobilePermissions model, and SetPermissionAsync updates
 * or inserts one column of that row. The other three methods log any exception and then rethrow
 * it, so callers still see the failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dapper;

namespace ZensaRo.Option.Classes
{
    public class MobilePermissionService
    {

        private IDbConnection _sysDb;
        /// <summary>
        /// The connection is kept for every later call and this class never disposes it.
        /// </summary>
        public MobilePermissionService(IDbConnection sysDb)
        {
            this._sysDb = sysDb;
        }
        public async Task LoginAsync(string userName, string password)
        {
            var sqlQuery = "SELECT * FROM Kullanici WHERE KullaniciAdi = @UserName AND Parola = @Password";

            var parameters = new
            {
                UserName = userName,
                Password = password
            };

            // QueryFirstOrDefaultAsync yields null when no row matches, which is the only failure
            // signal this method uses.
            var user = await _sysDb.QueryFirstOrDefaultAsync<dynamic>(sqlQuery, parameters).ConfigureAwait(false);

            if (user == null)
            {
                throw new ArgumentException("Geçersiz kullanıcı adı ya da parola!");
            }
        }
        public async Task<IEnumerable<User>> GetUsersAsync()
        {
            try
            {

                // Rows whose KullaniciAdi is 'admin' are left out.
                var x = await _sysDb.QueryAsync<dynamic>("SELECT * FROM Kullanici WHERE KullaniciAdi != 'admin'").ConfigureAwait(false);
                // Select is deferred, so rows are mapped to User only when the caller enumerates
                // the result.
                return x.Select(i => new User
                {
                    Uid = i.ID,
                    UserName = i.KullaniciAdi,
                    FirstName = i.Adi,
                    LastName = i.Soyadi
                });
            }
            catch (Exception ex)
            {
                ZensaRo.Api.Log.Logger.WriteException(ex);
                throw;
            }
        }
        public async Task<MobilePermissions> GetPermissionsAsync(string userName)
        {
            try
            {
                var result = await _sysDb.QueryFirstOrDefaultAsync<dynamic>(
                "SELECT * FROM MobilYetkiler WHERE KullaniciAdi = @UserName",
                new { UserName = userName }
                ).ConfigureAwait(false);

                // With no matching row, result is null, so Uid becomes 0 and every flag false; a
                // NULL column value also becomes false through ??. CompanyCode is always
                // "RESTAURANT".
                var model = new MobilePermissions
                {
                    Uid = result?.Uid ?? 0,
                    CompanyCode = "RESTAURANT",
                    IsMobileUser = result?.MobilKullanici ?? false,
                    AllowCancel = result?.IptalEdebilsin ?? false,
                    AllowCancelPrinted = result?.YazdirilaniIptalEdebilsin ?? false,
                    AllowCancelTable = result?.MasaIptalEdebilsin ?? false,
                    AllowChangePrice = result?.FiyatDegistirebilsin ?? false,
                    AllowCollectPayment = result?.HesapAlabilsin ?? false,
                    AllowDiscount = result?.IndirimYapabilsin ?? false,
                    AllowOfferTreat = result?.IkramYapabilsin ?? false,
                    AllowPrintCheck = result?.HesapYazdirabilsin ?? false,
                    AllowTransferTable = result?.MasaAktarabilsin ?? false,
                    AllowViewQuantity = result?.MiktarGorebilsin ?? false,
                    AllowManageAllTables = result?.TumMasalaraMudehaleEdebilsin ?? false,
                    AllowReprint = result?.TekrarYazdirabilsin ?? false

                };

                return model;
            }
            catch (Exception ex)
            {
                ZensaRo.Api.Log.Logger.WriteException(ex);
                throw;
            }


        }

        public async Task SetPermissionAsync(string key, bool value, string userName)
        {
            try
            {

                // The key is spliced into the SQL as a column name, so only letters, digits and
                // underscores pass; "IptalEdebilsin" is accepted, "Iptal Edebilsin" throws.
                if (string.IsNullOrWhiteSpace(key) || !Regex.IsMatch(key, @"^[A-Za-z0-9_]+$"))
                {
                    throw new ArgumentException("Geçersiz yetki kodu.", nameof(key));
                }

                // An existing row gets only this one column updated; otherwise a new row is
                // inserted with the user name and this column, and its other columns are left to
                // the table's defaults.
                var sql = $@"
				IF EXISTS (
					SELECT 1 
					FROM MobilYetkiler 
					WHERE KullaniciAdi = @UserName
				)
				BEGIN
					UPDATE MobilYetkiler 
					SET [{key}] = @Value 
					WHERE KullaniciAdi = @UserName;
				END
				ELSE
				BEGIN
					INSERT INTO MobilYetkiler (KullaniciAdi, [{key}])
					VALUES (@UserName, @Value);
				END";

                await _sysDb.ExecuteAsync(sql, new { Value = value, UserName = userName }).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                ZensaRo.Api.Log.Logger.WriteException(ex);
                throw;
            }
        }
    }
}
