/*
 * Writes one AllSettingsDto into several tables, section by section: Parametreler rows keyed by
 * module and parameter name, Sayaclar counter rows, the scale-barcode rows in GrupKodlari, the
 * Aktif flag in Kasalar, and fixed exchange rates through p_SabitKurKaydet. Each section reads the
 * first element of one or more settings collections. It turns every value into text: bools go
 * through BoolToDB, nulls become empty strings, and anything else goes through ToString. The value
 * is then sent either as a plain UPDATE, which only changes rows that already exist, or through
 * the p_ParametreKaydet procedure. Most sections run only when their collection is non-empty, but
 * several also read other collections, which must then be filled as well. Statements are awaited
 * strictly one after another, and when two sections write the same row, the later write is the one
 * that stays.
 */
using ZensaRo.Domain.Entities.General;
using ZensaRo.Domain.Entities.Settings;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Persistence.Repositories
{
    public partial class GeneralRepository : GenericRepository<Sehirler>, IGeneralRepository
    {
        /// <summary>
        /// Runs about two dozen sections in a fixed order and returns true only after the last
        /// statement completes. The opening last-price block runs before any Any() guard and reads
        /// SystemSettings.FirstOrDefault() and InvoiceModuleSettings.FirstOrDefault() directly, so
        /// both collections must hold at least one item. On an empty list FirstOrDefault returns
        /// null, the property access throws NullReferenceException, and the catch turns that into
        /// false before anything else is saved. UserName is used only by the
        /// p_ParametreKaydetKullanici call in the system block.
        /// </summary>
        public async Task<bool> ProcessedAllSettings(AllSettingsDto allSettingsDto, string UserName)
        {
            // A single try covers every statement, so the first failing command ends the whole
            // save. This method opens a transaction only around the scale barcode rows, so other
            // commands that already ran stay in the database when a later one fails.
            try
            {
                // IncludeOrderRequestInStatistics is bound as it is, without BoolToDB, so
                // SqlParameter infers the database type from the runtime type of the property
                // value.
                var includeOrderRequestParams = new SqlParameter[]
                {
                    new SqlParameter("@Deger", allSettingsDto.SystemSettings.FirstOrDefault().IncludeOrderRequestInStatistics)
                };

                // The parameter name is written into the SQL text here, unlike the shared
                // sqlUpdate below, which takes it as @ParametreAdi. Only @Deger is bound.
                string sqlSislemParams = " Update Parametreler Set Deger = @Deger Where Modul = 'Genel' and ParametreAdi = 'SiaprisveTalebiIstatistigeDahilEt' ";
                // ExecuteSqlRawAsync returns the affected row count, and this method ignores it
                // everywhere. An UPDATE that matches no row therefore raises no error, and the
                // method can still return true.
                await this.dB.Database.ExecuteSqlRawAsync(sqlSislemParams, includeOrderRequestParams);

                // Shared template for the Genel flags of the last-price block. It can only change
                // rows that already exist and never creates a missing parameter.
                string sqlUpdate = "Update Parametreler Set Deger = @Deger Where Modul = 'Genel' and ParametreAdi = @ParametreAdi";
                // Procedure name reused by the EXEC strings of the last-price block. Inside an
                // EXEC the placeholders are handed to the procedure by position, so the order
                // @ParametreAdi, @Deger, @Modul in the text must match the procedure's own
                // parameter order. The SqlParameter names only link each placeholder to its value.
                string sqlSP = "p_ParametreKaydet";

                // CARİ TAB İŞLEMLERİ
                await this.dB.Database.ExecuteSqlRawAsync(sqlUpdate, new object[] {
                            new SqlParameter("@Deger", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().SalesDispatchUseLastCustomerPrice)),
                            new SqlParameter("@ParametreAdi", "SatisIrsaliyesiCariSonFiyattanGetir")
                });
                // Each document type gets a pair of writes. The first is a Genel flag named after
                // the document. The second is the shared name CariSonFiyatKdvDahil, told apart per
                // document only by @Modul. Example: with @Modul = SatisIrsaliyesi,
                // SalesDispatch_LastCustomerPriceVatIncluded is stored in the row
                // (SatisIrsaliyesi, CariSonFiyatKdvDahil).
                await this.dB.Database.ExecuteSqlRawAsync("EXEC " + sqlSP + " @ParametreAdi, @Deger , @Modul ",
                    new SqlParameter("@ParametreAdi", "CariSonFiyatKdvDahil"),
                    new SqlParameter("@Deger", BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_LastCustomerPriceVatIncluded)),
                    new SqlParameter("@Modul", "SatisIrsaliyesi")
                );

                // Purchase dispatch pair. The Genel flag comes from SystemSettings, while the VAT
                // flag in the next call comes from InvoiceModuleSettings, so both collections feed
                // this one pair.
                await this.dB.Database.ExecuteSqlRawAsync(sqlUpdate, new object[] {
                            new SqlParameter("@Deger",  BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().PurchaseDispatchUseLastCustomerPrice)),
                            new SqlParameter("@ParametreAdi", "AlisIrsaliyesiCariSonFiyattanGetir")
                });
                // Same parameter name as the sales dispatch call; only @Modul = AlisIrsaliyesi
                // keeps the two values apart.
                await this.dB.Database.ExecuteSqlRawAsync("EXEC " + sqlSP + " @ParametreAdi, @Deger , @Modul ",
                    new SqlParameter("@ParametreAdi", "CariSonFiyatKdvDahil"),
                    new SqlParameter("@Deger", BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseDispatch_LastCustomerPriceVatIncluded)),
                    new SqlParameter("@Modul", "AlisIrsaliyesi")
                );

                // Sales invoice pair, following the same two steps: the Genel flag first, then the
                // module-scoped VAT flag.
                await this.dB.Database.ExecuteSqlRawAsync(sqlUpdate, new object[] {
                            new SqlParameter("@Deger",  BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().SalesInvoiceUseLastCustomerPrice)),
                            new SqlParameter("@ParametreAdi", "SatisFaturasiCariSonFiyattanGetir")
                });
                // Stored under @Modul = SatisFaturasi from
                // SalesInvoice_LastCustomerPriceVatIncluded in InvoiceModuleSettings, not from
                // SalesInvoiceSettings.
                await this.dB.Database.ExecuteSqlRawAsync("EXEC " + sqlSP + " @ParametreAdi, @Deger , @Modul ",
                    new SqlParameter("@ParametreAdi", "CariSonFiyatKdvDahil"),
                    new SqlParameter("@Deger", BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesInvoice_LastCustomerPriceVatIncluded)),
                    new SqlParameter("@Modul", "SatisFaturasi")
                );

                // Purchase invoice pair: AlisFaturasiCariSonFiyattanGetir comes from
                // PurchaseInvoiceUseLastCustomerPrice in SystemSettings.
                await this.dB.Database.ExecuteSqlRawAsync(sqlUpdate, new object[] {
                            new SqlParameter("@Deger",  BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().PurchaseInvoiceUseLastCustomerPrice)),
                            new SqlParameter("@ParametreAdi", "AlisFaturasiCariSonFiyattanGetir")
                });
                // Module AlisFaturasi; the value comes from
                // PurchaseInvoice_LastCustomerPriceVatIncluded.
                await this.dB.Database.ExecuteSqlRawAsync("EXEC " + sqlSP + " @ParametreAdi, @Deger , @Modul ",
                    new SqlParameter("@ParametreAdi", "CariSonFiyatKdvDahil"),
                    new SqlParameter("@Deger", BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_LastCustomerPriceVatIncluded)),
                    new SqlParameter("@Modul", "AlisFaturasi")
                );

                // Genel flag TalepCariSonFiyattanGetir from RequestUseLastCustomerPrice. Its VAT
                // counterpart below is read from DemandAndQuotationSettings rather than
                // InvoiceModuleSettings.
                await this.dB.Database.ExecuteSqlRawAsync(sqlUpdate, new object[] {
                            new SqlParameter("@Deger",  BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().RequestUseLastCustomerPrice)),
                            new SqlParameter("@ParametreAdi", "TalepCariSonFiyattanGetir")
                });
                // Unlike the other pairs, this read is null-checked, so an empty
                // DemandAndQuotationSettings list does not throw here.
                var demandSetting = allSettingsDto.DemandAndQuotationSettings.FirstOrDefault();
                // Normalises the value to exactly E or H. Only the string E is kept; a missing
                // settings object, a null, a lowercase e or any other text becomes H. Example:
                // Demand_LastPriceVatIncluded = "e" stores H.
                string vatDemand = demandSetting != null && demandSetting.Demand_LastPriceVatIncluded == "E" ? "E" : "H";

                // The normalised string is passed directly rather than through BoolToDB, because
                // the source property is already text.
                await this.dB.Database.ExecuteSqlRawAsync("EXEC " + sqlSP + " @ParametreAdi, @Deger , @Modul ",
                    new SqlParameter("@ParametreAdi", "CariSonFiyatKdvDahil"),
                    new SqlParameter("@Deger", vatDemand),
                    new SqlParameter("@Modul", "Talep")
                );

                // Genel flag TeklifCariSonFiyattanGetir from OfferUseLastCustomerPrice.
                await this.dB.Database.ExecuteSqlRawAsync(sqlUpdate, new object[] {
                            new SqlParameter("@Deger", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().OfferUseLastCustomerPrice)),
                            new SqlParameter("@ParametreAdi", "TeklifCariSonFiyattanGetir")
                });
                // Reads the same first element as demandSetting, again with its own null check, so
                // an empty list still yields H.
                var quotationSetting = allSettingsDto.DemandAndQuotationSettings.FirstOrDefault();
                // Applies the same E/H rule as vatDemand to Quotation_LastPriceVatIncluded.
                // Example: null stores H, and "E" stores E.
                string vatQuotation = quotationSetting != null && quotationSetting.Quotation_LastPriceVatIncluded == "E" ? "E" : "H";
                // Stored under @Modul = Teklif with the shared name CariSonFiyatKdvDahil.
                await this.dB.Database.ExecuteSqlRawAsync("EXEC " + sqlSP + " @ParametreAdi, @Deger , @Modul ",
                    new SqlParameter("@ParametreAdi", "CariSonFiyatKdvDahil"),
                    new SqlParameter("@Deger", vatQuotation),
                    new SqlParameter("@Modul", "Teklif")
                );

                // Genel flag AlinanSiparisCariSonFiyattanGetir from
                // ReceivedOrderUseLastCustomerPrice.
                await this.dB.Database.ExecuteSqlRawAsync(sqlUpdate, new object[] {
                            new SqlParameter("@Deger", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().ReceivedOrderUseLastCustomerPrice)),
                            new SqlParameter("@ParametreAdi", "AlinanSiparisCariSonFiyattanGetir")
                });
                // For module AlinanSiparis, CariSonFiyatKdvDahil is taken from
                // PurchaseOrder_LastCustomerPriceVatIncluded.
                await this.dB.Database.ExecuteSqlRawAsync("EXEC " + sqlSP + " @ParametreAdi, @Deger , @Modul ",
                    new SqlParameter("@ParametreAdi", "CariSonFiyatKdvDahil"),
                    new SqlParameter("@Deger", BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_LastCustomerPriceVatIncluded)),
                    new SqlParameter("@Modul", "AlinanSiparis")
                );

                // Genel flag VerilenSiparisCariSonFiyattanGetir from
                // GivenOrderUseLastCustomerPrice.
                await this.dB.Database.ExecuteSqlRawAsync(sqlUpdate, new object[] {
                            new SqlParameter("@Deger", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().GivenOrderUseLastCustomerPrice)),
                            new SqlParameter("@ParametreAdi", "VerilenSiparisCariSonFiyattanGetir")
                });
                // For module VerilenSiparis, the value is taken from
                // SalesOrder_LastCustomerPriceVatIncluded.
                await this.dB.Database.ExecuteSqlRawAsync("EXEC " + sqlSP + " @ParametreAdi, @Deger , @Modul ",
                    new SqlParameter("@ParametreAdi", "CariSonFiyatKdvDahil"),
                    new SqlParameter("@Deger", BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesOrder_LastCustomerPriceVatIncluded)),
                    new SqlParameter("@Modul", "VerilenSiparis")
                );

                // The parameter name is fixed in the SQL text, so only @Deger is bound.
                string _DEFAULTCUSTOMERPRICELIST = @"Update Parametreler 
            Set Deger = @Deger 
            Where Modul = 'Genel' and ParametreAdi = 'CariVarsayilanListeFiyati'";
                // A null DefaultCustomerPriceList is replaced by an empty string before
                // conversion, so the bound value is never null. Any other value is stored as its
                // Convert.ToString text.
                string _DEVALUE = Convert.ToString(allSettingsDto.SystemSettings.FirstOrDefault().DefaultCustomerPriceList ?? "");
                // A single SqlParameter can be passed on its own because ExecuteSqlRawAsync takes
                // a params array.
                await this.dB.Database.ExecuteSqlRawAsync(_DEFAULTCUSTOMERPRICELIST, new SqlParameter("@Deger", _DEVALUE));

                // Whenever execution reaches this point, SystemSettings already has an element,
                // because the last-price block above read it without a guard.
                if (allSettingsDto.SystemSettings.Any())
                {
                    // Keys are parameter names in module Genel. The Dictionary initializer throws
                    // ArgumentException on a repeated key, so each name appears once. Values are
                    // the raw properties and are converted in the loop below.
                    var systemUpdates = new Dictionary<string, object>
                    {
                        { "RehberdeFiyatGoster", allSettingsDto.SystemSettings.FirstOrDefault().ShowPriceInGuide },
                        { "PlasiyerUygulamasi", allSettingsDto.SystemSettings.FirstOrDefault().SalesmanApplication },
                        { "DovizKullan", allSettingsDto.SystemSettings.FirstOrDefault().UseCurrency },
                        { "AnlikAramaCari", allSettingsDto.SystemSettings.FirstOrDefault().InstantSearchCustomer },
                        { "AnlikAramaStok", allSettingsDto.SystemSettings.FirstOrDefault().InstantSearchStock },
                        { "RenkSiparis", allSettingsDto.SystemSettings.FirstOrDefault().OrderColor },
                        { "RenkTalepTeklif", allSettingsDto.SystemSettings.FirstOrDefault().RequestOfferColor },
                        { "RenkFatura", allSettingsDto.SystemSettings.FirstOrDefault().InvoiceColor },
                        { "RenkIade", allSettingsDto.SystemSettings.FirstOrDefault().ReturnColor },
                        { "RenkKonsinye",allSettingsDto.SystemSettings.FirstOrDefault().ConsignmentColor },
                        { "RenkProforma",allSettingsDto.SystemSettings.FirstOrDefault().ProformaColor },
                        { "RenkHizliSatis", allSettingsDto.SystemSettings.FirstOrDefault().QuickSaleColor }
                    };

                    // One UPDATE per entry. An exception on any entry skips every later section
                    // through the outer catch.
                    foreach (var item in systemUpdates)
                    {
                        // A bool goes through BoolToDB, a null becomes an empty string, and
                        // anything else becomes its ToString text. Example: an int value 5 is
                        // written as 5.
                        var value = item.Value is bool boolVal ? BoolToDB(boolVal) :
                            item.Value == null ? "" :
                            item.Value.ToString();

                        // Same text as sqlUpdate: module Genel is fixed and the parameter name is
                        // bound.
                        string sql = "Update Parametreler Set Deger = @Deger Where Modul = 'Genel' and ParametreAdi = @ParametreAdi";
                        // No affected-row check follows, so a name missing from Parametreler is
                        // skipped without notice.
                        await this.dB.Database.ExecuteSqlRawAsync(sql,
                            new SqlParameter("@Deger", value),
                            new SqlParameter("@ParametreAdi", item.Key)
                        );
                    }

                    // Null-checked read, so an empty OnlineCellReportingDtos list yields H instead
                    // of an exception.
                    var onlineCellParam = allSettingsDto.OnlineCellReportingDtos.FirstOrDefault();
                    // Only the exact string E survives; anything else, null included, becomes H.
                    // The result is used twice: in the module-level list below and in the per-user
                    // call at the end of this block.
                    string valueOnlineCell = onlineCellParam != null && onlineCellParam.Value == "E" ? "E" : "H";

                    // Null-checked read of SalesInvoiceSettings, so this block does not need that
                    // list to be filled.
                    var invParam = allSettingsDto.SalesInvoiceSettings.FirstOrDefault();
                    // Same E/H rule. The result is stored under module Stok as
                    // StokRehberKonumlanma, even though it is read from the invoice settings.
                    string stockGuidePosition = invParam != null && invParam.StockGuidePosition == "E" ? "E" : "H";

                    // A list of tuples rather than a dictionary, because the entries span several
                    // modules and a row is identified by the (module, name) pair. Bools are
                    // converted here with BoolToDB, RestaurantColor stays raw, and
                    // StockStatisticLastXRecord is turned into text by Convert.ToString.
                    var updates = new List<(string Modul, string Param, object Value)>
                    {
                        ("Genel", "AltSatirdaAramayaKonumlan", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().FocusSearchOnSubRow)),
                        ("CepRaporlama", "OnlineCepRaporlama", valueOnlineCell),
                        ("Genel", "IrsaliyedeKısmiFaturalandirma", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().PartialInvoicingInDispatch)),
                        ("Genel", "IrsaliyeStokCariIsleEngelle", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().BlockStockCustomerInDispatch)),
                        ("Genel", "ServisStokCariIsleEngelleKaldir", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().RemoveServiceStockCustomerBlock)),
                        ("Genel", "RenkRestaurant", allSettingsDto.SystemSettings.FirstOrDefault().RestaurantColor),
                        ("Genel", "IkinciBirimFiyatiniVarsayilanBirimdenHesapla", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().CalculateSecondUnitFromDefault)),
                        ("Stok", "StokRehberKonumlanma", stockGuidePosition),
                        ("Genel", "OtvKullan", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().UseOtv)),
                        ("Genel", "OivKullan", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().UseOiv)),
                        ("Genel", "RaporlardaTarihKriteri", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().UseDateCriteriaInReports)),
                        ("Genel", "StokIstSonXKayit", Convert.ToString(allSettingsDto.SystemSettings.FirstOrDefault().StockStatisticLastXRecord)),
                    };

                    // Every entry goes through p_ParametreKaydet with its own module instead of a
                    // plain UPDATE.
                    foreach (var (modul, param, value) in updates)
                    {
                        // Converts whatever is still raw. A bool goes through BoolToDB, null and
                        // DBNull become an empty string, and anything else uses ToString. The null
                        // arm has to come before the discard arm, which would otherwise match null
                        // and call ToString on it.
                        string valueStr = value switch
                        {
                            bool b => BoolToDB(b),
                            null => "",
                            DBNull => "",
                            _ => value.ToString()
                        };

                        // The procedure is named directly in the text instead of through sqlSP.
                        // The arguments are still handed over in the order name, value, module.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet @ParametreAdi, @Deger, @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", valueStr),
                            new SqlParameter("@Modul", modul)
                        );
                    }

                    // Writes the same OnlineCepRaporlama value again, this time through
                    // p_ParametreKaydetKullanici with UserName as the fourth argument, after the
                    // module-level write in the loop above. The placeholders are handed over in
                    // the order name, value, module, user.
                    await this.dB.Database.ExecuteSqlRawAsync(
                    "EXEC p_ParametreKaydetKullanici @ParametreAdi, @Deger ,  @Modul ,  @Kullanici",
                    new SqlParameter("@ParametreAdi", "OnlineCepRaporlama"),
                    new SqlParameter("@Deger", valueOnlineCell),
                    new SqlParameter("@Modul", "CepRaporlama"),
                    new SqlParameter("@Kullanici", UserName)
                    );
                }

                // 2. CARİ PARAMETRELERİ
                if (allSettingsDto.CustomerSettings.Any())
                {
                    // Mixes the Cari and CariHareket modules, but only CustomerSettings is
                    // checked. CustomerTransactionSettings must therefore also hold an element; if
                    // it is empty, reading it throws and the save returns false.
                    var customerParams = new List<(string Modul, string Param, object Value)>
                    {
                        ("Cari", "CariKodunuOtomatikVer", BoolToDB(allSettingsDto.CustomerSettings.FirstOrDefault().AutoAssignCustomerCode)),
                        ("Cari", "CarideHizliRehberKullan", BoolToDB(allSettingsDto.CustomerSettings.FirstOrDefault().UseQuickGuideInCustomer)),
                        ("Cari", "CariRiskAsiminaIzinVer", BoolToDB(allSettingsDto.CustomerSettings.FirstOrDefault().AllowCustomerRiskExceed)),
                        ("Cari", "Ondalik", allSettingsDto.CustomerSettings.FirstOrDefault().DecimalCount),
                        ("Cari", "OndalikFiyat", allSettingsDto.CustomerSettings.FirstOrDefault().DecimalCountForPrice),
                        ("CariHareket", "DevirHareketindeDuzeltmeYapilsin", BoolToDB(allSettingsDto.CustomerTransactionSettings.FirstOrDefault().AllowCorrectionInOpeningTransaction)),
                        ("CariHareket", "VarsayilanIslemTuru", allSettingsDto.CustomerTransactionSettings.FirstOrDefault().DefaultTransactionType),
                        ("CariHareket", "Ondalik", allSettingsDto.CustomerTransactionSettings.FirstOrDefault().DecimalCount),
                        ("CariHareket", "OndalikFiyat", allSettingsDto.CustomerTransactionSettings.FirstOrDefault().DecimalCountForPrice),
                        ("CariHareket", "BA", allSettingsDto.CustomerTransactionSettings.FirstOrDefault().BAValue)
                    };

                    // A plain UPDATE for every entry, with the module bound as @Modul, so only
                    // existing (module, name) rows change.
                    foreach (var (modul, param, value) in customerParams)
                    {
                        // DecimalCount, DecimalCountForPrice, DefaultTransactionType and BAValue
                        // arrive raw and are turned into text here; any of them that is null is
                        // stored as an empty string.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // Module and name both come from the tuple, so this one statement serves
                        // Cari and CariHareket alike.
                        string sql = "Update Parametreler Set Deger = @Deger Where Modul = @Modul and ParametreAdi = @ParametreAdi";
                        // The SqlParameter order differs from the placeholder order in the text.
                        // For a text command SqlClient binds values by parameter name, so this
                        // order has no effect.
                        await this.dB.Database.ExecuteSqlRawAsync(sql,
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@Modul", modul)
                        );
                    }
                    // These two Cari values go through p_ParametreKaydet instead of the plain
                    // UPDATE used above; CustomerGuidePosition stays raw until the conversion
                    // below.
                    var customerSpParams = new List<(string Modul, string Param, object Value)>
                    {
                        ("Cari", "CariSecimindeAciklamaNotunuGoster", BoolToDB(allSettingsDto.CustomerSettings.FirstOrDefault().ShowNoteOnCustomerSelection)),
                        ("Cari", "CariRehberKonumlanma", allSettingsDto.CustomerSettings.FirstOrDefault().CustomerGuidePosition)
                    };

                    foreach (var (modul, param, value) in customerSpParams)
                    {
                        // Same conversion as in the system block: bool through BoolToDB, null or
                        // DBNull to an empty string, anything else through ToString.
                        var rawValue = value switch
                        {
                            bool b => BoolToDB(b),
                            null => "",
                            DBNull => "",
                            _ => value.ToString()
                        };

                        // The module comes from the tuple; both entries here belong to Cari.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet @ParametreAdi, @Deger ,  @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", rawValue ?? ""),
                            new SqlParameter("@Modul", modul)
                        );
                    }
                }

                // ========================================================
                // 3. STOK PARAMETRELERİ - UPDATE & SP
                // ========================================================
                if (allSettingsDto.StockSettings.Any())
                {
                    // --- KISIM A: DİREKT UPDATE ---
                    var stockUpdates = new List<(string Modul, string Param, object Value)>
                    {
                        ("Stok", "SeriTakibi", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().UseSerialTracking)),
                        ("Stok", "StoktaHizliRehberKullan", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().UseQuickGuideInStock)),
                        ("Stok", "StokKodunuOtomatikVer", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().AutoAssignStockCode)),
                        ("Stok", "Ondalik", allSettingsDto.StockSettings.FirstOrDefault().DecimalCount),
                        ("Stok", "StokBakiyeOndalik", allSettingsDto.StockSettings.FirstOrDefault().StockBalanceDecimalCount),
                        ("Stok", "OndalikFiyat", allSettingsDto.StockSettings.FirstOrDefault().DecimalCountForPrice),
                        ("Stok", "BarkoduOtomatikVer", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().AutoAssignBarcode)),
                        ("Stok", "BarkodTipi", allSettingsDto.StockSettings.FirstOrDefault().BarcodeType),
                        ("Stok", "Varsayilan_EksiBakiyeUyarisi", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().WarnOnNegativeStock)),
                        ("Stok", "Varsayilan_EksiBakiyedeDurdur", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().StopOnNegativeStock)),
                        ("Stok", "Varsayilan_LimitAsimindaUyar", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().WarnOnLimitExceeded)),
                        ("Stok", "Varsayilan_LimitAsimindaDurdur", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().StopOnLimitExceeded)),
                        ("Stok", "VarsayilanKdvOrani", allSettingsDto.StockSettings.FirstOrDefault().DefaultVatRate),
                        ("Stok", "DepoKullan", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().UseWarehouse)),
                        ("Stok", "VarsayilanDepo", Convert.ToString(allSettingsDto.StockSettings.FirstOrDefault().DefaultWarehouse)),
                        ("Stok", "VarsayilanDepo", Convert.ToString(allSettingsDto.StockSettings.FirstOrDefault().DefaultWarehouse)),
                        ("Stok", "VarsayilanOlcuBirimi", Convert.ToString(allSettingsDto.StockSettings.FirstOrDefault().DefaultUnit)),
                        // STOK HAREKET PARAMETRELERİ
                        ("StokHareket", "Ondalik", allSettingsDto.StockTransactionSettings.FirstOrDefault().DecimalDigits),
                        ("StokHareket", "StokBazlidaKumuleKullan", BoolToDB(allSettingsDto.StockTransactionSettings.FirstOrDefault().UseCumulativeInStockBased)),
                        ("StokHareket", "OndalikFiyat", allSettingsDto.StockTransactionSettings.FirstOrDefault().DecimalDigitsPrice)
                    };

                    // The stock block first writes its main values with plain UPDATEs. These
                    // include three StokHareket entries read from StockTransactionSettings, which
                    // must therefore hold an element whenever StockSettings does.
                    foreach (var (modul, param, value) in stockUpdates)
                    {
                        // DecimalCount, StockBalanceDecimalCount, DecimalCountForPrice,
                        // BarcodeType, DefaultVatRate and the StokHareket decimals arrive raw and
                        // become text here. DefaultWarehouse and DefaultUnit were already
                        // converted by Convert.ToString.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // Module and name are both bound, so Ondalik under Stok and Ondalik under
                        // StokHareket are separate rows.
                        string sql = "Update Parametreler Set Deger = @Deger Where Modul = @Modul and ParametreAdi = @ParametreAdi";
                        // Because there is no affected-row check, a stock parameter missing from
                        // Parametreler is skipped without notice.
                        await this.dB.Database.ExecuteSqlRawAsync(sql,
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@Modul", modul)
                        );
                    }

                    // --- KISIM B: STORED PROCEDURE ---
                    var stockSpParams = new List<(string Modul, string Param, object Value)>
                    {
                        ("Stok", "StokKodu_Barkod_AynıYap", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().MakeStockCodeSameAsBarcode)),
                        ("Stok", "AlisveSatistaHizliSatisKullan", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().UseQuickSaleInTrade)),
                        ("Stok", "Ean8Kod", allSettingsDto.StockSettings.FirstOrDefault().Ean8Code),
                        ("Stok", "Ean8Sayac", allSettingsDto.StockSettings.FirstOrDefault().Ean8Counter),
                        ("Stok", "Ean13Kod", allSettingsDto.StockSettings.FirstOrDefault().Ean13Code),
                        ("Stok", "Ean13Sayac", allSettingsDto.StockSettings.FirstOrDefault().Ean13Counter),
                        ("Stok", "SiraliBarkodKod", allSettingsDto.StockSettings.FirstOrDefault().SequentialBarcodeCode),
                        ("Stok", "SiraliBarkodSayac", allSettingsDto.StockSettings.FirstOrDefault().SequentialBarcodeCounter),
                        ("Stok", "TeraziAdetBarkoduKod", allSettingsDto.StockSettings.FirstOrDefault().ScalePieceBarcodeCode),
                        ("Stok", "TeraziAdetBarkoduSayac", allSettingsDto.StockSettings.FirstOrDefault().ScalePieceBarcodeCounter),
                        ("Stok", "TeraziMiktarBarkoduKod", allSettingsDto.StockSettings.FirstOrDefault().ScaleWeightBarcodeCode),
                        ("Stok", "TeraziMiktarBarkoduSayac", allSettingsDto.StockSettings.FirstOrDefault().ScaleWeightBarcodeCounter),
                        ("Stok", "DinamikStokIsmiKullan", BoolToDB(allSettingsDto.StockSettings.FirstOrDefault().UseDynamicStockName))
                    };

                    // The Ean8, Ean13, sequential and scale barcode code and counter values, plus
                    // three flags, are saved through p_ParametreKaydet. Each code and counter is
                    // stored as its ToString text.
                    foreach (var (modul, param, value) in stockSpParams)
                    {
                        // A counter kept as a number, for example 125, is written as the text 125;
                        // a null code becomes an empty string.
                        var rawValue = value switch
                        {
                            bool b => BoolToDB(b),
                            null => "",
                            DBNull => "",
                            _ => value.ToString()
                        };

                        // The module is always Stok in this list, taken from the tuple.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger,@Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", rawValue ?? ""),
                            new SqlParameter("@Modul", modul)
                        );
                    }
                }

                // 10. FATURA AYARLARI
                if (allSettingsDto.SalesInvoiceSettings.Any() && allSettingsDto.InvoiceModuleSettings.Any())
                {
                    // An implicitly typed array needs every element to have the same anonymous
                    // type, so every Value expression, BoolToDB results and raw properties alike,
                    // has one static type. For each parameter name there are entries for up to six
                    // document modules. SatisFaturasi values come from SalesInvoiceSettings and
                    // the others from InvoiceModuleSettings, which is why the guard checks both
                    // lists.
                    var invoiceUpdates = new[]
                    {
                new { Modul = "SatisFaturasi", Param = "StokFiyatDegisimiYapilmasin", Value = BoolToDB(allSettingsDto.SalesInvoiceSettings.FirstOrDefault().DisableStockPriceChange) },
                new { Modul = "AlisFaturasi", Param = "StokFiyatDegisimiYapilmasin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_DisableStockPriceChange) },
                new { Modul = "SatisIrsaliyesi", Param = "StokFiyatDegisimiYapilmasin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_DisableStockPriceChange) },
                new { Modul = "AlisIrsaliyesi", Param = "StokFiyatDegisimiYapilmasin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseDispatch_DisableStockPriceChange) },
                new { Modul = "AlinanSiparis", Param = "StokFiyatDegisimiYapilmasin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_DisableStockPriceChange) },
                new { Modul = "VerilenSiparis", Param = "StokFiyatDegisimiYapilmasin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesOrder_DisableStockPriceChange) },

                // --- B) KDV ORANI ---
                new { Modul = "SatisFaturasi", Param = "KdvOrani", Value = allSettingsDto.SalesInvoiceSettings.FirstOrDefault().VatRate },
                new { Modul = "AlisFaturasi", Param = "KdvOrani", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_VatRate },
                new { Modul = "SatisIrsaliyesi", Param = "KdvOrani", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_VatRate },
                new { Modul = "AlisIrsaliyesi", Param = "KdvOrani", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseDispatch_VatRate },
                new { Modul = "AlinanSiparis", Param = "KdvOrani", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_VatRate },
                new { Modul = "VerilenSiparis", Param = "KdvOrani", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesOrder_VatRate },

                // --- C) ONDALIK ---
                new { Modul = "SatisFaturasi", Param = "Ondalik", Value = allSettingsDto.SalesInvoiceSettings.FirstOrDefault().DecimalDigits },
                new { Modul = "AlisFaturasi", Param = "Ondalik", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_Decimal },
                new { Modul = "SatisIrsaliyesi", Param = "Ondalik", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_Decimal },
                new { Modul = "AlisIrsaliyesi", Param = "Ondalik", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseDispatch_Decimal },
                new { Modul = "AlinanSiparis", Param = "Ondalik", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_Decimal },
                new { Modul = "VerilenSiparis", Param = "Ondalik", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesOrder_Decimal },

                // --- D) ONDALIK FİYAT ---
                new { Modul = "SatisFaturasi", Param = "OndalikFiyat", Value = allSettingsDto.SalesInvoiceSettings.FirstOrDefault().DecimalDigitsPrice },
                new { Modul = "SatisFaturasi", Param = "GenelToplamOndalik", Value = allSettingsDto.SalesInvoiceSettings.FirstOrDefault().DecimalDigitsTotal },
                new { Modul = "AlisFaturasi", Param = "OndalikFiyat", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_DecimalPrice },
                new { Modul = "AlisFaturasi", Param = "GenelToplamOndalik", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_TotalDecimal },
                new { Modul = "SatisIrsaliyesi", Param = "OndalikFiyat", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_DecimalPrice },
                new { Modul = "SatisIrsaliyesi", Param = "GenelToplamOndalik", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_TotalDecimal },
                new { Modul = "AlisIrsaliyesi", Param = "OndalikFiyat", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseDispatch_DecimalPrice },
                new { Modul = "AlisIrsaliyesi", Param = "GenelToplamOndalik", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseDispatch_TotalDecimal },
                new { Modul = "AlinanSiparis", Param = "OndalikFiyat", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_DecimalPrice },
                new { Modul = "AlinanSiparis", Param = "GenelToplamOndalik", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_TotalDecimal },
                new { Modul = "VerilenSiparis", Param = "OndalikFiyat", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesOrder_DecimalPrice },
                new { Modul = "VerilenSiparis", Param = "GenelToplamOndalik", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesOrder_TotalDecimal },

                // --- E) KDV ---
                new { Modul = "SatisFaturasi", Param = "Kdv", Value = allSettingsDto.SalesInvoiceSettings.FirstOrDefault().Vat },
                new { Modul = "AlisFaturasi", Param = "Kdv", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_Vat },
                new { Modul = "SatisIrsaliyesi", Param = "Kdv", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_Vat },
                new { Modul = "AlisIrsaliyesi", Param = "Kdv", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseDispatch_Vat },
                new { Modul = "AlinanSiparis", Param = "Kdv", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_Vat },
                new { Modul = "VerilenSiparis", Param = "Kdv", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesOrder_Vat },

                new { Modul = "SatisFaturasi", Param = "CariyeIslensin", Value = BoolToDB(allSettingsDto.SalesInvoiceSettings.FirstOrDefault().PostToCustomer) },
                new { Modul = "AlisFaturasi", Param = "CariyeIslensin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_PostToCustomer) },
                new { Modul = "SatisIrsaliyesi", Param = "CariyeIslensin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_PostToCustomer) },
                new { Modul = "AlisIrsaliyesi", Param = "CariyeIslensin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseDispatch_PostToCustomer) },
                new { Modul = "AlinanSiparis", Param = "CariyeIslensin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_PostToCustomer) },
                new { Modul = "VerilenSiparis", Param = "CariyeIslensin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesOrder_PostToCustomer) },

                // --- G) STOKA İŞLENSİN ---
                new { Modul = "SatisFaturasi", Param = "StokHareketineIslensin", Value = BoolToDB(allSettingsDto.SalesInvoiceSettings.FirstOrDefault().PostToStockTransaction) },
                new { Modul = "AlisFaturasi", Param = "StokHareketineIslensin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_PostToStock) },
                new { Modul = "SatisIrsaliyesi", Param = "StokHareketineIslensin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_PostToStock) },
                new { Modul = "AlisIrsaliyesi", Param = "StokHareketineIslensin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseDispatch_PostToStock) },
                new { Modul = "AlinanSiparis", Param = "StokHareketineIslensin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_PostToStock) },
                new { Modul = "VerilenSiparis", Param = "StokHareketineIslensin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesOrder_PostToStock) },

                new { Modul = "AlinanSiparis", Param = "FaturalandirilanSiparisKitlenmesin", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_DoNotLockInvoicedOrder) },

                // --- I) E-BELGELER ---
                new { Modul = "SatisIrsaliyesi", Param = "E-Belge", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_EDocument) },
                new { Modul = "AlinanSiparis", Param = "E-Belge", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_EDocument) },
                new { Modul = "SatisFaturasi", Param = "KumuleEt", Value = BoolToDB(allSettingsDto.SalesInvoiceSettings.FirstOrDefault().CumulativeStocks) },
                new { Modul = "AlisFaturasi", Param = "KumuleEt", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_AccumulateStock) },
                new { Modul = "SatisIrsaliyesi", Param = "KumuleEt", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_AccumulateStock) },
                new { Modul = "AlisIrsaliyesi", Param = "KumuleEt", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseDispatch_AccumulateStock) },
                new { Modul = "AlinanSiparis", Param = "KumuleEt", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_AccumulateStock) },
                new { Modul = "VerilenSiparis", Param = "KumuleEt", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesOrder_AccumulateStock) },
                new { Modul = "SatisFaturasi", Param = "VarsayilanCari", Value = allSettingsDto.SalesInvoiceSettings.FirstOrDefault().DefaultCustomer },
                new { Modul = "SatisIrsaliyesi", Param = "VarsayilanCari", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_DefaultCustomer },
                // --- K) YAZI FONTU ---
                new { Modul = "SatisFaturasi", Param = "ListeYaziFontu", Value = allSettingsDto.SalesInvoiceSettings.FirstOrDefault().ListFont },
                new { Modul = "SatisIrsaliyesi", Param = "ListeYaziFontu", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_ListFont },
                new { Modul = "AlinanSiparis", Param = "ListeYaziFontu", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseOrder_ListFont },

                // --- J) SATIRDA ARAMA ---
                new { Modul = "SatisFaturasi", Param = "SatirdaHizliAramaKullan", Value = BoolToDB(allSettingsDto.SalesInvoiceSettings.FirstOrDefault().UseFastRowSearch) },
                new { Modul = "AlisFaturasi", Param = "SatirdaHizliAramaKullan", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_UseFastSearch) },

                new { Modul = "SatisFaturasi", Param = "AramaStokIsim", Value = BoolToDB(allSettingsDto.SalesInvoiceSettings.FirstOrDefault().SearchStockName) },
                new { Modul = "SatisFaturasi", Param = "AramaStokKodu", Value = BoolToDB(allSettingsDto.SalesInvoiceSettings.FirstOrDefault().SearchStockCode) },
                new { Modul = "SatisFaturasi", Param = "AramaBarkod", Value = BoolToDB(allSettingsDto.SalesInvoiceSettings.FirstOrDefault().SearchBarcode) },
                new { Modul = "SatisFaturasi", Param = "AramaBakiye", Value = BoolToDB(allSettingsDto.SalesInvoiceSettings.FirstOrDefault().SearchBalance) },
                new { Modul = "AlisFaturasi", Param = "AramaStokIsim", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_SearchStockName) },
                new { Modul = "AlisFaturasi", Param = "AramaStokKodu", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_SearchStockCode) },
                new { Modul = "AlisFaturasi", Param = "AramaBarkod", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_SearchBarcode) },
                new { Modul = "AlisFaturasi", Param = "AramaBakiye", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_SearchBalance) },

                // --- M) DİĞER AYARLAR ---
                new { Modul = "AlisFaturasi", Param = "TutarUzerindenBirimFiyatHesaplamayiKullan", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_UseAmountForUnitPriceCalc) },
                new { Modul = "SatisFaturasi", Param = "TutarUzerindenBirimFiyatHesaplamayiKullan", Value = BoolToDB(allSettingsDto.SalesInvoiceSettings.FirstOrDefault().UseAmountBasedUnitPrice) },
                new { Modul = "AlisFaturasi", Param = "OtomatikSatisFiyatiOlusturma", Value = BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_CreateAutoSalesPrice) },
                new { Modul = "AlisFaturasi", Param = "AltSatiraGecildigindeKonumlan", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_FocusOnNewRow },
                new { Modul = "AlisFaturasi", Param = "AlisFiyatiniGuncelle", Value = allSettingsDto.InvoiceModuleSettings.FirstOrDefault().PurchaseInvoice_UpdatePurchasePrice },
                    };

                    // One plain UPDATE per entry, in array order. Rows are picked by module plus
                    // name, so the many entries that share a name, such as Ondalik or KdvOrani, do
                    // not overwrite each other.
                    foreach (var update in invoiceUpdates)
                    {
                        // Boş ve null kontrolü
                        string val = update.Value?.ToString() ?? "";

                        // Same UPDATE shape as the customer and stock blocks, with module and name
                        // both bound.
                        string updateSql = "Update Parametreler Set Deger = @Deger Where Modul = @Modul and ParametreAdi = @ParametreAdi";
                        // A name missing for one module (for example, E-Belge exists only for two
                        // modules here) simply matches no row.
                        await this.dB.Database.ExecuteSqlRawAsync(updateSql,
                            new SqlParameter("@ParametreAdi", update.Param),
                            new SqlParameter("@Deger", val),
                            new SqlParameter("@Modul", update.Modul)
                        );
                    }
                }

                // 11. KASA PARAMETRELERİ
                if (allSettingsDto.CashModuleSettings.Any())
                {
                    // Direkt Update
                    var kasaUpdates = new Dictionary<string, object> {
                        { "DevirHareketlerindeDuzeltmeYapilsin", BoolToDB(allSettingsDto.CashModuleSettings.FirstOrDefault().CashTransaction_AdjustOpeningTransactions) },
                        { "Ondalik", Convert.ToString(allSettingsDto.CashModuleSettings.FirstOrDefault().CashTransaction_Decimal) },
                        { "OndalikFiyat", Convert.ToString(allSettingsDto.CashModuleSettings.FirstOrDefault().CashTransaction_DecimalPrice) }
                    };

                    // There are two cash maps because the keys Ondalik and OndalikFiyat exist in
                    // two modules. The first map writes to KasaHareketi and this one to Kasa.
                    // Cash_DefaultCash is converted with Convert.ToString before it is stored.
                    var kasaUpdates2 = new Dictionary<string, object> {
    {"VarsayilanKasa", Convert.ToString(allSettingsDto.CashModuleSettings.FirstOrDefault().Cash_DefaultCash)},
    {"Ondalik", Convert.ToString(allSettingsDto.CashModuleSettings.FirstOrDefault().Cash_Decimal)},
    {"OndalikFiyat", Convert.ToString(allSettingsDto.CashModuleSettings.FirstOrDefault().Cash_DecimalPrice)}
                    };

                    // First map, module KasaHareketi. Only the opening-transactions flag went
                    // through BoolToDB; the two decimal settings were turned into text by
                    // Convert.ToString.
                    foreach (var item in kasaUpdates)
                    {
                        // A null value, which Convert.ToString returns when it receives a null
                        // string, is written as an empty string.
                        var val = item.Value is bool b ? BoolToDB(b) :
                                  item.Value == null ? "" :
                                  item.Value.ToString();

                        // Module KasaHareketi is fixed in the SQL text; only the value and the
                        // name are bound.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "Update Parametreler Set Deger = @Deger Where Modul = 'KasaHareketi' and ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@ParametreAdi", item.Key)
                        );
                    }

                    // Second map, same conversion, module Kasa.
                    foreach (var item in kasaUpdates2)
                    {
                        // VarsayilanKasa, Ondalik and OndalikFiyat are already text at this point,
                        // so the branches only turn a null into an empty string.
                        var val = item.Value is bool b ? BoolToDB(b) :
                                  item.Value == null ? "" :
                                  item.Value.ToString();

                        await this.dB.Database.ExecuteSqlRawAsync(
                            "Update Parametreler Set Deger = @Deger Where Modul = 'Kasa' and ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@ParametreAdi", item.Key)
                        );
                    }

                    // Runs only when a default cash name is given, and then marks that cash record
                    // as active.
                    if (allSettingsDto.CashModuleSettings.Any() && allSettingsDto.CashModuleSettings.FirstOrDefault().Cash_DefaultCash != null)
                    {
                        // Every Kasalar row whose KasaIsim equals the name gets Aktif = 1. No row
                        // is ever set inactive here, so a previous default keeps its flag.
                        await this.dB.Database.ExecuteSqlRawAsync("Update Kasalar set Aktif = 1 where KasaIsim = @KasaIsim",
                            new SqlParameter("@KasaIsim", allSettingsDto.CashModuleSettings.FirstOrDefault().Cash_DefaultCash));
                    }

                }

                // ========================================================
                // 13. DEPO AYARLARI
                // ========================================================
                if (allSettingsDto.WarehouseSettings.Any())
                {
                    // Values are stored raw, including DisableStockPriceChange and Cumulative. The
                    // loop converts any of them that is a bool with BoolToDB.
                    var depoUpdates = new Dictionary<string, object> {
                        { "Ondalik", allSettingsDto.WarehouseSettings.FirstOrDefault().DecimalPlaces },
                        { "StokFiyatDegisimiYapilmasin", allSettingsDto.WarehouseSettings.FirstOrDefault().DisableStockPriceChange },
                        { "KdvOrani", allSettingsDto.WarehouseSettings.FirstOrDefault().VatRate },
                        { "Kdv", allSettingsDto.WarehouseSettings.FirstOrDefault().Vat },
                        { "KumuleEt", allSettingsDto.WarehouseSettings.FirstOrDefault().Cumulative },
                        { "ListeYaziFontu", allSettingsDto.WarehouseSettings.FirstOrDefault().ListFont },
                        { "OndalikFiyat", allSettingsDto.WarehouseSettings.FirstOrDefault().PriceDecimalPlaces },
                    };

                    // Module DepoTransferi, one plain UPDATE per key.
                    foreach (var item in depoUpdates)
                    {
                        // Example: DecimalPlaces = 2 is written as 2, a bool flag as its BoolToDB
                        // result, and a null ListFont as an empty string.
                        var val = item.Value is bool b ? BoolToDB(b) :
                                  item.Value == null ? "" :
                                  item.Value.ToString();

                        // Module DepoTransferi is fixed in the text, so the keys only need to be
                        // unique within that module.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "Update Parametreler Set Deger = @Deger Where Modul = 'DepoTransferi' and ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@ParametreAdi", item.Key)
                        );
                    }
                }

                // 14. SERVİS AYARLARI
                if (allSettingsDto.ServiceSettings.Any())
                {
                    // Direkt Update
                    var servisUpdates = new Dictionary<string, object> {
                        { "VarsayilanUrunMarkasi", Convert.ToString(allSettingsDto.ServiceSettings.FirstOrDefault().DefaultProductBrand) },
                        { "VarsayilanFisDurumu", Convert.ToString(allSettingsDto.ServiceSettings.FirstOrDefault().DefaultReceiptStatus) },
                        { "KdvOrani", allSettingsDto.ServiceSettings.FirstOrDefault().VatRate },
                        { "Ondalik", allSettingsDto.ServiceSettings.FirstOrDefault().DecimalCount },
                        { "OndalikFiyat", allSettingsDto.ServiceSettings.FirstOrDefault().DecimalPriceCount },
                        { "Kdv", allSettingsDto.ServiceSettings.FirstOrDefault().VatStatus },
                        { "CariyeIslensin", allSettingsDto.ServiceSettings.FirstOrDefault().PostToCustomer },
                        { "StokHareketineIslensin", allSettingsDto.ServiceSettings.FirstOrDefault().PostToStockMovement },
                        { "StokFiyatDegisimiYapilmasin", allSettingsDto.ServiceSettings.FirstOrDefault().DisableStockPriceChange },
                        { "OtomatikUrunBilgisiniCariKartaAktar", allSettingsDto.ServiceSettings.FirstOrDefault().AutoTransferProductInfoToCustomerCard },
                    };

                    // Service keys are written with plain UPDATEs under module Servis.
                    // DefaultProductBrand and DefaultReceiptStatus were turned into text
                    // beforehand; the rest are converted in the loop. After the loop,
                    // KalemEklemedenKayitYapilsin is saved through p_ParametreKaydet, with
                    // AllowSaveWithoutItem bound as it is, without any conversion, and a null as
                    // an empty string.
                    foreach (var item in servisUpdates)
                    {
                        // Example: a bool PostToCustomer becomes its BoolToDB result, and a
                        // VatRate of 10 becomes the text 10.
                        var val = item.Value is bool b ? BoolToDB(b) :
                                  item.Value == null ? "" :
                                  item.Value.ToString();

                        // Module Servis is fixed in the text; the Randevu block below reuses
                        // several of the same key names under its own module.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "Update Parametreler Set Deger = @Deger Where Modul = 'Servis' and ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@ParametreAdi", item.Key)
                        );
                    }

                    // Stored Procedure
                    await this.dB.Database.ExecuteSqlRawAsync(
                        "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                        new SqlParameter("@ParametreAdi", "KalemEklemedenKayitYapilsin"),
                        new SqlParameter("@Deger", allSettingsDto.ServiceSettings.FirstOrDefault().AllowSaveWithoutItem ?? ""),
                        new SqlParameter("@Modul", "Servis")
                    );
                }

                // ========================================================
                // 15. RANDEVU AYARLARI
                // ========================================================
                if (allSettingsDto.AppointmentSettings.Any())
                {
                    // Direkt Update
                    var randevuUpdates = new Dictionary<string, object> {
                        { "VarsayilanUrunMarkasi", Convert.ToString(allSettingsDto.AppointmentSettings.FirstOrDefault().DefaultProductBrand) },
                        { "VarsayilanFisDurumu", allSettingsDto.AppointmentSettings.FirstOrDefault().DefaultReceiptStatus },
                        { "VarsayilanFisDurumuListesi", allSettingsDto.AppointmentSettings.FirstOrDefault().DefaultReceiptStatusList },
                        { "Ondalik", allSettingsDto.AppointmentSettings.FirstOrDefault().DecimalCount },
                        { "OndalikFiyat", allSettingsDto.AppointmentSettings.FirstOrDefault().DecimalPriceCount },
                        { "KdvOrani", allSettingsDto.AppointmentSettings.FirstOrDefault().VatRate },
                        { "Kdv", allSettingsDto.AppointmentSettings.FirstOrDefault().VatStatus },
                        { "StokFiyatDegisimiYapilmasin", allSettingsDto.AppointmentSettings.FirstOrDefault().DisableStockPriceChange },
                        { "VarsayilanRandevuTarihi", allSettingsDto.AppointmentSettings.FirstOrDefault().UseDefaultAppointmentDate },
                    };

                    // Module Randevu, plain UPDATEs only. DefaultProductBrand alone was made text
                    // beforehand. DefaultReceiptStatus, DefaultReceiptStatusList and the VAT and
                    // decimal values are converted here, and so is UseDefaultAppointmentDate if it
                    // is a bool.
                    foreach (var item in randevuUpdates)
                    {
                        // A null DefaultReceiptStatusList is written as an empty string.
                        var val = item.Value is bool b ? BoolToDB(b) :
                                  item.Value == null ? "" :
                                  item.Value.ToString();

                        // Since this block has no procedure call, a Randevu parameter missing from
                        // Parametreler is never created here.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "Update Parametreler Set Deger = @Deger Where Modul = 'Randevu' and ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@ParametreAdi", item.Key)
                        );
                    }
                }

                // The guard checks only CurrencySettings, but DovizTuru and DovizHareketineIsle
                // are read from SystemSettings, and the SatisFaturasi rate from
                // SalesInvoiceSettings. Both of those lists must be filled as well.
                if (allSettingsDto.CurrencySettings.Any())
                {
                    // Both values are already text, from Convert.ToString and BoolToDB, and are
                    // stored in module Genel.
                    var dovizUpdates = new Dictionary<string, object> {
                        { "DovizTuru", Convert.ToString(allSettingsDto.SystemSettings.FirstOrDefault().CurrencyType) },
                        { "DovizHareketineIsle", BoolToDB(allSettingsDto.SystemSettings.FirstOrDefault().ProcessCurrencyMovement)}
                    };

                    foreach (var item in dovizUpdates)
                    {
                        // Both entries are already text, so the branches only guard against a
                        // null.
                        var val = item.Value is bool b ? BoolToDB(b) :
                                  item.Value == null ? "" :
                                  item.Value.ToString();

                        // Plain UPDATE in module Genel, like the system block.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "Update Parametreler Set Deger = @Deger Where Modul = 'Genel' and ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@ParametreAdi", item.Key)
                        );
                    }
                    // Maps each document module to its rate text. The parameter name DovizKuru is
                    // the same for all eight, so @Modul alone tells them apart. Because the value
                    // type is string, each rate property must be text. The SatisFaturasi entry
                    // alone comes from SalesInvoiceSettings.ExchangeRate.
                    var exchangeParams = new Dictionary<string, string>
                    {
                        { "AlisFaturasi", allSettingsDto.CurrencySettings.FirstOrDefault().PurchaseInvoiceRate},
                        { "SatisFaturasi",  allSettingsDto.SalesInvoiceSettings.FirstOrDefault().ExchangeRate},
                        { "AlisIrsaliyesi",  allSettingsDto.CurrencySettings.FirstOrDefault().PurchaseDispatchRate},
                        { "SatisIrsaliyesi", allSettingsDto.CurrencySettings.FirstOrDefault().SalesDispatchRate },
                        { "AlinanSiparis", allSettingsDto.CurrencySettings.FirstOrDefault().ReceivedOrderRate },
                        { "VerilenSiparis", allSettingsDto.CurrencySettings.FirstOrDefault().GivenOrderRate },
                        { "Talep",  allSettingsDto.CurrencySettings.FirstOrDefault().DemandRate},
                        { "Teklif", allSettingsDto.CurrencySettings.FirstOrDefault().OfferRate }
                    };

                    // One p_ParametreKaydet call per module, with the dictionary key bound as
                    // @Modul.
                    foreach (var kvp in exchangeParams)
                    {
                        // A null rate is bound as an empty string, like the other sections.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", "DovizKuru"),
                            new SqlParameter("@Deger", kvp.Value ?? ""),
                            new SqlParameter("@Modul", kvp.Key)
                        );
                    }

                    // UseFixedRate is passed without conversion, under module Doviz; a null goes as
                    // an empty string.
                    await this.dB.Database.ExecuteSqlRawAsync(
        "EXEC p_ParametreKaydet @ParametreAdi, @Deger ,  @Modul ",
        new SqlParameter("@ParametreAdi", "SabitKurKullan"),
        new SqlParameter("@Deger", (object)allSettingsDto.CurrencySettings.FirstOrDefault().UseFixedRate ?? ""),
        new SqlParameter("@Modul", "Doviz")
    );

                    // Sends every daily rate row through p_SabitKurKaydet, whether or not
                    // UseFixedRate is set. An empty DailyCurrencySettingsDtos list sends nothing,
                    // and this loop never deletes any rates.
                    foreach (var d in allSettingsDto.DailyCurrencySettingsDtos)
                    {
                        // The currency id is sent to @DovizID as text.
                        string currencyId = Convert.ToString(d.CurrencyId);
                        // Purchase and Sale are bound as decimal values, not as text, so no
                        // culture formatting applies to them, unlike the string-based parameter
                        // writes.
                        decimal buy = d.Purchase;
                        decimal sell = d.Sale;

                        // Arguments are handed to the procedure in the order id, buy, sell.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_SabitKurKaydet @DovizID, @Alis, @Satis",
                            new SqlParameter("@DovizID", currencyId),
                            new SqlParameter("@Alis", buy),
                            new SqlParameter("@Satis", sell)
                        );
                    }
                }

                // 3. TERAZİ BARKOD AYARLARI
                if (allSettingsDto.ScaleSettingsDtos.Any())
                {

                    // Replaces the scale barcode rows completely: every GrupKodlari row with Tur
                    // TeraziBarkodAyarlari is deleted, then one row is inserted per item. Because
                    // the guard requires a non-empty list, an empty list keeps the old rows. The
                    // delete and inserts share one transaction, so a failed insert keeps the old
                    // rows.
                    using var scaleTransaction = await this.dB.Database.BeginTransactionAsync();
                    await this.dB.Database.ExecuteSqlRawAsync("DELETE FROM GrupKodlari WHERE Tur = 'TeraziBarkodAyarlari'");

                    foreach (var scale in allSettingsDto.ScaleSettingsDtos)
                    {
                        // BarcodeNumber, BarcodeType and BarcodeDecimal are turned into text for
                        // the string columns.
                        string barkodUzunluk = Convert.ToString(scale.BarcodeNumber);
                        string barkodTipi = Convert.ToString(scale.BarcodeType);
                        string barkodOndalik = Convert.ToString(scale.BarcodeDecimal);

                        // Column mapping: BarcodeType goes to GrupKod, BarcodeNumber to GrupIsim,
                        // and BarcodeDecimal to Aciklama1. Rows are inserted in list order, and
                        // Tur marks them for the delete above.
                        await this.dB.Database.ExecuteSqlRawAsync(
                        "INSERT INTO GrupKodlari (GrupKod, GrupIsim, Aciklama1, Tur) VALUES (@GrupKod, @GrupIsim, @Aciklama1, @Tur)",
                        new SqlParameter("@GrupKod", barkodTipi),    // Değer1
                        new SqlParameter("@GrupIsim", barkodUzunluk), // Değer2
                        new SqlParameter("@Aciklama1", barkodOndalik),// Değer3
                        new SqlParameter("@Tur", "TeraziBarkodAyarlari")
                        );
                    }
                    await scaleTransaction.CommitAsync();
                }

                // 4. RESTORAN AYARLARI
                if (allSettingsDto.RestaurantSettings.Any())
                {
                    // Module Restaurant. TableTextFont stays raw, and the return-to-table flag is
                    // converted with BoolToDB.
                    var resUpdates = new Dictionary<string, object> {
                        { "MasaYaziFontu", allSettingsDto.RestaurantSettings.FirstOrDefault().TableTextFont },
                        { "MutfagaYazdirdiktanSonraMasayaDon", BoolToDB(allSettingsDto.RestaurantSettings.FirstOrDefault().ReturnToTableAfterKitchenPrint) }
                    };

                    // One UPDATE per key; both keys exist only under Restaurant.
                    foreach (var item in resUpdates)
                    {
                        // A null TableTextFont is written as an empty string.
                        var val = item.Value is bool b ? BoolToDB(b) :
                                  item.Value == null ? "" :
                                  item.Value.ToString();

                        // UPDATE only, so a restaurant parameter row must already exist to take
                        // the value.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "UPDATE Parametreler SET Deger = @Deger WHERE Modul = 'Restaurant' AND ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@ParametreAdi", item.Key)
                        );
                    }
                }

                // 5. AMBAR PANELİ AYARLARI
                if (allSettingsDto.InventoryInboundOutboundSettings.Any())
                {
                    // Each parameter name has one AmbarGiris and one AmbarCikis entry, and module
                    // plus name together pick the row. The flags go through BoolToDB here; the
                    // VAT, decimal, customer and font values stay raw until the loop.
                    var ambarUpdates = new List<(string Modul, string Param, object Value)>
                    {
                        ("AmbarGiris", "StokFiyatDegisimiYapilmasin", BoolToDB(allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().InboundDisablePriceChange)),
                        ("AmbarCikis", "StokFiyatDegisimiYapilmasin", BoolToDB(allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().OutboundDisablePriceChange)),
                        ("AmbarGiris", "KumuleEt", BoolToDB(allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().InboundAccumulate)),
                        ("AmbarCikis", "KumuleEt", BoolToDB(allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().OutboundAccumulate)),
                        ("AmbarGiris", "StokHareketineIslensin", BoolToDB(allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().InboundPostToStockMovement)),
                        ("AmbarCikis", "StokHareketineIslensin", BoolToDB(allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().OutboundPostToStockMovement)),
                        ("AmbarGiris", "KdvOrani", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().InboundVatRate),
                        ("AmbarCikis", "KdvOrani", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().OutboundVatRate),
                        ("AmbarGiris", "Ondalik", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().InboundDecimal),
                        ("AmbarCikis", "Ondalik", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().OutboundDecimal),
                        ("AmbarGiris", "OndalikFiyat", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().InboundDecimalPrice),
                        ("AmbarCikis", "OndalikFiyat", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().OutboundDecimalPrice),
                        ("AmbarGiris", "Kdv", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().InboundVat),
                        ("AmbarCikis", "Kdv", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().OutboundVat),
                        ("AmbarGiris", "VarsayilanCari", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().InboundDefaultCustomer),
                        ("AmbarCikis", "VarsayilanCari", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().OutboundDefaultCustomer),
                        ("AmbarGiris", "ListeYaziFontu", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().InboundListFont),
                        ("AmbarCikis", "ListeYaziFontu", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().OutboundListFont)
                    };

                    // Plain UPDATEs first; the GenelToplamOndalik values follow through the
                    // procedure.
                    foreach (var (modul, param, value) in ambarUpdates)
                    {
                        // Example: InboundDecimal = 3 is written as 3, and a null
                        // OutboundDefaultCustomer as an empty string.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // Module and name are both bound, so each pair writes two different rows.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "UPDATE Parametreler SET Deger = @Deger WHERE Modul = @Modul AND ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@Modul", modul),
                            new SqlParameter("@ParametreAdi", param)
                        );
                    }

                    // SP Paketi
                    var ambarSpParams = new List<(string Modul, string Param, object Value)>
                    {
                        ("AmbarGiris", "GenelToplamOndalik", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().InboundTotalDecimal),
                        ("AmbarCikis", "GenelToplamOndalik", allSettingsDto.InventoryInboundOutboundSettings.FirstOrDefault().OutboundTotalDecimal)
                    };

                    // GenelToplamOndalik for both modules goes through p_ParametreKaydet instead
                    // of a plain UPDATE.
                    foreach (var (modul, param, value) in ambarSpParams)
                    {
                        var rawValue = value switch
                        {
                            bool b => BoolToDB(b),
                            null => "",
                            DBNull => "",
                            _ => value.ToString()
                        };

                        // The arguments are handed to the procedure in the order name, value,
                        // module, the same order used in every p_ParametreKaydet call in this
                        // method.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", rawValue ?? ""),
                            new SqlParameter("@Modul", modul)
                        );
                    }
                }

                // 6. TALEP VE TEKLİF AYARLARI
                if (allSettingsDto.DemandAndQuotationSettings.Any())
                {
                    // Talep and Teklif entries side by side, all read from the first
                    // DemandAndQuotationSettings element. They run long after the
                    // CariSonFiyatKdvDahil values for the same two modules were saved near the
                    // start.
                    var talepTeklifUpdates = new List<(string Modul, string Param, object Value)>
                    {
                       ("Talep", "StokFiyatDegisimiYapilmasin", BoolToDB(allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Demand_DisablePriceChange)),
                       ("Teklif", "StokFiyatDegisimiYapilmasin", BoolToDB(allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Quotation_DisablePriceChange)),
                       ("Talep", "KumuleEt", BoolToDB(allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Demand_CumulateStocks)),
                       ("Teklif", "KumuleEt", BoolToDB(allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Quotation_CumulateStocks)),
                       ("Talep", "KdvOrani", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Demand_VatRate),
                       ("Teklif", "KdvOrani",allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Quotation_VatRate),
                       ("Talep", "Ondalik", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Demand_Decimal),
                       ("Teklif", "Ondalik", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Quotation_Decimal),
                       ("Talep", "OndalikFiyat", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Demand_DecimalPrice),
                       ("Teklif", "OndalikFiyat", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Quotation_DecimalPrice),
                       ("Talep", "Kdv", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Demand_Vat),
                       ("Teklif", "Kdv", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Quotation_Vat),
                       ("Talep", "VarsayilanCari", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Demand_DefaultCustomer),
                       ("Teklif", "VarsayilanCari", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Quotation_DefaultCustomer),
                       ("Talep", "ListeYaziFontu", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Demand_ListFont),
                       ("Teklif", "ListeYaziFontu", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Quotation_ListFont)
                    };

                    // Plain UPDATEs; the module and name in each tuple pick the row.
                    foreach (var (modul, param, value) in talepTeklifUpdates)
                    {
                        // Flags were already converted with BoolToDB; VAT rates, decimals,
                        // customers and fonts are converted here.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // Placeholders are bound by name, so the order Deger, Modul, ParametreAdi
                        // in this list has no effect.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "UPDATE Parametreler SET Deger = @Deger WHERE Modul = @Modul AND ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@Modul", modul),
                            new SqlParameter("@ParametreAdi", param)
                        );
                    }

                    // GenelToplamOndalik and AltSatiraGecildigindeKonumlan for both modules go
                    // through the procedure. The MoveToNextRow values reach the conversion below
                    // as they are.
                    var talepTeklifSpParams = new List<(string Modul, string Param, object Value)>
                    {
                       ("Talep", "GenelToplamOndalik", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Demand_TotalDecimal),
                       ("Teklif", "GenelToplamOndalik", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Quotation_TotalDecimal),
                       ("Talep", "AltSatiraGecildigindeKonumlan", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Demand_MoveToNextRow),
                       ("Teklif", "AltSatiraGecildigindeKonumlan", allSettingsDto.DemandAndQuotationSettings.FirstOrDefault().Quotation_MoveToNextRow)
                    };

                    foreach (var (modul, param, value) in talepTeklifSpParams)
                    {
                        // A bool Demand_MoveToNextRow would go through BoolToDB here; a null
                        // becomes an empty string.
                        var rawValue = value switch
                        {
                            bool b => BoolToDB(b),
                            null => "",
                            DBNull => "",
                            _ => value.ToString()
                        };

                        // One procedure call per entry, module taken from the tuple.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", rawValue ?? ""),
                            new SqlParameter("@Modul", modul)
                        );
                    }
                }

                // 7. ÜRETİM AYARLARI
                if (allSettingsDto.ProductionSettings.Any())
                {
                    // Module Uretim is fixed in the UPDATE text, so the tuples carry only the name
                    // and the value.
                    var uretimParams = new List<(string Param, object Value)> {
                        ("Ondalik", allSettingsDto.ProductionSettings.FirstOrDefault().DecimalCount),
                        ("OndalikFiyat", allSettingsDto.ProductionSettings.FirstOrDefault().PriceDecimalCount),
                        ("AlisFiyatiniGuncelle", BoolToDB(allSettingsDto.ProductionSettings.FirstOrDefault().UpdatePurchasePrice))
                    };

                    foreach (var (param, value) in uretimParams)
                    {
                        // Example: DecimalCount = 2 is stored as 2; UpdatePurchasePrice was
                        // already converted with BoolToDB.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // UPDATE only; a missing Uretim row is not created.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "UPDATE Parametreler SET Deger = @Deger WHERE Modul = 'Uretim' AND ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@ParametreAdi", param)
                        );
                    }
                }

                // 8. ÇEK SENET AYARLARI
                if (allSettingsDto.CheckNotes.Any())
                {
                    // Module CekSenet; both decimal settings are converted in the loop, so a null
                    // becomes an empty string.
                    var cekSenetUpdates = new List<(string Param, object Value)> { 
                        ("Ondalik", allSettingsDto.CheckNotes.FirstOrDefault().DecimalValue), 
                        ("OndalikFiyat", allSettingsDto.CheckNotes.FirstOrDefault().DecimalPrice) 
                    };

                    foreach (var (param, value) in cekSenetUpdates)
                    {
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // Module CekSenet is fixed in the text and only the name is bound with the
                        // value.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "UPDATE Parametreler SET Deger = @Deger WHERE Modul = 'CekSenet' AND ParametreAdi = @ParametreAdi",
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@ParametreAdi", param)
                        );
                    }
                }

                // 9. UYARI AYARLARI
                if (allSettingsDto.AlertsSettings.Any())
                {
                    // Two alert modules. An empty or null group code becomes a null int?, which
                    // the loop then writes as an empty string, while a set code keeps its ToString
                    // text. Example: ReceivedOrder_GroupCode1 = 7 stores 7, and a null one stores
                    // an empty string. CheckNote_ReminderUsers is turned into text by
                    // Convert.ToString.
                    var uyariUpdates = new List<(string Modul, string Param, object Value)>
                    {
                        ("UyariAlinanSiparis", "ProgramGirisindeUyar", BoolToDB(allSettingsDto.AlertsSettings.FirstOrDefault().ReceivedOrder_WarnAtStartup)),
                        ("UyariAlinanSiparis", "Saat", allSettingsDto.AlertsSettings.FirstOrDefault().ReceivedOrder_Time),
                        ("UyariAlinanSiparis", "GrupKodu1", string.IsNullOrEmpty(Convert.ToString(allSettingsDto.AlertsSettings.FirstOrDefault().ReceivedOrder_GroupCode1)) ? (int?)null : allSettingsDto.AlertsSettings.FirstOrDefault().ReceivedOrder_GroupCode1),
                        ("UyariAlinanSiparis", "GrupKodu2", string.IsNullOrEmpty(Convert.ToString(allSettingsDto.AlertsSettings.FirstOrDefault().ReceivedOrder_GroupCode2)) ? (int?)null : allSettingsDto.AlertsSettings.FirstOrDefault().ReceivedOrder_GroupCode2),
                        ("UyariCekSenet", "HatirlatmaSuresi", allSettingsDto.AlertsSettings.FirstOrDefault().CheckNote_ReminderPeriod),
                        ("UyariCekSenet", "HatirlatilacakKullanicilar", Convert.ToString(allSettingsDto.AlertsSettings.FirstOrDefault().CheckNote_ReminderUsers))
                    };

                    // All alert entries go through p_ParametreKaydet, with the module taken from
                    // each tuple.
                    foreach (var (modul, param, value) in uyariUpdates)
                    {
                        // ReceivedOrder_Time and CheckNote_ReminderPeriod arrive raw and become
                        // their ToString text here.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", val),
                            new SqlParameter("@Modul", modul)
                        );
                    }
                }

                // 9. SAYAÇ 
                if (allSettingsDto.CounterSettings.Any())
                {
                    // The list is known to be non-empty here; this null check covers a first
                    // element that is itself null, in which case no counter is written.
                    var sayacParam = allSettingsDto.CounterSettings.FirstOrDefault();
                    if (sayacParam != null)
                    {
                        // Each tuple gives a Sayaclar TIP and the value for its BELGENO column.
                        // TIP strings are matched exactly as written, including spaces and Turkish
                        // letters, and a TIP with no row is not created. Pairs such as FATURANO_SF
                        // and FATURANO_SF_BASLANGIC are separate rows.
                        var sayacUpdates = new List<(string Typ, object Value)>
                        {
                            // Cari Başlangıç Değerleri
                            ("CARIKODU", sayacParam.CustomerCode),
                            ("CARIHAREKETI_BELGENO", sayacParam.CustomerTransactionDocumentNo),
                            ("CARIHAREKETI_BELGENO_SERI", sayacParam.CustomerTransactionDocumentNoLetter),
                            ("CARIKODU_BASLANGIC", sayacParam.CustomerCodeStart),

                            // Stok Başlangıç Değerleri
                            ("STOKKODU", sayacParam.StockCode),
                            ("STOKKODU_BASLANGIC", sayacParam.StockCodeStart),

                            // Fatura No Değerleri
                            ("FATURANO_SF", sayacParam.InvoiceNoSF),
                            ("FATURANO_SI", sayacParam.InvoiceNoSI),
                            ("FATURANO_AF", sayacParam.InvoiceNoAF),
                            ("FATURANO_AI", sayacParam.InvoiceNoAI),
                            ("FATURANO_MO", sayacParam.InvoiceNoMO),
                            ("FATURANO_SO", sayacParam.InvoiceNoSO),
                            ("FATURANO_DT", sayacParam.InvoiceNoDT),

                            // Fatura No Başlangıç Değerleri
                            ("FATURANO_SF_BASLANGIC", sayacParam.InvoiceNoSFStart),
                            ("FATURANO_SI_BASLANGIC", sayacParam.InvoiceNoSIStart),
                            ("FATURANO_AF_BASLANGIC", sayacParam.InvoiceNoAFStart),
                            ("FATURANO_AI_BASLANGIC", sayacParam.InvoiceNoAIStart),
                            ("FATURANO_MO_BASLANGIC", sayacParam.InvoiceNoMOStart),
                            ("FATURANO_SO_BASLANGIC", sayacParam.InvoiceNoSOStart),
                            ("FATURANO_DT_BASLANGIC", sayacParam.InvoiceNoDTStart),

                            // Servis Başlangıç Değerleri
                            ("HIZMETKODU", sayacParam.ServiceCode),
                            ("SERVIS_BAS", sayacParam.ServiceStart),
                            ("SERVIS_NO", sayacParam.ServiceNo),

                            ("FATURANO_MF", sayacParam.InvoiceNoMF),

                            // Randevu Başlangıç Değerleri
                            ("RANDEVU_BAS", sayacParam.AppointmentStart),
                            ("RANDEVU_NO", sayacParam.AppointmentNo),

                            // Çek Senet
                            ("Müşteri Çeki", sayacParam.MusteriCeki),
                            ("BMüşteri Çeki", sayacParam.BMusteriCeki),
                            ("Müşteri Senedi", sayacParam.MusteriSenedi),
                            ("BMüşteri Senedi", sayacParam.BMusteriSenedi),
                            ("Kendi Çekim", sayacParam.KendiCekim),
                            ("BKendi Çekim", sayacParam.BKendiCekim),
                            ("Kendi Senedim", sayacParam.KendiSenedim),
                            ("BKendi Senedim", sayacParam.BKendiSenedim),
                            ("FATURANO_RS", sayacParam.InvoiceNoRS),
                            ("FATURANO_RS_BASLANGIC", sayacParam.InvoiceNoRSStart),
                            ("FATURANO_AG", sayacParam.InvoiceNoAG),
                            ("FATURANO_AG_BASLANGIC", sayacParam.InvoiceNoAGStart),
                            ("FATURANO_AC", sayacParam.InvoiceNoAC),
                            ("FATURANO_AC_BASLANGIC", sayacParam.InvoiceNoACStart),
                            ("FATURANO_US", sayacParam.InvoiceNoUS),
                            ("FATURANO_US_BASLANGIC", sayacParam.InvoiceNoUSStart),
                            ("FATURANO_TL", sayacParam.InvoiceNoTL),
                            ("FATURANO_TL_BASLANGIC", sayacParam.InvoiceNoTLStart),
                            ("FATURANO_TK", sayacParam.InvoiceNoTK),
                            ("FATURANO_TK_BASLANGIC", sayacParam.InvoiceNoTKStart)
                        };

                        // One UPDATE per counter, in list order.
                        foreach (var (typ, value) in sayacUpdates)
                        {
                            // Counter values become text: a number such as 1001 is written as
                            // 1001, and a null as an empty string.
                            var val = value is bool b ? BoolToDB(b) :
                                      value == null ? "" :
                                      value.ToString();

                            // Only BELGENO is changed; the row is selected by TIP alone.
                            await this.dB.Database.ExecuteSqlRawAsync(
                                "UPDATE Sayaclar SET BELGENO = @Deger WHERE TIP = @Tip",
                                new SqlParameter("@Deger", val),
                                new SqlParameter("@Tip", typ)
                            );
                        }
                    }
                }

                // ========================================================
                // 1. BANKA AYARLARI
                // ========================================================
                if (allSettingsDto.BankSettings.Any())
                {
                    // A single-entry list, kept in the same loop form as the other sections;
                    // module Banka.
                    var bankaUpdates = new List<(string Param, object Value)> { 
                        ("VarsayilanBanka", allSettingsDto.BankSettings.FirstOrDefault().DefaultBank) 
                    };

                    foreach (var (param, value) in bankaUpdates)
                    {
                        // A null DefaultBank is written as an empty string.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // Procedure call with module Banka as the third argument.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@Modul", "Banka")
                        );
                    }
                }

                // ========================================================
                // 2. GENEL SİSTEM AYARLARI
                // ========================================================
                if (allSettingsDto.SystemSettings.Any())
                {
                    // 2.1. Direkt Update (Sadece 1 kalemi)
                    var sistemUpdates = new List<(string Param, object Value)> {
                        ("CariSonFiyattanGetirilmesin", allSettingsDto.SystemSettings.FirstOrDefault().DoNotUseLastCustomerPrice)
                    };

                    // DoNotUseLastCustomerPrice is saved as a Genel parameter through
                    // p_ParametreKaydet. It is a string, as the IsNullOrEmpty check below
                    // requires, so it takes the ToString branch.
                    foreach (var (param, value) in sistemUpdates)
                    {
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // The module is fixed to Genel and bound rather than written into the
                        // text.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@Modul", "Genel")
                        );
                    }

                    // 2.2. Stored Procedure (Cari Son Fiyatı Silme)
                    if (!string.IsNullOrEmpty(allSettingsDto.SystemSettings.FirstOrDefault().DoNotUseLastCustomerPrice))
                    {
                        // Runs only when DoNotUseLastCustomerPrice has text: the same text is
                        // passed as @CariKod to p_CariSonFiyatSil, after the parameter itself has
                        // been saved. An empty or null value skips this call.
                        await this.dB.Database.ExecuteSqlRawAsync("EXEC p_CariSonFiyatSil @CariKod",
                            new SqlParameter("@CariKod", allSettingsDto.SystemSettings.FirstOrDefault().DoNotUseLastCustomerPrice.ToString()));
                    }
                }

                // ========================================================
                // 3. FATURA MODÜLÜ AYARLARI
                // ========================================================
                if (allSettingsDto.InvoiceModuleSettings.Any())
                {
                    // Module Fatura; ExpenseInvoice_Vat is converted in the loop.
                    var faturaUpdates = new List<(string Param, object Value)> { 
                            ("MasrafFaturasiKdv", allSettingsDto.InvoiceModuleSettings.FirstOrDefault().ExpenseInvoice_Vat) 
                        };

                    foreach (var (param, value) in faturaUpdates)
                    {
                        // A bool ExpenseInvoice_Vat would go through BoolToDB here; a null becomes
                        // an empty string.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // Procedure call with module Fatura.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", val),
                            new SqlParameter("@Modul", "Fatura")
                        );
                    }
                }

                // ========================================================
                // 4. GENEL AYARLAR
                // ========================================================

                if (allSettingsDto.InvoiceModuleSettings.Any() && allSettingsDto.MoveToNextRowSettings.Any())
                {
                    // Needs both lists. SalesDispatch_EDocument is written here a second time, now
                    // through p_ParametreKaydet, after the plain UPDATE in the invoice block; this
                    // later write is the one that stays. The four MoveToNextRowSettings values are
                    // stored under AltSatiraGecildigindeKonumlan for their modules.
                    var genelUpdates = new List<(string Modul, string Param, object Value)> {
                        ("SatisIrsaliyesi", "AltSatiraGecildigindeKonumlan", allSettingsDto.MoveToNextRowSettings.FirstOrDefault().SalesDispatch),
                        ("SatisIrsaliyesi", "E-Belge", BoolToDB(allSettingsDto.InvoiceModuleSettings.FirstOrDefault().SalesDispatch_EDocument)),
                        ("AlisIrsaliyesi", "AltSatiraGecildigindeKonumlan", allSettingsDto.MoveToNextRowSettings.FirstOrDefault().PurchaseDispatch),
                        ("AlinanSiparis", "AltSatiraGecildigindeKonumlan", allSettingsDto.MoveToNextRowSettings.FirstOrDefault().ReceivedOrder),
                        ("VerilenSiparis", "AltSatiraGecildigindeKonumlan", allSettingsDto.MoveToNextRowSettings.FirstOrDefault().GivenOrder)
                    };

                    foreach (var (modul, param, value) in genelUpdates)
                    {
                        // The MoveToNextRowSettings values are converted here; the E-Belge value
                        // already went through BoolToDB.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // Module taken from each tuple, so one call shape covers all four modules.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@Modul", modul)
                        );
                    }
                }

                // ========================================================
                // ✅ 1. YAŞLANDIRMA AYARLARI
                // ========================================================
                if (allSettingsDto.AgingSettings.Any())
                {
                    // The maximum due-date value is always stored as zero or a negative number,
                    // because its absolute value is negated. Example: 30 becomes -30, and -45
                    // stays -45. A value that Convert.ToDecimal cannot read throws and ends the
                    // save with false. The decimal result is turned into text by ToString using
                    // the current culture.
                    var yaslandirmaUpdates = new List<(string Param, object Value)> {
                        ("CariYaslandirmayaGoreSatisKapat", allSettingsDto.AgingSettings.FirstOrDefault().CloseSaleAccordingToCustomerAging),
                        ("CariYaslandirmayaGoreSatisKapatMaxVadeTarihi", -1 * Math.Abs(Convert.ToDecimal(allSettingsDto.AgingSettings.FirstOrDefault().CustomerAgingCloseSaleMaxDueDays))),
                        ("CariYaslandirmaUstSinirTutari", allSettingsDto.AgingSettings.FirstOrDefault().CustomerAgingUpperLimitAmount)
                    };

                    foreach (var (param, value) in yaslandirmaUpdates)
                    {
                        // CloseSaleAccordingToCustomerAging and CustomerAgingUpperLimitAmount are
                        // converted here; a bool goes through BoolToDB.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // All three aging entries go to module CariYaslandirma.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@Modul", "CariYaslandirma")
                        );
                    }
                }

                // ========================================================
                // ✅ 2. TAKSİT AYARLARI
                // ========================================================
                if (allSettingsDto.InstallmentSettings.Any())
                {
                    // Module Taksit; the interest day, the interest rate and the attorney flag are
                    // all converted in the loop.
                    var taksitUpdates = new List<(string Param, object Value)> {
                        ("TaksitFaizHesaplamaGunu", allSettingsDto.InstallmentSettings.FirstOrDefault().InstallmentInterestDay),
                        ("TaksitFaizOrani", allSettingsDto.InstallmentSettings.FirstOrDefault().InstallmentInterestRate),
                        ("AvukatIslemiSonrasiCariKilitlensin", allSettingsDto.InstallmentSettings.FirstOrDefault().LockCustomerAfterAttorneyProcess)
                    };

                    foreach (var (param, value) in taksitUpdates)
                    {
                        // A bool LockCustomerAfterAttorneyProcess goes through BoolToDB here; the
                        // numeric values become their ToString text.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // Procedure call with module Taksit.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@Modul", "Taksit")
                        );
                    }
                }

                // ========================================================
                // ✅ 3. E-BELGE AYARLARI
                // ========================================================
                if (allSettingsDto.EInvoiceSettings.Any())
                {
                    // All five flags are converted with BoolToDB and saved through the procedure
                    // under module E-Fatura.
                    var eFaturaUpdates = new List<(string Param, object Value)> {
                        ("E-FaturaKullan", BoolToDB(allSettingsDto.EInvoiceSettings.FirstOrDefault().UseEInvoice)),
                        ("InteraktifKullan", BoolToDB(allSettingsDto.EInvoiceSettings.FirstOrDefault().UseInteractive)),
                        ("E-IrsaliyeKullan", BoolToDB(allSettingsDto.EInvoiceSettings.FirstOrDefault().UseEDispatch)),
                        ("E-AdisyonKullan", BoolToDB(allSettingsDto.EInvoiceSettings.FirstOrDefault().UseEOrderSlip)),
                        ("GonderilmisEBelgeDuzenlemeYapilsin", BoolToDB(allSettingsDto.EInvoiceSettings.FirstOrDefault().AllowEditSentDocument))
                    };

                    foreach (var (param, value) in eFaturaUpdates)
                    {
                        // Every value is already BoolToDB output, so this step only turns a null
                        // into an empty string.
                        var val = value is bool b ? BoolToDB(b) :
                                  value == null ? "" :
                                  value.ToString();

                        // The arguments are handed to the procedure in the order name, value,
                        // module.
                        await this.dB.Database.ExecuteSqlRawAsync(
                            "EXEC p_ParametreKaydet  @ParametreAdi, @Deger , @Modul",
                            new SqlParameter("@ParametreAdi", param),
                            new SqlParameter("@Deger", val ?? ""),
                            new SqlParameter("@Modul", "E-Fatura")
                        );
                    }
                }

                // Reached only when every statement above completed without an exception; UPDATEs
                // that matched no row do not count as failures.
                return true;
            }
            catch (Exception) 
            {
                // The exception is discarded, so the caller learns only that the save stopped, not
                // where it stopped, and statements that already ran remain applied.
                return false;
            }
        }

        /// <summary>
        /// Parametreler keeps flags as text: E (evet) for true, H (hayir) otherwise.
        /// </summary>
        private static string BoolToDB(bool? value) => value == true ? "E" : "H";
    }
}
