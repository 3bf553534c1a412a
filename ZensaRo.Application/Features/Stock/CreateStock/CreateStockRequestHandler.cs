/*
 * Handles the stock-card save request. After two permission checks, all the work runs inside one
 * repository transaction. The handler loads the stock module parameters into a GenelParametre,
 * generates a stock code and barcode when the settings allow, and rejects codes that another card
 * already uses. It then writes the main card through p_StokKaydet and puts the returned ID into
 * request.StockID. Using that ID, it saves any variant cards with their prices, then the unit,
 * purchase price, sales price and supplier rows, writing each new ID back onto the request's child
 * objects. Every failure, thrown or reported by a procedure, ends as a failed Response instead of
 * an exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Stock;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using System.Data;
using System.Text;

namespace ZensaRo.Application.Features.Stock.CreateStock
{
    /// <summary>
    /// MediatR handler for CreateStockRequest. It keeps no state between calls apart from the
    /// injected services, so every per-request value lives in locals inside Handle.
    /// </summary>
    public class CreateStockRequestHandler : IRequestHandler<CreateStockRequest, Response<CreateStockResponse>>
    {
        /// <summary>
        /// Runs every stored procedure, query and scalar call in this handler and provides the
        /// transaction that wraps the whole save.
        /// </summary>
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Gives access to the current HTTP user, whose claims supply the name stamped on every
        /// saved row.
        /// </summary>
        private readonly IHttpContextAccessor _contextAccessor;
        /// <summary>
        /// Exposes the current user's permission flags; Handle reads two of them before any
        /// database work starts.
        /// </summary>
        private readonly UserPermissionService _permission;
        /// <summary>
        /// Finds an existing card by stock code for the duplicate check and updates the model data
        /// table after the main save.
        /// </summary>
        private readonly IStockRepository _stockRepository;

        /// <summary>
        /// Receives the four collaborators through dependency injection and only stores them; no
        /// work happens until Handle runs.
        /// </summary>
        public CreateStockRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission, IStockRepository stockRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
            _stockRepository = stockRepository;
        }


        /// <summary>
        /// Returns the saved card's ID on success. Every validation or save failure becomes a Fail
        /// response with a Turkish message, whether it came from a thrown exception or from a
        /// procedure result whose IsSuccess is false.
        /// </summary>
        public async Task<Response<CreateStockResponse>> Handle(CreateStockRequest request, CancellationToken cancellationToken)
        {
            // Everything, including the permission checks, sits inside this try. A
            // ForbiddenException is therefore turned into a Fail response by the general catch at
            // the end and never escapes the handler.
            try
            {
                #region Permission
                //Stoklar Modülüne Erişim Yetkisi
                if (!_permission.UserPermissions.Stok)
                    throw new ForbiddenException();
                //Stok Kartları Kaydet Yetkisi
                if (!_permission.UserPermissions.StokStokKartiKaydet)
                    throw new ForbiddenException();
                #endregion

                #region User

                // The user details come once from the HttpContext claims, before the transaction
                // starts. If there is no HttpContext the access throws, and the general catch
                // reports it as an unexpected error. The user name is the value sent as
                // KayitYapanKullanici with every card, unit, price and supplier row.
                string _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _UserID = _contextAccessor.HttpContext.User.GetUserIdValue();
                var _fullName = _contextAccessor.HttpContext.User.GetFullName();
                var _branchId = _contextAccessor.HttpContext.User.GetBranchId();

                // IsolationLevel.ReadUncommitted kullanılruyor
                return await _storedProcedureRepository.ExecuteInTransactionAsync<Response<CreateStockResponse>>(async transaction =>
                {
                    // The name check runs first inside the transaction, so a null, empty or
                    // whitespace-only name fails before any parameter lookup or code generation.
                    if (string.IsNullOrWhiteSpace(request.StockName))
                        throw new MustEnterAStockNameException("Stok ismi girmelisiniz.");

                    // Asks p_StokParametreleri for the rows of the stock module only.
                    var parameters = new Dictionary<string, object>
                    {
                        { "Modul",  "Stok"},
                    };

                    // Collects the stock settings. Any field whose parameter row is missing or
                    // whose value is empty keeps whatever default GenelParametre gives it.
                    GenelParametre dr = new GenelParametre();
                    //Stok Parametreleri
                    StoredProcedureResult<Parametre> Parametreler = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", parameters);
                    // Each row is matched on ParametreAdi; names not listed in the switch reach
                    // the default branch and change nothing.
                    foreach (Parametre item in Parametreler.Data)
                    {
                        // A null or empty Deger skips the row completely, so an empty setting
                        // leaves the default in place instead of turning a flag off.
                        string? Deger = item.Deger?.ToString();
                        if (!string.IsNullOrEmpty(Deger))
                        {
                            switch (item.ParametreAdi)
                            {
                                case "StokKodu_Barkod_AynıYap":
                                    break;
                                case "OndalikFiyat":
                                    // The decimal count becomes a .NET standard numeric format
                                    // string: Deger "2" gives "N2", which formats numbers with two
                                    // decimal places and group separators.
                                    dr.Ondalik = "N" + Deger;
                                    break;
                                case "StokKodunuOtomatikVer":
                                    // Kept as a raw character and compared with 'H' below.
                                    // Convert.ToChar on a string needs exactly one character, so a
                                    // value such as "EH" throws a FormatException and ends the
                                    // whole save as an unexpected error.
                                    dr.StokKodunuOtomatikVer = Convert.ToChar(Deger);
                                    break;
                                case "Varsayilan_EksiBakiyedeDurdur":
                                    // All yes/no settings follow one rule: only 'E' turns the flag
                                    // on, and any other single character, such as 'H', turns it
                                    // off.
                                    dr.Varsayilan_EksiBakiyedeDurdur = Convert.ToChar(Deger) == 'E' ? true : false;
                                    break;
                                case "Varsayilan_EksiBakiyeUyarisi":
                                    dr.Varsayilan_EksiBakiyeUyarisi = Convert.ToChar(Deger) == 'E' ? true : false;
                                    break;
                                case "Varsayilan_LimitAsimindaDurdur":
                                    dr.Varsayilan_LimitAsimindaDurdur = Convert.ToChar(Deger) == 'E' ? true : false;
                                    break;
                                case "Varsayilan_LimitAsimindaUyar":
                                    dr.Varsayilan_LimitAsimindaUyar = Convert.ToChar(Deger) == 'E' ? true : false;
                                    break;
                                case "VarsayilanOlcuBirimi":
                                    // The default unit of measure is kept as text, with no
                                    // conversion.
                                    dr.Varsayilan_OlcuBirimi = Deger;
                                    break;
                                case "BarkoduOtomatikVer":
                                    // This flag decides whether a blank barcode is generated
                                    // further down.
                                    dr.BarkodKodunuOtomatikVer = Convert.ToChar(Deger) == 'E' ? true : false;
                                    break;
                                case "SeriTakibi":
                                    dr.SeriTakibi = Convert.ToChar(Deger) == 'E' ? true : false;
                                    break;
                                case "VarsayilanKdvOrani":
                                    // The default VAT rate is kept as text, the same way as the
                                    // unit of measure.
                                    dr.VarsayilanKdvOrani = Deger;
                                    break;
                                case "DepoKullan":
                                    dr.DepoKullan = Convert.ToChar(Deger) == 'E' ? true : false;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // 'H' means codes are typed by hand, so a missing code is an error. Any other
                    // value, including the default left when the parameter is absent, lets
                    // p_StokKoduOlustur generate a code.
                    if (dr.StokKodunuOtomatikVer == 'H')
                    {
                        if (string.IsNullOrWhiteSpace(request.StockCode))
                        {
                            throw new MustEnterAStockCodeException("Stok kodu girmelisiniz.");
                        }
                    }
                    else
                    {
                        // Only a null or empty code triggers generation. A code the user typed is
                        // kept as given, even one made only of spaces.
                        if (string.IsNullOrEmpty(request.StockCode))
                        {
                            // TIP is passed to p_StokKoduOlustur as the string "-1", not as a
                            // number.
                            var parameters2 = new Dictionary<string, object>
                                {
                                    { "TIP",  "-1" }
                                };
                            StoredProcedureResult<string> stkkod = await _storedProcedureRepository.ExecuteScalarAsync<string>("p_StokKoduOlustur", parameters2);
                            if (stkkod.IsSuccess)
                            {
                                // The generated code is the first value of the scalar result. If
                                // the call succeeds but returns no value, Sonuc is null, the
                                // ToString call throws, and the outer catch reports an unexpected
                                // error.
                                string Sonuc = stkkod.Data.FirstOrDefault();
                                string stkKod = Sonuc.ToString();
                                // Writing the code back into the request means the duplicate
                                // check, the main save and the response all use the generated
                                // value.
                                request.StockCode = stkKod;
                            }
                            else
                            {
                                // A failed generation stops the save before any lookup or write.
                                throw new FailedToCreateStockCodeException("Stok kodu oluşturulamadı:");
                            }
                        }
                    }

                    //Stok Kodu daha önce kaydedilmiş mi
                    if (!string.IsNullOrWhiteSpace(request.StockCode))
                    {
                        // The lookup by code runs only when the code is not blank, whether it was
                        // typed or generated.
                        Stoklar? StZ = await _stockRepository.GetStockWithStockCodeAsync(request.StockCode);
                        // A code already in use is allowed only when it belongs to the card being
                        // edited. With StockID -1 (a new card), any match rejects the save. When
                        // editing StockID 42, a match on StokID 42 passes and a match on StokID 57
                        // is rejected.
                        if (StZ != null)
                        {
                            if (request.StockID == -1)
                            {
                                if (StZ != null)
                                    throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Stok Kodu Daha Önce Kaydedilmiş.");
                            }
                            else
                            {
                                if (request.StockID != StZ.StokID)
                                    throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Stok Kodu Daha Önce Kaydedilmiş.");
                            }
                        }
                    }



                    // A barcode is generated only when BarkoduOtomatikVer is on and the request's
                    // barcode is empty or only spaces. Barcode must not be null here, because Trim
                    // is called on it.
                    if (dr.BarkodKodunuOtomatikVer && request.Barcode.Trim().Length == 0)
                    {
                        // p_StokBarkodUret receives the current blank barcode, the requested
                        // barcode type and the stock ID. The first scalar value it returns becomes
                        // the new barcode.
                        var parameters3 = new Dictionary<string, object>
                            {
                                { "Barkod",  request.Barcode },
                                { "BarkodTipi",  request.BarcodeType },
                                { "ID",  request.StockID },
                            };
                        StoredProcedureResult<string> bark = await _storedProcedureRepository.ExecuteScalarAsync<string>("p_StokBarkodUret", parameters3);
                        if (bark.IsSuccess)
                        {
                            string Sonuc = bark.Data.FirstOrDefault();
                            string barkod = Sonuc.ToString();
                            // The generated barcode replaces the request's value, so the main save
                            // stores it.
                            request.Barcode = barkod;
                        }
                        else
                        {
                            throw new FailedToCreateStockCodeException("Stok kodu oluşturulamadı:");
                        }
                    }

                    // A second check runs in p_StokKayitKontrol with both the ID and the code. It
                    // comes after code generation, so it checks the generated code as well.
                    var parameters4 = new Dictionary<string, object>
                    {
                        { "ID",  request.StockID },
                        { "StokKod",  request.StockCode },
                    };

                    StoredProcedureResult<object> kc = await _storedProcedureRepository.ExecuteQueryAsync<object>("p_StokKayitKontrol", parameters4);
                    // Any returned row aborts the save with DuplicateStockException; only an empty
                    // result lets the save continue.
                    if (kc.Data.Any())//kayıt tablosunda var demektir
                    {
                        throw new DuplicateStockException("kayıt mevcut.");
                    }


                    // Holds the parameters for the main card save. Dictionary.Add throws
                    // ArgumentException on a repeated key, so each name may be added only once.
                    var parameters6 = new Dictionary<string, object>();
                    // A null StockID is sent as -1, the value this handler treats as a new card.
                    parameters6.Add("ID", request.StockID ?? -1);
                    parameters6.Add("Durumu", request.Status);
                    parameters6.Add("KayitTarihi", request.RecordDate);
                    parameters6.Add("StokKod", request.StockCode);
                    parameters6.Add("StokIsim", request.StockName);
                    parameters6.Add("Barkod", request.Barcode);
                    parameters6.Add("OlcuBirimi", request.UnitOfMeasurement);
                    parameters6.Add("DepoKodu", request.WarehouseCode);
                    parameters6.Add("KdvAlis", request.PurchaseVAT);
                    parameters6.Add("KdvSatis", request.SalesVAT);
                    parameters6.Add("Otv", request.OTV);
                    parameters6.Add("OtvFiyat", request.OTVPrice);
                    parameters6.Add("Oiv", request.OIV);
                    parameters6.Add("TevkifatPay", request.WithholdingShare);
                    parameters6.Add("TevkifatPayda", request.WithholdingDenominator);
                    parameters6.Add("UreticiKodu", request.ManufacturerCode);
                    // The six group codes are added only when they have a value, so an unset group
                    // code is left out of the call rather than sent as null.
                    if (request.GroupCode1ID.HasValue)
                        parameters6.Add("@GrupKodu1ID", request.GroupCode1ID);
                    if (request.GroupCode2ID.HasValue)
                        parameters6.Add("@GrupKodu2ID", request.GroupCode2ID);
                    if (request.GroupCode3ID.HasValue)
                        parameters6.Add("@GrupKodu3ID", request.GroupCode3ID);
                    if (request.GroupCode4ID.HasValue)
                        parameters6.Add("@GrupKodu4ID", request.GroupCode4ID);
                    if (request.GroupCode5ID.HasValue)
                        parameters6.Add("@GrupKodu5ID", request.GroupCode5ID);
                    if (request.GroupCode6ID.HasValue)
                        parameters6.Add("@GrupKodu6ID", request.GroupCode6ID);
                    parameters6.Add("Aciklama1", request.Description1);
                    parameters6.Add("Aciklama2", request.Description2);
                    parameters6.Add("Aciklama3", request.Description3);
                    parameters6.Add("Aciklama4", request.Description4);
                    // Unlike the group codes, the manufacturer, brand, model, colour, size and
                    // quality IDs are always sent, with an explicit null when the request has
                    // none.
                    if (request.ManufacturerID.HasValue) parameters6.Add("UreticiFirmaID", request.ManufacturerID);
                    else parameters6.Add("UreticiFirmaID", null);
                    if (request.BrandID.HasValue) parameters6.Add("MarkaID", request.BrandID);
                    else parameters6.Add("MarkaID", null);
                    if (request.ModelID.HasValue) parameters6.Add("ModelID", request.ModelID);
                    else parameters6.Add("ModelID", null);
                    if (request.ColorID.HasValue) parameters6.Add("RenkID", request.ColorID);
                    else parameters6.Add("RenkID", null);
                    if (request.SizeID.HasValue) parameters6.Add("BedenID", request.SizeID);
                    else parameters6.Add("BedenID", null);
                    if (request.QualityID.HasValue) parameters6.Add("KaliteID", request.QualityID);
                    else parameters6.Add("KaliteID", null);
                    // The logged-in user's name is recorded with the card.
                    parameters6.Add("KayitYapanKullanici", _UserName);
                    parameters6.Add("@IskontoAlis1", request.DiscountPurchase1);
                    parameters6.Add("@IskontoAlis2", request.DiscountPurchase2);
                    parameters6.Add("@IskontoAlis3", request.DiscountPurchase3);
                    parameters6.Add("@IskontoAlis4", request.DiscountPurchase4);
                    parameters6.Add("@IskontoSatis1", request.DiscountSales1);
                    parameters6.Add("@IskontoSatis2", request.DiscountSales2);
                    parameters6.Add("@IskontoSatis3", request.DiscountSales3);
                    parameters6.Add("@IskontoSatis4", request.DiscountSales4);
                    parameters6.Add("@VadeGunu", request.MaturityDay);
                    parameters6.Add("@MinimumStok", request.MinimumStock);
                    parameters6.Add("@MaxsimumStok", request.MaximumStock);
                    parameters6.Add("@LimitUyarisi", request.LimitWarning);
                    parameters6.Add("@LimitDisindaIslemiDurdur", request.StopTransactionOutsideLimit);
                    parameters6.Add("@EksiBakiyeUyarisi", request.NegativeBalanceWarning);
                    parameters6.Add("@EksiBakiyedeIslemiDurdur", request.StopTransactionAtNegativeBalance);
                    parameters6.Add("@StokKilitle", request.LockStock);
                    parameters6.Add("@GiristeSeriKullan", request.UseSerialOnEntry);
                    parameters6.Add("@CikistaSeriKullan", request.UseSerialOnExit);
                    parameters6.Add("@SeriOnDeger", request.SerialPrefix);
                    parameters6.Add("@AnaStokID", request.MainStockID);
                    parameters6.Add("@TeraziUrunu", request.IsScaleProduct);
                    parameters6.Add("@VarsayilanDepo", request.DefaultWarehouse);
                    parameters6.Add("@MinFiyat", request.MinimumPrice);

                    #region BoyutBilgileri
                    // dynamicTable is created here with no columns or rows. The variant loop after
                    // the main save reads it.
                    DataTable dynamicTable = new DataTable();
                    parameters6.Add("@ModelDataTable", Encoding.UTF8.GetBytes(""));
                    #endregion
                    parameters6.Add("@FiyatTipi", request.PriceType);
                    parameters6.Add("@BoyutGrupKodu", request.SizeGroupCode);
                    // The main card is sent with a null Boyut_Guid; only the variant cards below
                    // send a value here.
                    parameters6.Add("@Boyut_Guid", null);
                    parameters6.Add("@Menu", request.Menu);
                    parameters6.Add("@KaloriDegeri", request.CalorieValue);
                    parameters6.Add("@PisirilmeSuresi", request.CookingTime);
                    parameters6.Add("@AlerjenUyarisi", request.AllergenWarning);
                    // A missing production place defaults to -1, and a missing domestic-production
                    // flag defaults to true.
                    parameters6.Add("@UretimYeriID", request.ProductionPlaceID ?? -1);
                    parameters6.Add("@YerliUretim", request.IsDomestic ?? true);
                    parameters6.Add("@GlobalOlcuBirimKodu", request.GlobalUnitCode);
                    parameters6.Add("@IstisnaKodu", request.ExemptionCode);
                    parameters6.Add("@IstisnaAciklama", request.ExemptionDescription);
                    parameters6.Add("@TevkifatKodu", request.WithholdingCode);
                    parameters6.Add("@OTVKodu", request.OTVCode);
                    parameters6.Add("@OIVKodu", request.OIVCode);
                    parameters6.Add("@PlasiyerOrani", request.SalesRepRate);
                    parameters6.Add("@GTIPNo", request.GTIPCode);
                    parameters6.Add("@OzgulKutle", request.SpecificGravity);

                    // savedId is set on both branches below and is the ID the success response
                    // returns.
                    int savedId;
                    // A new card (StockID -1) reads the procedure's scalar as decimal; an existing
                    // card reads it as int. Both are converted to the int savedId, so a decimal
                    // 1057 becomes 1057.
                    if (request.StockID == -1)
                    {
                        StoredProcedureResult<decimal> StKaydet = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokKaydet", parameters6);
                        if (!StKaydet.IsSuccess)
                        {
                            // A failed card save returns here with the procedure's error message
                            // and skips the variants, units, prices and suppliers.
                            return Response<CreateStockResponse>.Fail(["Stok kaydı başarısız: " + StKaydet.ErrorMessage]);
                        }
                        var Sonuc = StKaydet.Data.First();
                        savedId = Convert.ToInt32(Sonuc);
                        // The model data table is updated by the card's ID only after p_StokKaydet
                        // has returned that ID. The update branch makes the same call.
                        await _stockRepository.UpdateStockModelDataTable(savedId);
                    }
                    else
                    {
                        StoredProcedureResult<int> StKaydet = await _storedProcedureRepository.ExecuteScalarAsync<int>("p_StokKaydet", parameters6);
                        if (!StKaydet.IsSuccess)
                        {
                            return Response<CreateStockResponse>.Fail(["Stok kaydı başarısız: " + StKaydet.ErrorMessage]);
                        }
                        var Sonuc = StKaydet.Data.First();
                        savedId = Convert.ToInt32(Sonuc);
                        await _stockRepository.UpdateStockModelDataTable(savedId);
                    }
                    //MODEL KARTLARI ÖN TANIMLAMA
                    request.StockID = savedId;
                    // request.StockID has just been set to savedId. Every variant price, unit,
                    // purchase price, sales price and supplier row below therefore links to the
                    // saved card, including a new card's freshly assigned ID.
                    foreach (DataRow row in dynamicTable.Rows)
                    {
                        // Only rows not yet saved, with StokID -1 or blank, become new variant
                        // cards. Rows that already carry an ID are skipped.
                        if (Convert.ToInt32(row["StokID"]) == -1 || Convert.ToString(row["StokID"]).Length == 0)
                        {
                            // A variant gets a generated barcode only when the request asks for it
                            // and the row's Barkod is empty. The call passes an empty barcode and
                            // ID -1, the same as for a new card.
                            if (request.AutomaticallyProvideModelCardBarcode == true && Convert.ToString(row["Barkod"]) == "")
                            {
                                var parametersBark = new Dictionary<string, object>
                                    {
                                        { "Barkod",  ""},
                                        { "BarkodTipi",  request.BarcodeType},
                                        { "ID",  -1},
                                    };
                                StoredProcedureResult<string> stkbark = await _storedProcedureRepository.ExecuteScalarAsync<string>("p_StokBarkodUret", parametersBark);
                                if (stkbark.IsSuccess)
                                {
                                    string BarkodSonuc = stkbark.Data.FirstOrDefault();
                                    string stkBar = BarkodSonuc.ToString();
                                    // The barcode is written into the row so that the variant save
                                    // below sends it.
                                    row["Barkod"] = stkBar;
                                }
                                else
                                {
                                    throw new FailedToCreateStockCodeException("Alt Stok kodu oluşturulamadı:");
                                }
                            }
                            // Each variant is saved as a new card (ID -1). It copies the parent's
                            // unit, warehouse, tax, discount, limit, serial and group settings,
                            // while its code, name, barcode and Boyut_Guid come from the row.
                            var parameters5 = new Dictionary<string, object>();
                            parameters5.Add("@ID", -1);
                            parameters5.Add("@Durumu", request.Status);
                            // The record date is today with the time removed: formatting as
                            // yyyy-MM-dd and converting back gives midnight, so 14:35 becomes
                            // 00:00 on the same day.
                            parameters5.Add("@KayitTarihi", Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")));
                            parameters5.Add("@StokKod", Convert.ToString(row["StokKod"]));
                            parameters5.Add("@StokIsim", Convert.ToString(row["StokIsim"]));
                            parameters5.Add("@Barkod", Convert.ToString(row["Barkod"]));
                            parameters5.Add("@OlcuBirimi", request.UnitOfMeasurement);
                            parameters5.Add("@DepoKodu", request.WarehouseCode);
                            parameters5.Add("KdvAlis", request.PurchaseVAT);
                            parameters5.Add("KdvSatis", request.SalesVAT);
                            parameters5.Add("Otv", request.OTV);
                            parameters5.Add("OtvFiyat", request.OTVPrice);
                            parameters5.Add("Oiv", request.OIV);
                            parameters5.Add("TevkifatPay", request.WithholdingShare);
                            parameters5.Add("TevkifatPayda", request.WithholdingDenominator);
                            parameters5.Add("UreticiKodu", request.ManufacturerCode);
                            // Here the group codes are sent under the names GroupCode1ID to
                            // GroupCode6ID. The optional IDs below are added only when set,
                            // instead of being sent as null.
                            if (request.GroupCode1ID.HasValue)
                                parameters5.Add("GroupCode1ID", request.GroupCode1ID);
                            if (request.GroupCode2ID.HasValue)
                                parameters5.Add("GroupCode2ID", request.GroupCode2ID);
                            if (request.GroupCode3ID.HasValue)
                                parameters5.Add("GroupCode3ID", request.GroupCode3ID);
                            if (request.GroupCode4ID.HasValue)
                                parameters5.Add("GroupCode4ID", request.GroupCode4ID);
                            if (request.GroupCode5ID.HasValue)
                                parameters5.Add("GroupCode5ID", request.GroupCode5ID);
                            if (request.GroupCode6ID.HasValue)
                                parameters5.Add("GroupCode6ID", request.GroupCode6ID);
                            parameters5.Add("Aciklama1", request.Description1);
                            parameters5.Add("Aciklama2", request.Description2);
                            parameters5.Add("Aciklama3", request.Description3);
                            parameters5.Add("Aciklama4", request.Description4);
                            if (request.ManufacturerID.HasValue) parameters5.Add("UreticiFirmaID", request.ManufacturerID);
                            if (request.BrandID.HasValue) parameters5.Add("MarkaID", request.BrandID);
                            if (request.ModelID.HasValue) parameters5.Add("ModelID", request.ModelID);
                            if (request.ColorID.HasValue) parameters5.Add("RenkID", request.ColorID);
                            if (request.SizeID.HasValue) parameters5.Add("BedenID", request.SizeID);
                            if (request.QualityID.HasValue) parameters5.Add("KaliteID", request.QualityID);
                            parameters5.Add("KayitYapanKullanici", _UserName);
                            parameters5.Add("@IskontoAlis1", request.DiscountPurchase1);
                            parameters5.Add("@IskontoAlis2", request.DiscountPurchase2);
                            parameters5.Add("@IskontoAlis3", request.DiscountPurchase3);
                            parameters5.Add("@IskontoAlis4", request.DiscountPurchase4);
                            parameters5.Add("@IskontoSatis1", request.DiscountSales1);
                            parameters5.Add("@IskontoSatis2", request.DiscountSales2);
                            parameters5.Add("@IskontoSatis3", request.DiscountSales3);
                            parameters5.Add("@IskontoSatis4", request.DiscountSales4);
                            parameters5.Add("@VadeGunu", request.MaturityDay);
                            parameters5.Add("@MinimumStok", request.MinimumStock);
                            parameters5.Add("@MaxsimumStok", request.MaximumStock);
                            parameters5.Add("@LimitUyarisi", request.LimitWarning);
                            parameters5.Add("@LimitDisindaIslemiDurdur", request.StopTransactionOutsideLimit);
                            parameters5.Add("@EksiBakiyeUyarisi", request.NegativeBalanceWarning);
                            parameters5.Add("@EksiBakiyedeIslemiDurdur", request.StopTransactionAtNegativeBalance);
                            parameters5.Add("@StokKilitle", request.LockStock);
                            parameters5.Add("@GiristeSeriKullan", request.UseSerialOnEntry);
                            parameters5.Add("@CikistaSeriKullan", request.UseSerialOnExit);
                            parameters5.Add("@SeriOnDeger", request.SerialPrefix);
                            parameters5.Add("@AnaStokID", request.MainStockID);
                            parameters5.Add("@TeraziUrunu", request.IsScaleProduct);
                            parameters5.Add("@VarsayilanDepo", request.DefaultWarehouse);
                            parameters5.Add("@MinFiyat", request.MinimumPrice);
                            parameters5.Add("@FiyatTipi", request.PriceType);
                            // Boyut_Guid is read from the row as text; Convert.ToString turns a
                            // DBNull value into an empty string.
                            parameters5.Add("@Boyut_Guid", Convert.ToString(row["Boyut_Guid"]));

                            StoredProcedureResult<decimal> StKaydet = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokKaydet", parameters5);
                            if (!StKaydet.IsSuccess)
                            {
                                // A failed variant save throws at once, skipping the remaining
                                // rows and all the unit, price and supplier saves, so the
                                // transaction rolls back the card saved above.
                                throw new GlobalException("Stok kaydı başarısız: " + StKaydet.ErrorMessage);
                            }
                            var Sonuc = StKaydet.Data.First();
                            int ID = Convert.ToInt32(Sonuc);
                            // The new ID goes into the row, because the price saves below read
                            // row["StokID"] to attach each price to the variant.
                            row["StokID"] = ID;

                            #region Alış Fiyatları
                            // This loop runs once, with NI = 0. It saves one purchase price from
                            // AlisFiyat1 with Sira 1, in TL, using the request's unit, with Tutar
                            // and KarMarji set to 0.
                            for (var NI = 0; NI < 1; NI++)
                            {
                                var parametersFiy = new Dictionary<string, object>();
                                parametersFiy.Add("@StokFiyatID", -1);
                                parametersFiy.Add("@StokID", Convert.ToInt32(row["StokID"]));
                                parametersFiy.Add("@Sira", NI + 1);
                                parametersFiy.Add("@DovizKod", "TL");
                                parametersFiy.Add("@Fiyat", Convert.ToDecimal(row[$"AlisFiyat{NI + 1}"]));
                                parametersFiy.Add("@Tutar", 0);
                                parametersFiy.Add("@BirimKodu", request.UnitOfMeasurement);
                                parametersFiy.Add("@BirimAdi", request.UnitOfMeasurementName);
                                parametersFiy.Add("@Tip", 'A');
                                parametersFiy.Add("@KaynakTuru", 0);
                                parametersFiy.Add("@KarMarji", 0);
                                parametersFiy.Add("@KayitYapanKullanici", _UserName);

                                // A price failure throws with the same message prefix as a card
                                // failure.
                                StoredProcedureResult<decimal> StFiyat = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokFiyatKaydet", parametersFiy);
                                if (!StFiyat.IsSuccess)
                                {
                                    throw new GlobalException("Stok kaydı başarısız: " + StFiyat.ErrorMessage);
                                }
                            }
                            #endregion

                            #region Satış Fiyatları
                            // Two sales prices are saved: NI 0 reads SatisFiyat1 with Sira 1, and
                            // NI 1 reads SatisFiyat2 with Sira 2. The row must have both columns,
                            // or the DataRow indexer throws.
                            for (var NI = 0; NI < 2; NI++)
                            {
                                var parametersFiym = new Dictionary<string, object>();
                                parametersFiym.Add("@StokFiyatID", -1);
                                parametersFiym.Add("@StokID", Convert.ToInt32(row["StokID"]));
                                parametersFiym.Add("@Sira", NI + 1);
                                parametersFiym.Add("@DovizKod", "TL");
                                parametersFiym.Add("@Fiyat", Convert.ToDecimal(row[$"SatisFiyat{NI + 1}"]));
                                parametersFiym.Add("@Tutar", 0);
                                parametersFiym.Add("@BirimKodu", request.UnitOfMeasurement);
                                parametersFiym.Add("@BirimAdi", request.UnitOfMeasurementName);
                                parametersFiym.Add("@Tip", 'S');
                                parametersFiym.Add("@KaynakTuru", 0);
                                parametersFiym.Add("@KarMarji", 0);
                                parametersFiym.Add("@KayitYapanKullanici", _UserName);

                                StoredProcedureResult<decimal> StFiyat = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokFiyatKaydet", parametersFiym);
                                if (!StFiyat.IsSuccess)
                                {
                                    throw new GlobalException("Stok kaydı başarısız: " + StFiyat.ErrorMessage);
                                }
                            }
                            #endregion

                        }
                    }

                    #region Birim Bilgilerini kaydet
                    // Units are saved after the card so that they all carry the saved
                    // request.StockID. A StockUnitID that is blank, zero or negative is sent as -1
                    // to insert a new unit; a positive ID is sent as given.
                    foreach (var DRbirim in request.StUnitInfo)
                    {
                        var parametersBir = new Dictionary<string, object>();
                        if (Convert.ToString(DRbirim.StockUnitID).Length == 0 || Convert.ToInt32(DRbirim.StockUnitID) <= 0)
                        {
                            parametersBir.Add("@StokBirimID", -1);
                        }
                        else
                        {
                            parametersBir.Add("@StokBirimID", DRbirim.StockUnitID);
                        }
                        parametersBir.Add("@StokID", request.StockID);
                        parametersBir.Add("@BirimKodu", Convert.ToString(DRbirim.UnitCode));
                        // Each numeric field falls back to "1" when its text form is empty before
                        // conversion, so a blank Numerator saves Pay 1. Barcode also falls back to
                        // the text "1".
                        parametersBir.Add("@Pay", Convert.ToDecimal(Convert.ToString(DRbirim.Numerator).Length == 0 ? "1" : DRbirim.Numerator));
                        parametersBir.Add("@Payda", Convert.ToDecimal(Convert.ToString(DRbirim.Denominator).Length == 0 ? "1" : DRbirim.Denominator));
                        parametersBir.Add("@Barkod", Convert.ToString(Convert.ToString(DRbirim.Barcode).Length == 0 ? "1" : DRbirim.Barcode));
                        parametersBir.Add("@En", Convert.ToDecimal(Convert.ToString(DRbirim.Width).Length == 0 ? "1" : DRbirim.Width));
                        parametersBir.Add("@Boy", Convert.ToDecimal(Convert.ToString(DRbirim.Length).Length == 0 ? "1" : DRbirim.Length));
                        parametersBir.Add("@Yukseklik", Convert.ToDecimal(Convert.ToString(DRbirim.Height).Length == 0 ? "1" : DRbirim.Height));
                        parametersBir.Add("@Agirlik", Convert.ToDecimal(Convert.ToString(DRbirim.Weight).Length == 0 ? "1" : DRbirim.Weight));
                        parametersBir.Add("@KayitYapanKullanici", _UserName);
                        // The same blank-or-not-positive test chooses how the scalar is read: as
                        // decimal for a new unit and as int otherwise. Both paths write the
                        // returned ID and the card's ID back onto the unit object.
                        if (Convert.ToString(DRbirim.StockUnitID).Length == 0 || Convert.ToInt32(DRbirim.StockUnitID) <= 0)
                        {
                            StoredProcedureResult<decimal> StBirim = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokBirimKaydet", parametersBir);
                            if (!StBirim.IsSuccess)
                            {
                                throw new GlobalException("Stok Birim kaydı başarısız: " + StBirim.ErrorMessage);
                            }
                            var Sonuc = StBirim.Data.First();
                            int id = Convert.ToInt32(Sonuc);
                            // Writing back the returned StockUnitID means the request's unit list
                            // holds database IDs once the handler returns.
                            DRbirim.StockUnitID = id;
                            DRbirim.StockID = Convert.ToInt32(request.StockID);
                        }
                        else
                        {
                            StoredProcedureResult<int> StBirim = await _storedProcedureRepository.ExecuteScalarAsync<int>("p_StokBirimKaydet", parametersBir);
                            if (!StBirim.IsSuccess)
                            {
                                throw new GlobalException("Stok Birim kaydı başarısız: " + StBirim.ErrorMessage);
                            }
                            var Sonuc = StBirim.Data.First();
                            int id = Convert.ToInt32(Sonuc);
                            DRbirim.StockUnitID = id;
                            DRbirim.StockID = Convert.ToInt32(request.StockID);
                        }
                    }
                    #endregion

                    #region Alış Fiyatlarını Kaydet
                    // For purchase prices, a blank or zero StockPriceID is sent as -1. Any other
                    // value, including a negative one, is sent unchanged.
                    foreach (var DRfiyat in request.StPurchasePriceInfo)
                    {
                        var parametersFiy = new Dictionary<string, object>();
                        if (Convert.ToString(DRfiyat.StockPriceID).Length == 0 || Convert.ToInt32(DRfiyat.StockPriceID) == 0)
                        {
                            parametersFiy.Add("@StokFiyatID", -1);
                        }
                        else
                        {
                            parametersFiy.Add("@StokFiyatID", DRfiyat.StockPriceID);
                        }
                        parametersFiy.Add("@StokID", request.StockID);
                        parametersFiy.Add("@Sira", DRfiyat.Order);
                        parametersFiy.Add("@DovizKod", DRfiyat.CurrencyCode);
                        parametersFiy.Add("@Fiyat", DRfiyat.Price);
                        // Tutar receives the same value as Fiyat. The caller's ProfitMargin goes
                        // to KarMarji, whereas the variant prices above send 0.
                        parametersFiy.Add("@Tutar", DRfiyat.Price);
                        parametersFiy.Add("@BirimKodu", DRfiyat.UnitCode);
                        parametersFiy.Add("@BirimAdi", DRfiyat.UnitName);
                        // 'A' marks these rows as purchase prices; the sales loop sends 'S' to the
                        // same procedure.
                        parametersFiy.Add("@Tip", 'A');
                        parametersFiy.Add("@KayitYapanKullanici", _UserName);
                        parametersFiy.Add("@KaynakTuru", 0);
                        parametersFiy.Add("@KarMarji", DRfiyat.ProfitMargin);
                        StoredProcedureResult<decimal> StFiyat = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokFiyatKaydet", parametersFiy);
                        if (!StFiyat.IsSuccess)
                        {
                            throw new GlobalException("Stok Alış Fiyat kaydı başarısız: " + StFiyat.ErrorMessage);
                        }
                        var Sonuc = StFiyat.Data.First();
                        int ID = Convert.ToInt32(Sonuc);

                        // The returned ID and the card ID go back onto the request's price object
                        // so that it matches the stored row.
                        DRfiyat.StockPriceID = ID;
                        DRfiyat.StockID = request.StockID;
                    }
                    #endregion

                    #region Satış Fiyatları
                    // Sales prices follow the purchase loop step for step, with only Tip 'S' and
                    // the error text differing.
                    foreach (var DRfiyat in request.StSalesPriceInfo)
                    {
                        var parametersFiy = new Dictionary<string, object>();
                        if (Convert.ToString(DRfiyat.StockPriceID).Length == 0 || Convert.ToInt32(DRfiyat.StockPriceID) == 0)
                        {
                            parametersFiy.Add("@StokFiyatID", -1);
                        }
                        else
                        {
                            parametersFiy.Add("@StokFiyatID", DRfiyat.StockPriceID);
                        }
                        parametersFiy.Add("@StokID", request.StockID);
                        parametersFiy.Add("@Sira", DRfiyat.Order);
                        parametersFiy.Add("@DovizKod", DRfiyat.CurrencyCode);
                        parametersFiy.Add("@Fiyat", DRfiyat.Price);
                        parametersFiy.Add("@Tutar", DRfiyat.Price);
                        parametersFiy.Add("@BirimKodu", DRfiyat.UnitCode);
                        parametersFiy.Add("@BirimAdi", DRfiyat.UnitName);
                        parametersFiy.Add("@Tip", 'S');
                        parametersFiy.Add("@KayitYapanKullanici", _UserName);
                        parametersFiy.Add("@KaynakTuru", 0);
                        parametersFiy.Add("@KarMarji", DRfiyat.ProfitMargin);
                        StoredProcedureResult<decimal> StFiyat = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokFiyatKaydet", parametersFiy);
                        if (!StFiyat.IsSuccess)
                        {
                            throw new GlobalException("Stok Satış Fiyat kaydı başarısız: " + StFiyat.ErrorMessage);
                        }
                        var Sonuc = StFiyat.Data.First();
                        int ID = Convert.ToInt32(Sonuc);

                        DRfiyat.StockPriceID = ID;
                        DRfiyat.StockID = request.StockID;
                    }
                    #endregion

                    #region Tedarikçi Bilgileri
                    // Suppliers use the same rule: a blank or zero StockSupplierID is sent as -1,
                    // and any other value is sent unchanged.
                    foreach (var DRtedarikci in request.StSupplierInfo)
                    {
                        var parametersTed = new Dictionary<string, object>();
                        if (Convert.ToString(DRtedarikci.StockSupplierID).Length == 0 || Convert.ToInt32(DRtedarikci.StockSupplierID) == 0)
                        {
                            parametersTed.Add("@StokTedarikciID", -1);
                        }
                        else
                        {
                            parametersTed.Add("@StokTedarikciID", DRtedarikci.StockSupplierID);
                        }
                        parametersTed.Add("@StokID", request.StockID);
                        parametersTed.Add("@CariKod", DRtedarikci.CustomerCode);
                        // A blank SupplyDay becomes 0 days. Otherwise the value is converted to
                        // int, so 7 saves 7, and text that is not a whole number throws a
                        // FormatException.
                        parametersTed.Add("@TedarikciGunu", Convert.ToInt32(Convert.ToString(DRtedarikci.SupplyDay).Length == 0 ? "0" : DRtedarikci.SupplyDay));

                        StoredProcedureResult<decimal> StTedarikci = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_StokTedarikciKaydet", parametersTed);
                        if (!StTedarikci.IsSuccess)
                        {
                            throw new GlobalException("Stok Tedarikçi kaydı başarısız: " + StTedarikci.ErrorMessage);
                        }
                        var Sonuc = StTedarikci.Data.First();
                        int ID = Convert.ToInt32(Sonuc);

                        // As with units and prices, the returned ID and the card ID are written
                        // back onto the supplier object.
                        DRtedarikci.StockSupplierID = ID;
                        DRtedarikci.StockID = request.StockID;
                    }
                    #endregion


                    // Reaching this point means every save succeeded; the response carries
                    // savedId, the main card's ID.
                    return Response<CreateStockResponse>.SuccessResult(new CreateStockResponse { StockId = savedId });
                }, TransactionIsolationLevel.ReadUncommitted, cancellationToken);
                #endregion
            }
            catch (DuplicateCustomerException ex)
            {
                // This branch handles DuplicateCustomerException. Every other exception, including
                // ForbiddenException and the validation exceptions thrown above, reaches the
                // general catch below.
                return Response<CreateStockResponse>.Fail(["Stok daha önce kayıt edilmiş: " + ex.Message]);
            }
            catch (Exception ex)
            {
                // The exception's own message is appended after the fixed prefix, so the caller
                // sees why the save stopped.
                return Response<CreateStockResponse>.Fail(["Beklenmedik bir hata oluştu: " + ex.Message]);
            }
        }
    }
}
