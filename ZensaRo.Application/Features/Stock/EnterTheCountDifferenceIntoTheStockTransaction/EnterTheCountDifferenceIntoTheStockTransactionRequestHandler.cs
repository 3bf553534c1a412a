/*
 * Handles the count-difference request by checking two stock permissions, reading the user's name
 * and branch from the claims, and then doing all database work in one transaction. It loads the
 * counts for the request date through a stored procedure and groups them by StokID and DepoID into
 * a DataTable with summed base quantities. Each group is compared with a balance, taken from
 * GetWarehouseBalance when it returns rows and otherwise from incoming minus outgoing movement
 * totals. Each difference is saved through p_StokHareketiKaydet with a price from
 * StockCostCalculate, and the new movement IDs are collected. The counts for the date are marked
 * processed last.
 */
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Interfaces;
using MediatR;
using ZensaRo.Application.Services;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Extensions;
using ZensaRo.Domain.Repositories;
using System.Data;
using System.Threading.Tasks;
using System.Linq;
using ZensaRo.Domain.Common;
using ZensaRo.Application.Models.Stock.Entity;
namespace ZensaRo.Application.Features.Stock.EnterTheCountDifferenceIntoTheStockTransaction;

/// <summary>
/// Holds no state apart from its injected services; each Handle call builds its own lists and
/// tables, so nothing carries over between requests.
/// </summary>
public class EnterTheCountDifferenceIntoTheStockTransactionRequestHandler : IRequestHandler<EnterTheCountDifferenceIntoTheStockTransactionRequest, Response<EnterTheCountDifferenceIntoTheStockTransactionResponse>>
{
    /// <summary>
    /// Runs the count-reading and movement-saving stored procedures and provides the transaction
    /// wrapper used by Handle.
    /// </summary>
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Supplies the Stok and StokStokSayim flags checked at the start of Handle.
    /// </summary>
    private readonly UserPermissionService _permission;
    /// <summary>
    /// Used for balance lookups, movement totals, unit cost and the final processed marking.
    /// </summary>
    private readonly IStockRepository _stockRepository;
    /// <summary>
    /// Gives access to the current user's claims.
    /// </summary>
    private readonly IHttpContextAccessor _httpContext;

