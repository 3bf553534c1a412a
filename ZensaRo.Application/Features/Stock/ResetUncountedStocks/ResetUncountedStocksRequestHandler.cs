/*
 * Writes one zeroing stock movement for each stock the count list reports as uncounted. After the
 * StokStokSayim permission check, it reads the Stok module parameters into a GenelParametre,
 * mainly to learn DepoKullan. Inside a ReadCommitted transaction callback, it queries the
 * uncounted list with the request filters. It then saves one p_StokHareketiKaydet movement per
 * stock, with direction G or C chosen by the sign of its balance. The first failed save throws and
 * ends the loop.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Stock.ResetUncountedStocks
{
    public class ResetUncountedStocksRequestHandler : IRequestHandler<ResetUncountedStocksRequest, Response<ResetUncountedStocksResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;
        private readonly IStockRepository _stockRepository;
        /// <summary>
        /// Gives access to the current user's claims. The branch claim read through it is the
        /// SubeID fallback.
        /// </summary>
        private readonly IHttpContextAccessor _contextAccessor;

        public ResetUncountedStocksRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission,
            IStockRepository stockRepository,
            IHttpContextAccessor contextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
            _stockRepository = stockRepository;
            _contextAccessor = contextAccessor;
        }

        public async Task<Response<ResetUncountedStocksResponse>> Handle(ResetUncountedStocksRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The ForbiddenException is caught by the outer catch, so a missing count
                // permission returns the generic failure message.
                if (!_permission.UserPermissions.StokStokSayim) { throw new ForbiddenException(); }
                string _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _branchId = _contextAccessor.HttpContext.User.GetUserIdValue();
                string? fullname = _contextAccessor.HttpContext.User.GetFullName();
                // bID is the caller's branch claim. It becomes @SubeID in every movement whenever
                // the request's BranchId is null or -1.
                string? bID = _contextAccessor.HttpContext.User.GetBranchId();
                // Loads the parameter rows of the Stok module. Each row has a name in ParametreAdi
                // and a value in Deger.
                var stokparameter = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", new Dictionary<string, object> { { "Modul", "Stok" } });
                // Starts from GenelParametre's own defaults. Only parameters present with a
                // non-empty value overwrite them below.
                GenelParametre ParametreListeleri = new GenelParametre();
                // The ! does not change runtime behaviour. If Data is null, the foreach throws and
                // the request fails through the catch.
                foreach (var item in stokparameter.Data!)
                {
                    string? value = item.Deger?.ToString();
                    // Rows whose value is null or empty are skipped, so the matching setting keeps
                    // its default.
                    if (!string.IsNullOrEmpty(value))
                    {
                        switch (item.ParametreAdi)
                        {
                            // This parameter is recognised but leaves ParametreListeleri
                            // unchanged.
                            case "StokKodu_Barkod_AynıYap":
                                break;
                            case "OndalikFiyat":
                                // Builds a .NET numeric format string. For example, a value of "2"
                                // gives "N2", the standard numeric format with two decimals.
                                ParametreListeleri.Ondalik = "N" + value;
                                break;
                            case "StokKodunuOtomatikVer":
                                // Convert.ToChar needs a string of exactly one character. A value
                                // such as "EH" throws FormatException and fails the whole request.
                                ParametreListeleri.StokKodunuOtomatikVer = Convert.ToChar(value);
                                break;
                            case "Varsayilan_EksiBakiyedeDurdur":
                                // Only the single character 'E' turns a flag on; any other
                                // one-character value, for example 'H', turns it off. The same
                                // rule holds for each flag case that follows.
                                ParametreListeleri.Varsayilan_EksiBakiyedeDurdur = Convert.ToChar(value) == 'E';
                                break;
                            case "Varsayilan_EksiBakiyeUyarisi":
                                ParametreListeleri.Varsayilan_EksiBakiyeUyarisi = Convert.ToChar(value) == 'E';
                                break;
                            case "Varsayilan_LimitAsimindaDurdur":
                                ParametreListeleri.Varsayilan_LimitAsimindaDurdur = Convert.ToChar(value) == 'E';
                                break;
                            case "Varsayilan_LimitAsimindaUyar":
                                ParametreListeleri.Varsayilan_LimitAsimindaUyar = Convert.ToChar(value) == 'E';
                                break;
                            case "VarsayilanOlcuBirimi":
                                // Plain string settings are copied as read, without parsing.
                                ParametreListeleri.Varsayilan_OlcuBirimi = value;
                                break;
                            case "BarkoduOtomatikVer":
                                ParametreListeleri.BarkodKodunuOtomatikVer = Convert.ToChar(value) == 'E';
                                break;
                            case "SeriTakibi":
                                ParametreListeleri.SeriTakibi = Convert.ToChar(value) == 'E';
                                break;
                            case "VarsayilanKdvOrani":
                                ParametreListeleri.VarsayilanKdvOrani = value;
                                break;
                            case "DepoKullan":
                                // DepoKullan sets the UseWarehouse filter flag and also picks
                                // which movement branch below fills @DepoID.
                                ParametreListeleri.DepoKullan = Convert.ToChar(value) == 'E';
                                break;

                        }
                    }
                }

                // All movements are written inside the callback passed to
                // ExecuteInTransactionAsync, at ReadCommitted isolation and with the request's
                // cancellation token. The handler returns the result of that call directly.
                return await _storedProcedureRepository.ExecuteInTransactionAsync(async tran =>
                {
                    // The filter carries the dates, the warehouse, the six group codes and the
                    // DepoKullan flag. BranchId and Description are not part of it and are used
                    // only when writing movements.
                    var filter = new Domain.Entities.Stock.ResetUncountedStocksFilter
                    {
                        EndDate = request.EndDate,
                        StartDate = request.StartDate,
                        UseWarehouse = ParametreListeleri.DepoKullan,
                        Group1 = request.Group1,
                        Group2 = request.Group2,
                        Group3 = request.Group3,
                        Group4 = request.Group4,
                        Group5 = request.Group5,
                        Group6 = request.Group6,
                        WarehouseID = request.WarehouseID
                    };


                    // SayilmayanStoklarListesi on the returned object is the list of stocks to
                    // reset. Each entry supplies StokID, Bakiye and OlcuBirimi.
                    var List = await _stockRepository.GetWarehouseBasedCountListV2(filter);
                    // Set once any movement is saved. Because a failed save throws, a false value
                    // at the end means the list was empty.
                    bool processed = false;
                    foreach (var item in List.SayilmayanStoklarListesi)
                    {
                        var temp = Convert.ToDecimal(item.Bakiye);
                        string gc = "";
                        // The direction follows the sign of the balance: -5 gives "G", while 3 or
                        // 0 gives "C".
                        if (temp < 0)
                        {
                            gc = "G";
                        }
                        else
                        {
                            gc = "C";
                        }
                        // Takes the absolute value as the quantity: -5 becomes 5, 3 stays 3 and 0
                        // stays 0. As a result, @Miktar and @TemelMiktar are never below zero.
                        if (temp > 0)
                        {
                        }
                        else
                        {
                            temp *= -1;
                        }
                        // Both branches call the same procedure with mostly the same values. They
                        // differ only in @DepoID and in how StokID and OlcuBirimi are converted.
                        if (ParametreListeleri.DepoKullan)
                        {

                            // Every movement is dated at StartDate and uses type
                            // "StokSifirla"/"SS". Prices, amounts and rate are zero, the document
                            // number and user name are empty, and StokHareketleriID is -1. @SubeID
                            // falls back to the claims branch when BranchId is null or -1; for
                            // example, BranchId -1 with branch claim "3" sends "3".
                            Dictionary<string, object?> parameters = new Dictionary<string, object?>
                            {
                                {"@StokHareketleriID", -1},
                                {"@SubeID", request.BranchId == null || request.BranchId == -1 ? bID : (object?)request.BranchId},
                                {"@StokID", item.StokID},
                                {"@IslemTarihi", request.StartDate},
                                {"@BelgeNo", ""},
                                {"@BelgeTipi", "StokSifirla"},
                                {"@DepoID", request.WarehouseID},
                                {"@Plasiyer", DBNull.Value},
                                {"@GC", gc},
                                {"@Miktar", temp},
                                {"@Birim", item.OlcuBirimi},
                                {"@TemelMiktar", temp},
                                {"@TemelBirim", item.OlcuBirimi},
                                {"@Fiyat", 0},
                                {"@Tutar", 0},
                                {"@DovizID", DBNull.Value},
                                {"@DovizFiyat", 0},
                                {"@DovizTutar", 0},
                                {"@Kur", 0},
                                {"@Aciklama", request.Description},
                                {"@KayitYapanKullanici", ""},
                                {"@Tip", "SS"},
                                {"@UstID", DBNull.Value},
                                {"@GrupKodu1ID", DBNull.Value}
                            };
                            var resultStocktransaction = await _storedProcedureRepository.ExecuteScalarAsync<decimal>(
                                "p_StokHareketiKaydet",
                                parameters
                            );
                            // A failed save throws GlobalException with the repository's error
                            // message, which ends the loop at that stock. Movements for earlier
                            // stocks have already been sent within this callback.
                            if (resultStocktransaction.IsSuccess)
                            {
                                decimal transactionId = resultStocktransaction.Data.FirstOrDefault();
                                string sayimId = transactionId.ToString();
                                processed = true;
                            }
                            else
                            {
                                throw new GlobalException(resultStocktransaction.ErrorMessage);
                            }

                        }
                        else
                        {
                            // Without warehouse use, @DepoID is DBNull, and StokID and OlcuBirimi
                            // are converted explicitly to int and string. Convert.ToInt32 throws
                            // if StokID does not fit an int.
                            Dictionary<string, object?> parameters = new Dictionary<string, object?>
                            {
                                {"@StokHareketleriID", -1},
                                {"@SubeID", request.BranchId == null || request.BranchId == -1 ? bID : (object?)request.BranchId},
                                {"@StokID", Convert.ToInt32(item.StokID)},
                                {"@IslemTarihi", request.StartDate},
                                {"@BelgeNo", ""},
                                {"@BelgeTipi", "StokSifirla"},
                                {"@DepoID", DBNull.Value},
                                {"@Plasiyer", DBNull.Value},
                                {"@GC", gc},
                                {"@Miktar", temp},
                                {"@Birim", Convert.ToString(item.OlcuBirimi)},
                                {"@TemelMiktar", temp},
                                {"@TemelBirim", Convert.ToString(item.OlcuBirimi)},
                                {"@Fiyat", 0},
                                {"@Tutar", 0},
                                {"@DovizID", DBNull.Value},
                                {"@DovizFiyat", 0},
                                {"@DovizTutar", 0},
                                {"@Kur", 0},
                                {"@Aciklama", request.Description},
                                {"@KayitYapanKullanici", ""},
                                {"@Tip", "SS"},
                                {"@UstID", DBNull.Value},
                                {"@GrupKodu1ID", DBNull.Value}
                            };
                            var resultStocktransaction = await _storedProcedureRepository.ExecuteScalarAsync<decimal>(
                                "p_StokHareketiKaydet",
                                parameters
                            );
                            // Same failure rule as the warehouse branch: an unsuccessful save
                            // throws GlobalException and stops the loop.
                            if (resultStocktransaction.IsSuccess)
                            {
                                decimal transactionId = resultStocktransaction.Data.FirstOrDefault();
                                string sayimId = transactionId.ToString();
                                processed = true;
                            }
                            else
                            {
                                throw new GlobalException(resultStocktransaction.ErrorMessage);
                            }
                        }
                    }
                    // processed is true only after at least one save, so this path answers a
                    // non-empty count list.
                    if (processed)
                    {
                        return Response<ResetUncountedStocksResponse>.SuccessResult(new ResetUncountedStocksResponse
                        {
                            ProcessDescription = $"İşlem Başarılı"
                        });
                    }
                    // Reached when the count list had no entries. It still reports success, only
                    // with a different description.
                    return Response<ResetUncountedStocksResponse>.SuccessResult(new ResetUncountedStocksResponse { ProcessDescription = "Sayim Listesi Boş Geldi: " });
                }, TransactionIsolationLevel.ReadCommitted, cancellationToken);
            }
            catch (Exception ex)
            {
                // Any exception reaching here becomes a failed Response with its message appended,
                // including a GlobalException from a failed save if ExecuteInTransactionAsync
                // passes it on.
                return Response<ResetUncountedStocksResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
