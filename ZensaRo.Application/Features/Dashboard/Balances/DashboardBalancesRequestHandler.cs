/*
 * Builds today's balance snapshot from four reads made in order on one connection. The day's
 * totals procedure supplies the cash and bank figures, and raw SQL sums the positive customer
 * balances. The stock inventory procedure is valued with the requested calculation method. A
 * cheque and note listing runs through the stored procedure repository. Each figure starts at zero
 * and stays zero when its read finds nothing. A database exception in the first three reads ends
 * the request, while a failed repository result only leaves the portfolio total at zero.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
namespace ZensaRo.Application.Features.Dashboard.Balances
{
    public class DashboardBalancesRequestHandler : IRequestHandler<DashboardBalancesRequest, Response<DashboardBalancesResponse>>
    {
        private readonly AppDbContext _db;
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        public DashboardBalancesRequestHandler(AppDbContext db, IStoredProcedureRepository storedProcedureRepository)
        {
            _db = db;
            _storedProcedureRepository = storedProcedureRepository;
        }
        public async Task<Response<DashboardBalancesResponse>> Handle(DashboardBalancesRequest request, CancellationToken cancellationToken)
        {
            // Blank or whitespace values fall back to SonAlis. Any other text goes to the
            // inventory procedure unchanged.
            var calculationType = string.IsNullOrWhiteSpace(request.CalculationType) ? "SonAlis" : request.CalculationType;
            // The window is today by the server's local clock, from midnight to 23:59:59.997, the
            // last moment SQL datetime can hold, so the parameter is not rounded up to the next
            // midnight. It does not depend on any request input.
            var filterStart = DateTime.Today;
            var filterEnd = DateTime.Today.AddDays(1).AddMilliseconds(-3);
            var connection = _db.Database.GetDbConnection();
            if (connection.State != ConnectionState.Open)
                await connection.OpenAsync(cancellationToken);

            decimal cashBalance = 0m;
            decimal bankBalance = 0m;
            decimal totalDebtorsBalance = 0m;
            decimal stockInventoryTotal = 0m;
            decimal portfolioChequesTotal = 0m;

            // 1) Assets: p_ToplamTutarlar (day-based window like dashboard summary)
            await using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "p_ToplamTutarlar";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Tarih", filterStart));
                cmd.Parameters.Add(new SqlParameter("@Tarih2", filterEnd));

                await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
                while (await reader.ReadAsync(cancellationToken))
                {
                    var tipOrd = reader.GetOrdinal("Tip");
                    var totalOrd = reader.GetOrdinal("Toplam");
                    var tip = reader.IsDBNull(tipOrd) ? "" : reader.GetString(tipOrd);
                    var toplam = reader.IsDBNull(totalOrd) ? 0m : Convert.ToDecimal(reader.GetValue(totalOrd), CultureInfo.InvariantCulture);

                    // Rows are matched by words inside Tip, not by exact names. A later matching
                    // row overwrites an earlier one rather than adding to it, and a single row can
                    // set both figures.
                    if (IsCashBalance(tip))
                        cashBalance = toplam;
                    if (IsBankBalance(tip))
                        bankBalance = toplam;
                }
            }

            // 2) Total debtors: CariHareketler ile hesaplanan borç bakiyeleri (pozitif bakiyeli Borc-Alacak toplamı)
            await using (var cmd = connection.CreateCommand())
            {
                // Nets debits against credits for each customer account and sums only the accounts
                // left owing. An account with 500 debit and 200 credit adds 300, while one with
                // 100 debit and 400 credit is dropped rather than subtracting 300. Movements count
                // when Silindi is null or 0. Accounts must have Durum 1 and a Silindi that is not
                // 1.
                cmd.CommandText = @"SELECT COALESCE(SUM(x.Balance), 0) AS TotalDebtorsBalance
FROM (
    SELECT
        (SUM(ch.Borc) - SUM(ch.Alacak)) AS Balance
    FROM CariHareketleri ch WITH (NOLOCK)
    INNER JOIN Cariler c WITH (NOLOCK) ON c.CariID = ch.CariID
    WHERE (ch.Silindi = 0 OR ch.Silindi IS NULL)
      AND (c.Silindi <> 1 OR c.Silindi IS NULL)
      AND c.Durum = 1
    GROUP BY ch.CariID
    HAVING (SUM(ch.Borc) - SUM(ch.Alacak)) > 0
) x";
                cmd.CommandType = CommandType.Text;
                // COALESCE already turns an empty set into 0. The null and DBNull check also
                // covers a missing scalar.
                var value = await cmd.ExecuteScalarAsync(cancellationToken);
                totalDebtorsBalance = value == null || value == DBNull.Value
                    ? 0m
                    : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }

            // 3) Inventory: pr_StokEnvanterRaporu required parameters
            await using (var cmd = connection.CreateCommand())
            {
                // Only the calculation type varies. Every other parameter is fixed, with nulls or
                // empty strings in most of the filter slots.
                cmd.CommandText = "pr_StokEnvanterRaporu";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@Baslangic", DBNull.Value));
                cmd.Parameters.Add(new SqlParameter("@Bitis", DBNull.Value));
                cmd.Parameters.Add(new SqlParameter("@StokID", -1));
                cmd.Parameters.Add(new SqlParameter("@HesaplamaTipi", calculationType));
                cmd.Parameters.Add(new SqlParameter("@Satis", "A"));
                cmd.Parameters.Add(new SqlParameter("@StokIsim", ""));
                cmd.Parameters.Add(new SqlParameter("@GrupKodu1IDStok", DBNull.Value));
                cmd.Parameters.Add(new SqlParameter("@GrupKodu2IDStok", DBNull.Value));
                cmd.Parameters.Add(new SqlParameter("@GrupKodu3IDStok", DBNull.Value));
                cmd.Parameters.Add(new SqlParameter("@GrupKodu4IDStok", DBNull.Value));
                cmd.Parameters.Add(new SqlParameter("@GrupKodu5IDStok", DBNull.Value));
                cmd.Parameters.Add(new SqlParameter("@GrupKodu6IDStok", DBNull.Value));
                cmd.Parameters.Add(new SqlParameter("@DepoID", ""));
                cmd.Parameters.Add(new SqlParameter("@Durumu", 1));
                cmd.Parameters.Add(new SqlParameter("@SifirDahil", false));
                cmd.Parameters.Add(new SqlParameter("@EksiDahil", false));

                await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);
                while (await reader.ReadAsync(cancellationToken))
                {
                    // Column values are converted from whatever numeric type they hold. Only rows
                    // with a positive remaining quantity and a positive unit price add quantity
                    // times price. For example, 10 units at 2.5 add 25, while negative stock or
                    // zero-priced rows add nothing.
                    var stockQtyOrd = reader.GetOrdinal("KalanMiktar");
                    var priceOrd = reader.GetOrdinal("EnvanterBirimFiyat");

                    var stockQty = reader.IsDBNull(stockQtyOrd) ? 0m : Convert.ToDecimal(reader.GetValue(stockQtyOrd), CultureInfo.InvariantCulture);
                    var envanterUnitValue = reader.IsDBNull(priceOrd) ? 0m : Convert.ToDecimal(reader.GetValue(priceOrd), CultureInfo.InvariantCulture);
                    if (stockQty > 0 && envanterUnitValue > 0)
                        stockInventoryTotal += stockQty * envanterUnitValue;
                }
            }

            // 4) Portfolyo Çekleri ve Senetleri: p_CekSenetListesi
            var islemTuru = "'Müşteri Çeki','Müşteri Senedi','Kendi Çekim','Kendi Senedim'";
            var cekTipi = "'Portföy'";

            decimal tutar1 = 0m;
            decimal tutar2 = 0m;
            // Keys are given without the at sign and wrapped by the typed ParamHelpers. Tutar1 and
            // Tutar2 are both 0, and every date filter is null.
            var config = new Dictionary<string, object>
            {
                { "Gosterim", ParamHelpers.Int32(int.MaxValue) },
                { "Sayfa", ParamHelpers.Int32(0) },
                { "IslemTuru", ParamHelpers.NVarChar(islemTuru) },
                { "KayitTarihi1", ParamHelpers.DateTime2(null) },
                { "KayitTarihi2", ParamHelpers.DateTime2(null) },
                { "BordroNo", ParamHelpers.NVarChar("") },
                { "CariKod", ParamHelpers.NVarChar("") },
                { "CariIsim", ParamHelpers.NVarChar("") },
                { "VadeTarihi1", ParamHelpers.DateTime2(null) },
                { "VadeTarihi2", ParamHelpers.DateTime2(null) },
                { "Tutar1", ParamHelpers.DecimalNumber(tutar1) },
                { "Tutar2", ParamHelpers.DecimalNumber(tutar2) },
                { "CekTipi", ParamHelpers.NVarChar(cekTipi) },
                { "AsilBorclu", ParamHelpers.NVarChar("") },
                { "CiroEden", ParamHelpers.NVarChar("") },
                { "CiroEdilen", ParamHelpers.Int32(-1) },
                { "HesapNo", ParamHelpers.NVarChar("") },
                { "IbanNo", ParamHelpers.NVarChar("") },
                { "Banka", ParamHelpers.NVarChar("") },
                { "Sube", ParamHelpers.NVarChar("") },
                { "Ilce", ParamHelpers.NVarChar("") },
                { "Il", ParamHelpers.NVarChar("") },
                { "Seri", ParamHelpers.NVarChar("") },
                { "TakipNo", ParamHelpers.NVarChar("") },
                { "Aciklama1", ParamHelpers.NVarChar("") },
                { "Aciklama2", ParamHelpers.NVarChar("") }
            };

            // The sum covers every row: Sayfa 0 with Gosterim int.MaxValue. A failed or null
            // result leaves the total at zero without failing the response, and a null Tutar
            // counts as zero.
            var portfolioResult = await _storedProcedureRepository.ExecuteQueryAsync<CekSenetListesi>("p_CekSenetListesi", config);
            if (portfolioResult.IsSuccess && portfolioResult.Data != null)
            {
                portfolioChequesTotal = portfolioResult.Data.Sum(x => x.Tutar ?? 0m);
            }

            return Response<DashboardBalancesResponse>.SuccessResult(new DashboardBalancesResponse
            {
                CashBalance = cashBalance,
                BankBalance = bankBalance,
                TotalDebtorsBalance = totalDebtorsBalance,
                StockInventoryTotal = stockInventoryTotal,
                PortfolioChequesTotal = portfolioChequesTotal
            });
        }

        /// <summary>
        /// Uses case-insensitive ordinal substring checks after trimming. A Tip must contain both
        /// kasa and baki, so a value naming only kasa does not match.
        /// </summary>
        private static bool IsCashBalance(string? tip)
        {
            if (string.IsNullOrWhiteSpace(tip))
                return false;

            tip = tip.Trim();

            return tip.Contains("kasa", StringComparison.OrdinalIgnoreCase)
                   && tip.Contains("baki", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Same test as IsCashBalance, with banka in place of kasa. A null or blank Tip never
        /// matches.
        /// </summary>
        private static bool IsBankBalance(string? tip)
        {
            if (string.IsNullOrWhiteSpace(tip))
                return false;

            tip = tip.Trim();

            return tip.Contains("banka", StringComparison.OrdinalIgnoreCase)
                   && tip.Contains("baki", StringComparison.OrdinalIgnoreCase);
        }
    }
}
