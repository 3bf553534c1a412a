/*
 * Reads the licence rows of the Flap database as the API does (Lisans rows whose Deger2 is "Y",
 * Kod decrypted with "Modul" and Deger with "Yetki") and keeps the result in static state:
 * HasLicense when any row reads, LicenseDetails.FlapApi when module V3M048 is on. A database that
 * can't be reached yet counts as no licence, so the auto-start loop can try again.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using ZensaRo.Api.Log;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Infrastructure.Security;

namespace ZensaRo.Option.Classes;

public class LicenseDetails
{
    public bool FlapApi { get; set; }
}

public class LicenseService
{
    public static bool HasLicense { get; set; }

    public static LicenseDetails LicenseDetails { get; } = new();

    private readonly IDbConnection _connection;

    public LicenseService(IDbConnection connection) => _connection = connection;

    public async Task GetLicenseAsync()
    {
        try
        {
            var rows = await _connection.QueryAsync<Lisans>("SELECT Kod, Deger FROM Lisans WHERE Deger2 = @Deger2", new { Deger2 = "Y" });
            var modules = rows
                .Select(r => (Kod: Crypto.SifreyiCozAES(r.Kod, "Modul"), Deger: Crypto.SifreyiCozAES(r.Deger, "Yetki")))
                .Where(m => !string.IsNullOrEmpty(m.Kod) && !string.IsNullOrEmpty(m.Deger))
                .ToList();
            HasLicense = modules.Count > 0;
            LicenseDetails.FlapApi = modules.Any(m => m.Kod == "V3M048" && bool.TryParse(m.Deger.Trim(), out var on) && on);
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
            HasLicense = false;
            LicenseDetails.FlapApi = false;
        }
    }
}
