/*
 * Records one stock movement through MediatR: it checks four permission flags, loads the Stok
 * module settings, and validates the stock, quantity and warehouse. It then fetches the stock card
 * and its current balance to apply the limit rules: GC "G" movements get the maximum check, and
 * every other movement gets the negative-balance and minimum checks. Only after all checks pass
 * does it read the user and branch from the HTTP user's claims and call ExecuteInTransactionAsync.
 * That call saves the movement first and then writes or deletes its serial rows under the new
 * movement id. Every exception, whether from permissions, input, limits or the database, ends in
 * one catch and returns a failed Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Stock.StockTransactionSave
{
    public class StockTransactionSaveRequestHandler : IRequestHandler<StockTransactionSaveRequest, Response<StockTransactionSaveResponse>>
    {
        /// <summary>
        /// Runs every named stored procedure this handler calls: the settings, the stock card, the
        /// movement save and the serial save and delete.
        /// </summary>
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Supplies the current balance of the stock being moved, which is read before the limit
        /// checks.
        /// </summary>
        private readonly IStockRepository _stockRepository;
        private readonly UserPermissionService _permission;
        /// <summary>
        /// Used only to reach the current user's claims after the checks have passed; HttpContext
        /// must be present then or the claim reads throw.
        /// </summary>
        private readonly IHttpContextAccessor _contextAccessor;
        public StockTransactionSaveRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            IStockRepository stockRepository,
            UserPermissionService permission,
            IHttpContextAccessor contextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _stockRepository = stockRepository;
            _permission = permission;
            _contextAccessor = contextAccessor;

        }
        /// <summary>
        /// Returns a success Response carrying the saved movement id, or a failed Response; no
        /// exception leaves this method because the whole body sits inside one try.
        /// </summary>
        public async Task<Response<StockTransactionSaveResponse>> Handle(StockTransactionSaveRequest request, CancellationToken cancellationToken)
        {
            // Declared outside the try and filled from claims only after validation, so the
            // transaction lambda below captures the final values.
            var _branchId = "";
            var _UserName = "";

            try
            {

                // All four flags must be true, and the first false one throws ForbiddenException.
                // Depo is required even when the DepoKullan setting is off.
                if (!_permission.UserPermissions.Stok)
                {
                    throw new ForbiddenException();
                }
                if (!_permission.UserPermissions.StokStokHareketi)
                {
                    throw new ForbiddenException();
                }
                if (!_permission.UserPermissions.StokStokHareketiKaydet)
                {
                    throw new ForbiddenException();
                }
                if (!_permission.UserPermissions.Depo)
                {
                    throw new ForbiddenException();
                }

                // Asks p_StokParametreleri for the Stok module settings; each returned row is a
                // name and value pair folded into a GenelParametre.
                var parametersParametre = new Dictionary<string, object>
                {
                    { "Modul","Stok" }
                };
                var parametre = new GenelParametre();
                var resultParametre = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", parametersParametre);
                // Rows with a null or empty value are skipped, so that setting keeps its
                // GenelParametre default; unknown names fall to default and are ignored.
                foreach (var item in resultParametre.Data)
                {
                    var deger = item.Deger?.ToString();
                    if (!string.IsNullOrEmpty(deger))
                    {
                        switch (item.ParametreAdi)
                        {
                            case "StokKodu_Barkod_AynıYap":
                                break;
                            case "OndalikFiyat":
                                // Builds a numeric format string; for example, a stored value of 2
                                // gives "N2".
                                parametre.Ondalik = "N" + deger;
                                break;
                            case "StokKodunuOtomatikVer":
                                parametre.StokKodunuOtomatikVer = Convert.ToChar(deger);
                                break;
                            case "Varsayilan_EksiBakiyedeDurdur":
                                // Convert.ToChar accepts only a one-character string and throws
                                // FormatException otherwise, which aborts the save. Only 'E' gives
                                // true, so "E" is true while "H" or "e" is false.
                                parametre.Varsayilan_EksiBakiyedeDurdur = Convert.ToChar(deger) == 'E'; break;
                            case "Varsayilan_EksiBakiyeUyarisi":
                                parametre.Varsayilan_EksiBakiyeUyarisi = Convert.ToChar(deger) == 'E'; break;
                            case "Varsayilan_LimitAsimindaDurdur":
                                parametre.Varsayilan_LimitAsimindaDurdur = Convert.ToChar(deger) == 'E'; break;
                            case "Varsayilan_LimitAsimindaUyar":
                                parametre.Varsayilan_LimitAsimindaUyar = Convert.ToChar(deger) == 'E'; break;
                            case "VarsayilanOlcuBirimi":
                                parametre.Varsayilan_OlcuBirimi = deger; break;
                            case "BarkoduOtomatikVer":
                                parametre.BarkodKodunuOtomatikVer = Convert.ToChar(deger) == 'E'; break;
                            case "SeriTakibi":
                                parametre.SeriTakibi = Convert.ToChar(deger) == 'E'; break;
                            case "VarsayilanKdvOrani":
                                parametre.VarsayilanKdvOrani = deger; break;
                            // DepoKullan decides below whether a warehouse is mandatory for this
                            // movement.
                            case "DepoKullan":
                                parametre.DepoKullan = Convert.ToChar(deger) == 'E'; break;
                            default:
                                break;
                        }
                    }
                }
                // -1 means no stock was chosen. A null StockID passes this check but throws at
                // StockID.Value below, which also ends in the failure response.
                if (request.StockID == -1)
                {
                    throw new PleaseEnterAValue("Lütfen stok seçiniz.");
                }
                // Convert.ToDecimal turns a null Quantity into 0, so a missing quantity is
                // rejected like an explicit zero; negative quantities pass.
                if (Convert.ToDecimal(request.Quantity) == 0)
                {
                    throw new PleaseEnterAValue("Miktar sıfır girilemez");
                }
                // A warehouse is required only when DepoKullan is on; -1 means none selected, and
                // a null id is not caught here.
                if (parametre.DepoKullan)
                {
                    if (request.WarehouseId == -1)
                    {
                        throw new PleaseEnterAValue("Lütfen depo seçiniz.");
                    }
                }

                var parametersStokGetir = new Dictionary<string, object>
                {
                    { "ID", request.StockID }
                };

                // p_StokGetir returns the stock card with its limit settings, and only its first
                // row is used. An empty result makes FirstOrDefault return null, so the property
                // reads below throw.
                StoredProcedureResult<vw_Stoklar> resultstokgetir = await _storedProcedureRepository.ExecuteQueryAsync<vw_Stoklar>("p_StokGetir", parametersStokGetir);
                // The balance is read before this movement is saved, so every limit check works on
                // the stock as it stands now.
                var stokbakiye = await _stockRepository.GetByBalanceToStockIdAsync(request.StockID.Value);
                // Only GC equal to "G" takes this branch; any other value, including null, goes to
                // the negative and minimum checks.
                if (request.GC == "G")
                {
                    // *****  STOKTA AYARLANAN MAKSIMUM STOK SETİ AŞIYOR MU KONTROL ET *****
                    if (resultstokgetir.Data.FirstOrDefault().LimitDisindaIslemiDurdur != null)
                    {
                        if (resultstokgetir.Data.FirstOrDefault().LimitDisindaIslemiDurdur == true)
                        {
                            // Compares the existing balance plus this movement's BasicQuantity
                            // against MaxsimumStok. With a maximum of 100, a resulting balance of
                            // 100 still lets the movement through and 101 stops it.
                            if (Convert.ToDecimal(stokbakiye.Bakiye) + request.BasicQuantity > resultstokgetir.Data.FirstOrDefault().MaxsimumStok && resultstokgetir.Data.FirstOrDefault().MaxsimumStok != null)
                            {
                                throw new GlobalException("Uyarı! Maksimum stok miktarına ulaştınız. İşleminiz durduruldu.");
                            }
                        }
                    }
                }
                else
                {
                    // *****  STOKTA EKSI BAKIYE VARSA SORGULA *****
                    if (resultstokgetir.Data.FirstOrDefault().EksiBakiyedeIslemiDurdur != null)
                    {
                        // Both checks in this branch subtract BasicQuantity rather than Quantity,
                        // and the negative-balance check runs first.
                        if (resultstokgetir.Data.FirstOrDefault().EksiBakiyedeIslemiDurdur == true)
                        {
                            var stoktakimiktar = Convert.ToDecimal(stokbakiye.Bakiye);
                            // For example, a balance of 5 with BasicQuantity 8 gives -3 and stops
                            // the movement, while a balance of 8 gives 0 and passes.
                            var anlikIslemMiktari = stoktakimiktar - request.BasicQuantity;
                            if (anlikIslemMiktari < 0)
                            {
                                throw new GlobalException("Uyarı! Eksi bakiye. İşleminiz durduruldu.");
                            }
                        }
                    }

                    // *****  STOKTA AYARLANAN MINIMUM STOK SETİNİN ALTINA DÜŞÜYOR MU KONTROL ET *****
                    if (resultstokgetir.Data.FirstOrDefault().LimitDisindaIslemiDurdur != null)
                    {
                        // The minimum check is gated by LimitDisindaIslemiDurdur, the same flag
                        // that gates the maximum check on the other branch.
                        if (resultstokgetir.Data.FirstOrDefault().LimitDisindaIslemiDurdur == true)
                        {
                            var stoktakimiktar = Convert.ToDecimal(stokbakiye.Bakiye);
                            var anlikIslemMiktari = stoktakimiktar - request.BasicQuantity;
                            // A balance of 20, BasicQuantity 15 and MinimumStok 10 leaves 5 and
                            // stops the movement; a BasicQuantity of 10 leaves exactly 10 and
                            // passes.
                            if (anlikIslemMiktari < resultstokgetir.Data.FirstOrDefault().MinimumStok)
                            {
                                throw new GlobalException("Uyarı! Minimum stok miktarına ulaştınız. İşleminiz durduruldu.");
                            }
                        }
                    }
                }
                // The user name is stored with the movement and with each serial row, and the
                // branch id is sent as @SubeID.
                _UserName = ClaimsExtensions.GetUserName(_contextAccessor.HttpContext.User);
                var _UserId = ClaimsExtensions.GetUserIdValue(_contextAccessor.HttpContext.User);
                var _FullName = ClaimsExtensions.GetFullName(_contextAccessor.HttpContext.User);
                _branchId = ClaimsExtensions.GetBranchId(_contextAccessor.HttpContext.User);
                // The movement is saved before any serial row because each serial row needs the
                // new movement id. The lambda's result becomes the handler's result, and an
                // exception inside it reaches the outer catch.
                return await _storedProcedureRepository.ExecuteInTransactionAsync(async (transaction) =>
                {
                    // Missing optional values get database defaults: ids and codes become DBNull,
                    // amounts 0, texts an empty string, and a missing date the server's local
                    // DateTime.Now. Tip is always "SH" and UstID always DBNull here.
                    var stringDict = new Dictionary<string, object>
                    {
                        { "@StokHareketleriID", request.StockTransactionID },
                        { "@SubeID", _branchId },
                        { "@StokID", (object?)request.StockID ?? DBNull.Value },
                        { "@IslemTarihi", (object?)request.TransactionDate ?? DateTime.Now},
                        { "@BelgeNo", request.DocumentNo ?? string.Empty },
                        { "@BelgeTipi", request.DocumentType ?? string.Empty },
                        { "@DepoID", (object?)request.WarehouseId ?? DBNull.Value },
                        { "@Plasiyer", (object?)request.Salesman ?? DBNull.Value},
                        { "@GC", request.GC ?? (object)DBNull.Value},
                        { "@Miktar", request.Quantity ?? 0m },
                        { "@Birim", request.Unit ?? (object)DBNull.Value},
                        { "@TemelMiktar", request.BasicQuantity ?? 0m },
                        { "@TemelBirim", request.BasicUnit ?? (object)DBNull.Value},
                        { "@Fiyat", request.Price ?? 0m },
                        { "@Tutar", request.Amount ?? 0m },
                        { "@DovizID", (object?)request.CurrencyID ?? DBNull.Value },
                        { "@DovizFiyat", request.CurrencyPrice ?? 0m },
                        { "@DovizTutar", request.CurrencyAmount ?? 0m },
                        { "@Kur", request.Rate ?? 0m },
                        { "@Aciklama", request.Description ?? string.Empty },
                        { "@KayitYapanKullanici", _UserName},
                        { "@Tip", "SH" },
                        { "@UstID", (object)DBNull.Value },
                        { "@GrupKodu1ID", (object?)request.GroupCode1ID ?? DBNull.Value },

                    };
                    var resultSave = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokHareketiKaydet", stringDict);

                    // The procedure returns the new id as a scalar decimal. First throws if no
                    // value came back, and Convert.ToInt32 narrows the value to the int given to
                    // the caller.
                    var savedId = Convert.ToInt32(resultSave.Data.First());

                    decimal SeriKontrol = 0;
                    // A null StockSeriesList makes this loop throw and ends in the failure
                    // response; an empty list saves the movement with no serials.
                    foreach (var item in request.StockSeriesList)
                    {
                        // Entries with a blank serial number are skipped entirely, whether or not
                        // they are marked deleted.
                        if (!string.IsNullOrWhiteSpace(item.SerialNumber))
                        {
                            if (!item.Deleted)
                            {
                                SeriKontrol = SeriKontrol + item.Quantity;
                                // Each kept serial row is linked to the new movement through both
                                // HareketID and UstID, with the movement's GC and the current
                                // user's name.
                                var parametersp_fat_StokSeriKaydet = new Dictionary<string, object>
                                {
                                    { "@ID",  item.ID},
                                    { "@StokID", item.StockCode},
                                    { "@HareketID",  savedId},
                                    { "@UstID", savedId},
                                    { "@SeriNo", item.SerialNumber},
                                    { "@Tarih", item.RecordDate},
                                    { "@GC", request.GC ?? (object)DBNull.Value },
                                    { "@Miktar", item.Quantity },
                                    { "@Birim", item.Unit},
                                    { "@Aciklama1", item.Description1},
                                    { "@Aciklama2", item.Description2},
                                    { "@Aciklama3", item.Description3},
                                    { "@Aciklama4", item.Description4},
                                    { "@KayitYapanKullanici", _UserName },
                                    { "@DepoID", item.WarehouseCode },
                                    { "@GuidID", item.GuidID ?? (object)DBNull.Value },
                                };
                                var seriResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_fat_StokSeriKaydet", parametersp_fat_StokSeriKaydet);
                                if (!seriResult.IsSuccess)
                                {
                                    throw new GlobalException(seriResult.ErrorMessage);
                                }
                            }
                            else //Her bir satır için ayrı silme işlemi
                            {
                                // Rows marked Deleted are removed one at a time by their own ID
                                // through p_StokSeriSil, which also records the user name.
                                var parametersp_StokSeriSil = new Dictionary<string, object>
                                {
                                    { "ID", item.ID },
                                    { "User", _UserName},
                                };
                                var seriResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_StokSeriSil", parametersp_StokSeriSil);
                                if (!seriResult.IsSuccess)
                                {
                                    throw new GlobalException(seriResult.ErrorMessage);
                                }
                            }
                        }
                    }


                    // StockTransactionId carries the id returned by p_StokHareketiKaydet.
                    return Response<StockTransactionSaveResponse>.SuccessResult(new StockTransactionSaveResponse
                    {
                        Completed = true,
                        StockTransactionId = savedId
                    });


                }, TransactionIsolationLevel.ReadCommitted, cancellationToken); ;

            }
            catch (Exception ex)
            {
                // Every failure, including ForbiddenException and the input and limit checks,
                // returns here as a failed Response with the fixed prefix followed by ex.Message.
                // Callers cannot tell the failure kinds apart by type.
                return Response<StockTransactionSaveResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }
        }
    }
}