    public EnterTheCountDifferenceIntoTheStockTransactionRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository, IHttpContextAccessor contextAccessor)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
        _stockRepository = stockRepository;
        _httpContext = contextAccessor;
    }

    /// <summary>
    /// Returns a Response wrapping the created movement IDs, or a failed Response carrying either
    /// the count procedure's error message or an exception message; exceptions are never rethrown.
    /// </summary>
    public async Task<Response<EnterTheCountDifferenceIntoTheStockTransactionResponse>> Handle(EnterTheCountDifferenceIntoTheStockTransactionRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both the general stock permission and the stock-count permission are required.
            // Missing either throws ForbiddenException, which the catch at the end turns into a
            // failed Response.
            if (!_permission.UserPermissions.Stok)
            {
                throw new ForbiddenException();
            }

            if (!_permission.UserPermissions.StokStokSayim)
            {
                throw new ForbiddenException();
            }

            //StokID-DepoID Bazında sayım girilen stokları getirelim.
            var user = _httpContext.HttpContext.User;
            // Read before the transaction starts; the user name is stored as the recording user on
            // each movement and on the processed marking, and the branch becomes @SubeID.
            var _UserName = ClaimsExtensions.GetUserName(user);
            var _UserId = ClaimsExtensions.GetUserIdValue(user);
            var _FullName = ClaimsExtensions.GetFullName(user);
            var _branchId= ClaimsExtensions.GetBranchId(user);

            // All reads and writes below run inside one call at ReadCommitted isolation, and the
            // callback's return value becomes Handle's result.
            return await _storedProcedureRepository.ExecuteInTransactionAsync(async tran =>
            {
                //Stok Sayımları Getirilir.
                var listStokSayimi = new Dictionary<string, object>()
                {
                    { "@TARIH",Convert.ToDateTime(request.Date.ToString("yyyy-MM-dd"))},
                };
                // @TARIH is the request date with its time removed by formatting to yyyy-MM-dd and
                // parsing back. IsSuccess then decides between posting movements and failing with
                // the procedure's ErrorMessage.
                var StokSayimi = await _storedProcedureRepository.ExecuteQueryAsync<StokSayimListesi>("p_StokSayimGetir_Isle", listStokSayimi);
                // Collects the ID returned for every saved movement in posting order; the list is
                // returned in the response.
                List<int> stokHareketIds = new List<int>();

                //Kaydedilen Sayımlar varsa applikasyon Katmanında StokId-DepoID Bazında Gruplandırlıp StokHareket kaydı oluşturulur.
                if (StokSayimi.IsSuccess)
                {
                    // Schema for one aggregated count per item and warehouse. When there are no
                    // groups, the empty table is cloned, so the loop below runs zero times.
                    var newTable = new DataTable();
                    newTable.Columns.Add("StokID", typeof(int));
                    newTable.Columns.Add("TemelMiktar", typeof(decimal));
                    newTable.Columns.Add("TemelBirim", typeof(string));
                    newTable.Columns.Add("DepoID", typeof(int));

                  // Lazy query: each enumeration regroups and creates fresh rows, so Any and
                  // CopyToDataTable each run it. Example: counts of 5 and 3 for StokID 7 in DepoID
                  // 2 become one row with TemelMiktar 8.
                  var StokSayimiDataRows= StokSayimi.Data
                    .GroupBy(x => new { x.StokID, x.DepoID })  // Aggregate the rows by StokID and DepoID.
                    .Select(g =>
                    {
                        // Create a new row
                        var newRow = newTable.NewRow();

                        // Assign values to the columns
                        newRow["StokID"] = g.Key.StokID;  // StokID value is part of the grouping key
                        newRow["TemelMiktar"] = g.Sum(r => r.TemelMiktar);  // Sum TemelMiktar for grouped rows
                        newRow["TemelBirim"] = g.Select(r => r.TemelBirim).FirstOrDefault();  // Get the TemelBirim (assumed to be the same for all rows in the group)
                        // A null DepoID forms its own group and is stored as -1. The -1 test in the
                        // movement parameters sends a null warehouse only when the stored value is
                        // -1.
                        newRow["DepoID"] = g.Key.DepoID ?? -1;  // DepoID value is part of the grouping key

                        return newRow;  // Return the new row directly to be added to the DataTable
                    });

                    // Convert the resulting row collection to a DataTable if there are rows; otherwise, clone the structure of newTable.
                    DataTable stokSayimiData = StokSayimiDataRows.Any() ? StokSayimiDataRows.CopyToDataTable() : newTable.Clone();

                    // The request date combined with the current time of day, used as the point in
                    // time for the balance and movement lookups; the movements themselves are
                    // dated with request.Date.
                    var dte = Convert.ToDateTime(request.Date.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
                    //Stok Sayımı Datatablesının rowları dönülür ve bakiyeleri getirilir.
                    foreach (DataRow item in stokSayimiData.Rows)
                    {
                        // Maps the CalculationType label to the code passed to StockCostCalculate.
                        // A label matching none of the four leaves the code as an empty string.
                        string? islemTur = "";
                        if (request.CalculationType == "Ağırlıklı Ortalama")
                        {
                            islemTur = "AAO";
                        }
                        else if (request.CalculationType == "Alış Fiyat 1")
                        {
                            islemTur = "AF1";
                        }
                        else if (request.CalculationType == "Son Alış Fiyatı")
                        {
                            islemTur = "SAF";
                        }
                        else if (request.CalculationType == "İlk Alış Fiyatı")
                        {
                            islemTur = "IAF ";
                        }


                        // A non-empty balance list takes the first branch. An empty one falls back
                        // to totals from the movement list.
                        var balances = await _stockRepository.GetWarehouseBalance(Convert.ToInt32(item["StokID"]), Convert.ToInt32(item["DepoID"]), dte);
                        // Each returned balance row is compared with the same counted total and
                        // posts its own movement.
                        if (balances.Count > 0) //Eğer Depo Bakiye Tablosunda Kayıt var ise
                        {
                            //Fark İhtimaline göre giri Çıktı Ayarlanıyor.
                            foreach (var balance in balances)
                            {
                                // The difference is balance minus counted total. Example: balance
                                // 10 and count 12 give -2, posted as incoming (G) of 2. Balance 10
                                // and count 7 give 3, posted as outgoing (C) of 3. Equal values
                                // post an outgoing movement of 0.
                                var miktar = Convert.ToDecimal(balance.ToplamMiktar);
                                miktar = miktar - Convert.ToDecimal(item["TemelMiktar"]);
                                var gc = "";

                                if (miktar < 0)
                                {
                                    gc = "G";
                                }
                                else
                                {
                                    gc = "C";
                                }
                                // Turns a negative difference into a positive quantity; the
                                // direction is already held in gc.
                                if (miktar <= 0)
                                {
                                    miktar = miktar * -1;
                                }
                                var temelMiktar = miktar;
                                var temelbirim = Convert.ToString(item["TemelBirim"]);
                                // Unit cost for the item by the chosen method; Tutar is this price
                                // times the quantity.
                                var fiyat = Convert.ToDecimal(await _stockRepository.StockCostCalculate(Convert.ToInt32(item["StokID"]), islemTur));

                                //Stok Hareket Kaydı için parametreler
                                var parameters = new Dictionary<string, object>
                                {
                                    {"@StokHareketleriID",-1},
                                    {"@SubeID",_branchId},
                                    {"@StokID",Convert.ToInt32(item["StokID"])},
                                    {"@IslemTarihi",request.Date},
                                    {"@BelgeNo","" },
                                    {"@BelgeTipi","Sayim" },
                                    {"@DepoID",Convert.ToInt32(item["DepoID"]) == -1 ? null : item["DepoID"] },
                                    {"@Plasiyer",null},
                                    {"@GC",gc},
                                    {"@Miktar",temelMiktar},
                                    {"@Birim",temelbirim},
                                    {"@TemelMiktar",temelMiktar},
                                    {"@TemelBirim",temelbirim},
                                    {"@Fiyat",fiyat},
                                    {"@Tutar",fiyat*temelMiktar},
                                    {"@DovizFiyat",0},
                                    {"@DovizID",null},
                                    {"@DovizTutar",0},
                                    {"@Kur",0},
                                    {"@Aciklama",request.Description},
                                    {"@KayitYapanKullanici",_UserName},
                                    {"@Tip","SS"},
                                    {"@UstID",null},
                                    {"@GrupKodu1ID",null }
                                };

                                // Saves the movement with StokHareketleriID -1, BelgeTipi Sayim
                                // and Tip SS, using the same value for Miktar and TemelMiktar and
                                // for Birim and TemelBirim. The returned scalar is read as the new
                                // movement ID.
                                var result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokHareketiKaydet", parameters);
                                if (!result.IsSuccess)
                                {
                                    throw new Exception(result.ErrorMessage);
                                }
                                stokHareketIds.Add(Convert.ToInt32(result.Data.FirstOrDefault()));

                                parameters = null;
                                gc = null;
                                temelbirim = null;
                            }
                        }
                        else
                        {
                            // Used when no balance row exists. The balance is the G total minus
                            // the C total from GetStockMovementList, each read from the Bakiye of
                            // the first returned row.
                            var miktar = Convert.ToDecimal(item["TemelMiktar"]);
                            var stokID = Convert.ToString(item["StokID"]);
                            //Stok Artık Depoya hiç giriş yapılmadı
                            // O tarihteki önceki deponun toplam girişlerinden çıkışları çıkarıp farkı girilen Kayıt miktarından Farkı alıp Stok Hareket tablosuna datayı gir
                            var stockEnterList = await _stockRepository.GetStockMovementList(Convert.ToInt32(item["StokID"]), Convert.ToInt32(item["DepoID"]), dte, "G");
                            decimal stockenter = Convert.ToDecimal(stockEnterList.FirstOrDefault().Bakiye);

                            var stockoutList = await _stockRepository.GetStockMovementList(Convert.ToInt32(item["StokID"]), Convert.ToInt32(item["DepoID"]), dte, "C");
                            decimal stockout = Convert.ToDecimal(stockoutList.FirstOrDefault().Bakiye);

                            // Example: entries of 20 and exits of 15 give 5. With a count of 8 the
                            // difference is -3, posted as incoming (G) of 3.
                            var fark = stockenter - stockout;
                            miktar = fark - miktar;

                            // Difference Calculated
                            var dif_gc = "";
                            // Same direction rule as the balance branch: a negative difference is
                            // incoming, zero or positive is outgoing, and the quantity is made
                            // positive.
                            if (miktar < 0)
                            {
                                dif_gc = "G";
                            }
                            else
                            {
                                dif_gc = "C";
                            }
                            if (miktar <= 0)
                            {
                                miktar = miktar * -1;
                            }

                            var dif_temelMiktar = miktar;
                            var dif_temelbirim = Convert.ToString(item["TemelBirim"]);
                            // Same cost lookup and parameter set as the balance branch; only the
                            // source of the balance differs.
                            var dif_fiyat = await _stockRepository.StockCostCalculate(Convert.ToInt32(item["StokID"]), islemTur);

                            //Stok Hareket Kaydı için parametreler
                            var dif_parameters = new Dictionary<string, object>
                                {
                                    {"@StokHareketleriID",-1},
                                    {"@SubeID",_branchId},
                                    {"@StokID",Convert.ToInt32(item["StokID"])},
                                    {"@IslemTarihi",request.Date},
                                    {"@BelgeNo","" },
                                    {"@BelgeTipi","Sayim" },
                                    {"@DepoID",Convert.ToInt32(item["DepoID"]) == -1 ? null : item["DepoID"] },
                                    {"@Plasiyer",null},
                                    {"@GC",dif_gc},
                                    {"@Miktar",dif_temelMiktar},
                                    {"@Birim",dif_temelbirim},
                                    {"@TemelMiktar",dif_temelMiktar},
                                    {"@TemelBirim",dif_temelbirim},
                                    {"@Fiyat",dif_fiyat},
                                    {"@Tutar",dif_fiyat*dif_temelMiktar},
                                    {"@DovizFiyat",0},
                                    {"@DovizID",null},
                                    {"@DovizTutar",0},
                                    {"@Kur",0},
                                    {"@Aciklama",request.Description},
                                    {"@KayitYapanKullanici",_UserName},
                                    {"@Tip","SS"},
                                    {"@UstID",null},
                                    {"@GrupKodu1ID",null }
                                };

                            var Dif_result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokHareketiKaydet", dif_parameters);
                            if (!Dif_result.IsSuccess)
                            {
                                throw new Exception(Dif_result.ErrorMessage);
                            }
                            stokHareketIds.Add(Convert.ToInt32(Dif_result.Data.FirstOrDefault()));

                            dif_parameters = null;
                            dif_gc = null;
                            dif_temelbirim = null;
                        }
                        islemTur = null;
                    }

                    // Runs only after every grouped row has been posted, marking the counts for
                    // request.Date as processed under the user name.
                    var stockCountProcessed = await _stockRepository.ProcessedStockCounting(request.Date, _UserName);

                    // Completed is true and StokHareketIds lists every movement ID. A successful
                    // read with no counts yields an empty list.
                    return Response<EnterTheCountDifferenceIntoTheStockTransactionResponse>.SuccessResult(new EnterTheCountDifferenceIntoTheStockTransactionResponse
                    {
                        Completed = true,
                        StokHareketIds = stokHareketIds
                    });
                }
                else
                {
                    // A failed count read posts nothing and returns the procedure's error message.
                    return Response<EnterTheCountDifferenceIntoTheStockTransactionResponse>.Fail(StokSayimi.ErrorMessage);
                }

            }, TransactionIsolationLevel.ReadCommitted, cancellationToken);
        }
        catch (Exception ex)
        {
            // Any exception, including ForbiddenException from the permission checks, comes back
            // as a failed Response with a fixed prefix followed by the exception message.
            return Response<EnterTheCountDifferenceIntoTheStockTransactionResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
