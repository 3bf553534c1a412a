/*
 * Builds one response object holding every general setting a client needs, gathered from stored
 * procedures, the general parameter repository and configuration. Handle first reads two status
 * lists. It then walks every parameter row once and routes each row by module and parameter name
 * into per-module DTOs, several of them gated by licence flags from the permission service. After
 * the loop it adds counters, group codes, cash desks, bank accounts, lookup lists, currencies and
 * documents, derives e-invoice visibility from the folded settings, and appends the EF_
 * configuration values. Each private Load method takes the current list, makes sure it holds a
 * DTO, sets at most one field at index 0 and returns the list, so the loop can pass it back in
 * with the next row.
 */
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Bank.Entity;
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Application.Models.Currency.Entity;
using ZensaRo.Application.Models.Group.Entity;
using ZensaRo.Application.Models.Settings.Entity;
using ZensaRo.Application.Models.User.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Settings;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.Extensions.Configuration;
using ZensaRo.Persistence;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Settings.GeneralSettings
{
    /// <summary>
    /// MediatR handler for GeneralSettingsRequest. Its fields hold only injected services, so all
    /// accumulation happens in locals of Handle and nothing carries over between requests.
    /// </summary>
    public class GeneralSettingsRequestHandler : IRequestHandler<GeneralSettingsRequest, Response<GeneralSettingsResponse>>
    {
        /// <summary>
        /// Runs named stored procedures. The result's Data collection is enumerated directly with
        /// Any and Select, and every section below reads it that way.
        /// </summary>
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Supplies UserPermissions.Lisans, whose flags Servis, Doviz, Restaurant, TalepTeklif and
        /// Depo decide which module settings get filled. Every check below treats a null Lisans as
        /// having none of these flags.
        /// </summary>
        private readonly UserPermissionService _permission;
        /// <summary>
        /// Source of the flat parameter rows (Modul, ParametreAdi, Deger) that the main loop folds
        /// into DTOs. It also supplies the special parameters, group codes, filtered parameter
        /// lists and documents read after the loop.
        /// </summary>
        private readonly IGeneralRepository _generalRepository;
        /// <summary>
        /// Read once, at the very end, for the EF_Settings section copied into the response.
        /// </summary>
        private readonly IConfiguration _configuration;
        private readonly IHttpContextAccessor _contextAccessor;

        /// <summary>
        /// Only stores the services it needs and calls nothing, so a data-access problem shows up
        /// later inside Handle's try rather than at construction.
        /// </summary>
        public GeneralSettingsRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission,
            IGeneralRepository generalRepository,
            IConfiguration configuration,
            IHttpContextAccessor contextAccessor,
            IAuthService authService)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
            _generalRepository = generalRepository;
            _configuration = configuration;
            _contextAccessor = contextAccessor;
        }

        /// <summary>
        /// The steps run strictly one after another, each awaited before the next starts, and every
        /// result lands in the single AllSettingsDto built below.
        /// </summary>
        public async Task<Response<GeneralSettingsResponse>> Handle(
            GeneralSettingsRequest request,
            CancellationToken cancellationToken)
        {
            // Every step up to the response sits inside this one try. A failure in any query or
            // conversion therefore discards everything gathered so far, and the caller receives
            // only the failure message.
            try
            {
                var _userName = _contextAccessor.HttpContext.User.GetUserName();
                var _userID = _contextAccessor.HttpContext.User.GetUserIdValue();
                var _name = _contextAccessor.HttpContext.User.GetFullName();
                var _branchID = _contextAccessor.HttpContext.User.GetBranchId();
                var _companyCode = _contextAccessor.HttpContext.User.GetCompanyCode();

                // The single aggregate that every section writes into and that becomes Data in the
                // response. A section whose query returns no rows leaves its property at the DTO's
                // initial value, unless it assigns unconditionally.
                AllSettingsDto allStingList = new AllSettingsDto();

                // 0) Randevu Fiş Durumları
                var randevuFisDurum = await _storedProcedureRepository
                    .ExecuteQueryAsync<RandevuFis>("p_RandevuFisDurumulariGetir");

                // AppointmentReceipts is assigned only when at least one status row exists;
                // otherwise it keeps whatever AllSettingsDto gives it by default.
                if (randevuFisDurum.Data.Any())
                {
                    // Each row maps one to one, with ID, Kod, Isim and Renk becoming Id, Code,
                    // Name and Color, in the order the procedure returns them.
                    List<AppointmentReceiptDto> stngsDtoRandevuFisDurumlari =
                        randevuFisDurum.Data.Select(x => new AppointmentReceiptDto
                        {
                            Id = x.ID,
                            Code = x.Kod,
                            Name = x.Isim,
                            Color = x.Renk
                        }).ToList();

                    allStingList.AppointmentReceipts = stngsDtoRandevuFisDurumlari;
                }

                // 0) Servis Fiş Durumları
                var servisFisDurum = await _storedProcedureRepository
                    .ExecuteQueryAsync<ServisFis>("p_ServisFisDurumulariGetir");

                // Same pattern as the appointment statuses, with the extra SmsGonder column
                // carried into SendSms. ServiceReceiptDto is set only when rows exist.
                if (servisFisDurum.Data.Any())
                {
                    // One ServiceReceiptDto per status row, in procedure order.
                    List<ServiceReceiptDto> stngsDtoServisFisDurumlari =
                        servisFisDurum.Data.Select(x => new ServiceReceiptDto
                        {
                            Id = x.ID,
                            Code = x.Kod,
                            Name = x.Isim,
                            SendSms = x.SmsGonder,
                            Color = x.Renk
                        }).ToList();

                    allStingList.ServiceReceiptDto = stngsDtoServisFisDurumlari;
                }

                // 1) Tüm parametreleri getir
                var responseAllParameterFlap = await _generalRepository.GetByAllParameterAsync();

                // These twenty lists get a fresh empty list only when they are null. That way the
                // Load calls and Count tests in the loop find a list, and a list AllSettingsDto
                // already created is kept as it is.
                allStingList.AgingSettings ??= new List<AgingSettingsDto>();
                allStingList.SystemSettings ??= new List<SystemSettingsDto>();
                allStingList.CustomerSettings ??= new List<CustomerSettingsDto>();
                allStingList.CustomerTransactionSettings ??= new List<CustomerTransactionSettingsDto>();
                allStingList.StockSettings ??= new List<StockSettingsDto>();
                allStingList.StockTransactionSettings ??= new List<StockTransactionSettingsDto>();
                allStingList.SalesInvoiceSettings ??= new List<SalesInvoiceSettingsDto>();
                allStingList.InvoiceModuleSettings ??= new List<InvoiceModuleSettingsDto>();
                allStingList.CashModuleSettings ??= new List<CashModuleSettingsDto>();
                allStingList.WarehouseSettings ??= new List<WarehouseSettingsDto>();
                allStingList.InstallmentSettings ??= new List<InstallmentSettingsDto>();
                allStingList.ServiceSettings ??= new List<ServiceSettingsDto>();
                allStingList.AppointmentSettings ??= new List<AppointmentSettingsDto>();
                allStingList.CurrencySettings ??= new List<CurrencySettingsDto>();
                allStingList.InventoryInboundOutboundSettings ??= new List<InventoryInboundOutboundSettingsDto>();
                allStingList.DemandAndQuotationSettings ??= new List<DemandAndQuotationSettingsDto>();
                allStingList.AlertsSettings ??= new List<AlertsSettingsDto>();
                allStingList.EInvoiceSettings ??= new List<EInvoiceSettingsDto>();
                allStingList.MoveToNextRowSettings ??= new List<MoveToNextRowSettingsDto>();
                // BankSettings needs this because the loop tests BankSettings.Count on its very
                // first row.
                allStingList.BankSettings ??= new List<BankSettingsDto>();

                // 2) Üretim, Banka, Çek/Senet, Restaurant için tek nesne oluşturuyoruz
                var productionSettingsDto = new ProductionSettingsDto();
                // These four objects are created once, before the loop, so that every row writing
                // production, bank, check-note or restaurant fields reaches the same instance.
                // When the target list starts empty, the first row wraps the pre-built object in a
                // new list, and later rows find that same object again at index 0.
                var bankSettingsDto = new BankSettingsDto();
                var checkNoteDto = new CheckNoteDto();
                var restaurantSettingsDto = new RestaurantSettingsDto();
                // One pass over all parameter rows. Each row is offered to every section below,
                // and a section ignores rows whose module or key it does not handle. With no rows
                // at all, nothing in the loop runs and every section keeps the state set above.
                foreach (var flp in responseAllParameterFlap)
                {
                    // Modul, ParametreAdi and Deger are turned into strings so the switches and
                    // comparisons below work on plain text. All matches are exact and
                    // case-sensitive.
                    string modul = Convert.ToString(flp.Modul);
                    string paramKey = Convert.ToString(flp.ParametreAdi);
                    string paramVal = Convert.ToString(flp.Deger);

                    // Handles seven modules, with eight labels, whose Load methods take no module
                    // argument, so each row reaches at most one of them. A module not listed here
                    // falls through silently and is seen only by the sections after the switch.
                    switch (modul)
                    {
                        case "CariYaslandirma":
                            // The returned list is stored back, because LoadCariYaslandirma
                            // replaces a null or empty list with a new one and the field must then
                            // point at it.
                            allStingList.AgingSettings = LoadCariYaslandirma(allStingList.AgingSettings, paramKey, paramVal);
                            break;

                        // Both spellings are listed because case labels match exactly. Rows
                        // spelled either way feed the same SystemSettings DTO.
                        case "Genel":
                        case "GENEL":
                            allStingList.SystemSettings = LoadGenel(allStingList.SystemSettings, paramKey, paramVal);
                            break;

                        case "Cari":
                            allStingList.CustomerSettings = LoadCari(allStingList.CustomerSettings, paramKey, paramVal);
                            break;

                        case "CariHareket":
                            allStingList.CustomerTransactionSettings = LoadCariHareket(allStingList.CustomerTransactionSettings, paramKey, paramVal);
                            break;

                        case "Stok":
                            allStingList.StockSettings = LoadStok(allStingList.StockSettings, paramKey, paramVal);
                            break;

                        case "StokHareket":
                            allStingList.StockTransactionSettings = LoadStokHareket(allStingList.StockTransactionSettings, paramKey, paramVal);
                            break;

                        case "SatisFaturasi":
                            allStingList.SalesInvoiceSettings = LoadSatisFaturasi(allStingList.SalesInvoiceSettings, paramKey, paramVal);
                            break;
                    }

                    // Fatura / Kasa / Depo / Taksit / Servis logic'i
                    allStingList.InvoiceModuleSettings = LoadFatura(allStingList.InvoiceModuleSettings, modul, paramKey, paramVal);
                    // LoadFatura on the line above and these calls take the module themselves and
                    // run on every row. After the first row, each of these lists therefore holds
                    // one DTO even if no row for its module ever appears.
                    allStingList.CashModuleSettings = LoadKasa(allStingList.CashModuleSettings, modul, paramKey, paramVal);
                    // The permission service is passed so LoadDepo can check the Depo licence
                    // itself. The list is created whatever the licence says; only its fields stay
                    // unset when the flag is off.
                    allStingList.WarehouseSettings = LoadDepo(allStingList.WarehouseSettings, modul, paramKey, paramVal, _permission);
                    // LoadTaksit acts only on Taksit rows but, like the others, creates its DTO on
                    // the first row of any module.
                    allStingList.InstallmentSettings = LoadTaksit(allStingList.InstallmentSettings, modul, paramKey, paramVal);

                    // Servis
                    if (_permission.UserPermissions.Lisans != null && _permission.UserPermissions.Lisans.Servis)
                    {
                        // Servis rows are handled only under the Servis licence. Without it
                        // LoadServis is never called, so ServiceSettings stays the empty list set
                        // above rather than getting a default DTO.
                        if (modul == "Servis")
                        {
                            allStingList.ServiceSettings = LoadServis(allStingList.ServiceSettings, paramKey, paramVal);
                        }
                    }

                    // Çek / Senet ondalık parametreleri
                    if (allStingList.CheckNotes.Count == 0)
                    {
                        // On the first row the list is empty, so it becomes a one-item list
                        // holding the pre-built checkNoteDto, and that same row is then checked
                        // for the two CekSenet keys. Example: rows (Genel, X) then (CekSenet,
                        // Ondalik, "2") create the list on the first row and set DecimalValue to
                        // "2" on the second, through the else branch.
                        allStingList.CheckNotes = new List<CheckNoteDto> { checkNoteDto };

                        if (paramKey == "Ondalik" && modul == "CekSenet")
                        {
                            // Kept as raw text, like most decimal-place settings in this handler.
                            checkNoteDto.DecimalValue = paramVal;
                        }
                        else if (paramKey == "OndalikFiyat" && modul == "CekSenet")
                        {
                            checkNoteDto.DecimalPrice = paramVal;
                        }
                    }
                    else
                    {
                        // From the second row on, when the list started empty, index 0 is the
                        // object placed there on the first row, so both branches write the same
                        // instance. Only Ondalik and OndalikFiyat under CekSenet change it, and a
                        // repeated key leaves the value of the row read last.
                        var checkNote = allStingList.CheckNotes[0];
                        if (paramKey == "Ondalik" && modul == "CekSenet")
                        {
                            checkNote.DecimalValue = paramVal;
                        }
                        else if (paramKey == "OndalikFiyat" && modul == "CekSenet")
                        {
                            checkNote.DecimalPrice = paramVal;
                        }
                    }


                    // Randevu
                    if (_permission.UserPermissions.Lisans != null && _permission.UserPermissions.Lisans.Servis)
                    {
                        // Randevu rows are gated by the same Servis licence flag as the Servis
                        // section; there is no separate flag for them here.
                        if (modul == "Randevu")
                        {
                            // Called only for Randevu rows, so LoadRandevu does not test the
                            // module itself.
                            allStingList.AppointmentSettings = LoadRandevu(allStingList.AppointmentSettings, paramKey, paramVal);
                        }
                    }

                    // Doviz
                    if (_permission.UserPermissions.Lisans != null && _permission.UserPermissions.Lisans.Doviz)
                    {
                        // LoadDoviz gets every row while the Doviz licence is on and picks out the
                        // rate keys itself. With the licence off, CurrencySettings stays the empty
                        // list from above.
                        allStingList.CurrencySettings = LoadDoviz(allStingList.CurrencySettings, modul, paramKey, paramVal);
                    }

                    // Restaurant
                    if (_permission.UserPermissions.Lisans != null && _permission.UserPermissions.Lisans.Restaurant)
                    {
                        // The same first-row wrapping as for check notes, here for the two
                        // Restaurant keys. The whole block is skipped without the Restaurant
                        // licence, leaving RestaurantSettings as AllSettingsDto provides it.
                        if (allStingList.RestaurantSettings.Count == 0)
                        {
                            allStingList.RestaurantSettings = new List<RestaurantSettingsDto> { restaurantSettingsDto };

                            if (paramKey == "MasaYaziFontu" && modul == "Restaurant")
                            {
                                // The font value is passed through as text for the client.
                                restaurantSettingsDto.TableTextFont = paramVal;
                            }
                            else if (paramKey == "MutfagaYazdirdiktanSonraMasayaDon" && modul == "Restaurant")
                            {
                                // Only the exact value "E" gives true. Any other text, including
                                // lower-case "e" or an empty value, gives false.
                                restaurantSettingsDto.ReturnToTableAfterKitchenPrint = paramVal == "E";
                            }
                        }
                        else
                        {
                            // Later rows reach the same restaurant object through index 0 when the
                            // list started empty.
                            var restaurant = allStingList.RestaurantSettings[0];
                            if (paramKey == "MasaYaziFontu" && modul == "Restaurant")
                            {
                                restaurant.TableTextFont = paramVal;
                            }
                            else if (paramKey == "MutfagaYazdirdiktanSonraMasayaDon" && modul == "Restaurant")
                            {
                                // Same "E" rule as on the first-row branch.
                                restaurant.ReturnToTableAfterKitchenPrint = paramVal == "E";
                            }
                        }
                    }

                    // AmbarGC
                    allStingList.InventoryInboundOutboundSettings =
                        LoadAmbarGC(allStingList.InventoryInboundOutboundSettings, modul, paramKey, paramVal);

                    // Talep & Teklif
                    if (_permission.UserPermissions.Lisans != null && _permission.UserPermissions.Lisans.TalepTeklif)
                    {
                        // Like the Doviz section, the DTO is created only while the TalepTeklif
                        // licence is on; otherwise DemandAndQuotationSettings stays empty.
                        allStingList.DemandAndQuotationSettings =
                            LoadTalepTeklif(allStingList.DemandAndQuotationSettings, modul, paramKey, paramVal);
                    }

                    // Uretim
                    if (allStingList.ProductionSettings.Count == 0)
                    {
                        // Production settings use the same one-object pattern with three Uretim
                        // keys. Each key is matched together with the module, so Ondalik or
                        // OndalikFiyat rows of CekSenet or any other module never reach this
                        // object.
                        allStingList.ProductionSettings = new List<ProductionSettingsDto>
                        {
                            productionSettingsDto
                        };

                        if (paramKey == "Ondalik" && modul == "Uretim")
                        {
                            // DecimalCount stays as text, copied from the row value unchanged.
                            productionSettingsDto.DecimalCount = paramVal;
                        }
                        else if (paramKey == "OndalikFiyat" && modul == "Uretim")
                        {
                            productionSettingsDto.PriceDecimalCount = paramVal;
                        }
                        else if (paramKey == "AlisFiyatiniGuncelle" && modul == "Uretim")
                        {
                            // UpdatePurchasePrice becomes a bool here, true only for "E", while
                            // LoadFatura keeps the AlisFaturasi key of the same name as raw text.
                            productionSettingsDto.UpdatePurchasePrice = (paramVal == "E");
                        }
                    }
                    else
                    {
                        // Rows after the first reach the production object through index 0, as
                        // with check notes.
                        var uretimSettings = allStingList.ProductionSettings[0];
                        if (paramKey == "Ondalik" && modul == "Uretim")
                        {
                            uretimSettings.DecimalCount = paramVal;
                        }
                        else if (paramKey == "OndalikFiyat" && modul == "Uretim")
                        {
                            uretimSettings.PriceDecimalCount = paramVal;
                        }
                        else if (paramKey == "AlisFiyatiniGuncelle" && modul == "Uretim")
                        {
                            // Same "E" rule on the later-row branch.
                            uretimSettings.UpdatePurchasePrice = (paramVal == "E");
                        }
                    }

                    // Banka
                    if (allStingList.BankSettings.Count == 0)
                    {
                        // BankSettings was given an empty list above, so on the first row this
                        // swaps that empty list for one holding bankSettingsDto. Only
                        // VarsayilanBanka under Banka writes to it, and the value stays raw text.
                        allStingList.BankSettings = new List<BankSettingsDto>
                        {
                            bankSettingsDto
                        };

                        if (paramKey == "VarsayilanBanka" && modul == "Banka")
                        {
                            bankSettingsDto.DefaultBank = paramVal;
                        }
                    }
                    else
                    {
                        // Later rows find bankSettingsDto at index 0. A second VarsayilanBanka row
                        // would overwrite the first.
                        var bankSettings = allStingList.BankSettings[0];
                        if (paramKey == "VarsayilanBanka" && modul == "Banka")
                        {
                            bankSettings.DefaultBank = paramVal;
                        }
                    }

                    // Uyarilar
                    allStingList.AlertsSettings = LoadUyarilar(allStingList.AlertsSettings, modul, paramKey, paramVal);

                    // E-Fatura
                    allStingList.EInvoiceSettings = LoadEFatura(allStingList.EInvoiceSettings, paramKey, paramVal);

                    // Alt satira gecildiginde
                    allStingList.MoveToNextRowSettings =
                        LoadAltSatiraGecildiginde(allStingList.MoveToNextRowSettings, modul, paramKey, paramVal);
                }

                // 3) Sayaçları, GrupKodları, Kasaları çek
                var sayacList = await _storedProcedureRepository
                    .ExecuteQueryAsync<SayaclarAyar>("p_Sayaclar");

                // The counter DTO is built only when p_Sayaclar returns rows; with none,
                // CounterSettings keeps its initial value.
                if (sayacList.Data.Any())
                {
                    // All counter rows write into this one object, keyed by their TIP text. A TIP
                    // that appears twice leaves the later row's BELGENO, and unlisted TIP values
                    // are ignored.
                    var counterSettingsDto = new CounterSettingsDto();

                    foreach (var sayac in sayacList.Data)
                    {
                        // TIP and BELGENO are turned into strings so that the case labels compare
                        // text and the fields receive text.
                        string tip = Convert.ToString(sayac.TIP);
                        string belgeno = Convert.ToString(sayac.BELGENO);

                        // Keys are compared exactly, so spellings that differ by one character are
                        // separate counters. "BMüşteri Çeki" fills BMusteriCeki while "BMüsteri
                        // Çeki" fills BMusteriCeki2, and the two Senedi spellings split the same
                        // way.
                        switch (tip)
                        {
                            case "BKendi Çekim":
                                counterSettingsDto.BKendiCekim = belgeno;
                                break;

                            case "BKendi Senedim":
                                counterSettingsDto.BKendiSenedim = belgeno;
                                break;

                            case "BMüşteri Çeki":
                                counterSettingsDto.BMusteriCeki = belgeno;
                                break;

                            case "BMüşteri Senedi":
                                counterSettingsDto.BMusteriSenedi = belgeno;
                                break;

                            case "BMüsteri Çeki":
                                counterSettingsDto.BMusteriCeki2 = belgeno;
                                break;

                            case "BMüsteri Senedi":
                                counterSettingsDto.BMusteriSenedi2 = belgeno;
                                break;

                            // BELGENO is copied without parsing, so whatever text the procedure
                            // returns, leading zeros included, reaches the client unchanged.
                            case "CARIHAREKETI_BELGENO":
                                counterSettingsDto.CustomerTransactionDocumentNo = belgeno;
                                break;

                            case "CARIKODU":
                                counterSettingsDto.CustomerCode = belgeno;
                                break;

                            case "CARIKODU_BASLANGIC":
                                counterSettingsDto.CustomerCodeStart = belgeno;
                                break;

                            case "CEKSENET_BASLANGIC":
                                counterSettingsDto.CheckNoteStart = belgeno;
                                break;

                            case "CEKSENET_NO":
                                counterSettingsDto.CheckNoteNo = belgeno;
                                break;

                            case "CEKSENET_TAKIPNO":
                                counterSettingsDto.CheckNoteTrackNo = belgeno;
                                break;

                            // The FATURANO_ keys mostly come in pairs: the bare key fills the
                            // InvoiceNoXX field and the _BASLANGIC key fills InvoiceNoXXStart.
                            // FATURANO_CT and FATURANO_MF have no Start counterpart in this
                            // switch.
                            case "FATURANO_AC":
                                counterSettingsDto.InvoiceNoAC = belgeno;
                                break;

                            case "FATURANO_AC_BASLANGIC":
                                counterSettingsDto.InvoiceNoACStart = belgeno;
                                break;

                            case "FATURANO_AF":
                                counterSettingsDto.InvoiceNoAF = belgeno;
                                break;

                            case "FATURANO_AF_BASLANGIC":
                                counterSettingsDto.InvoiceNoAFStart = belgeno;
                                break;

                            case "FATURANO_AG":
                                counterSettingsDto.InvoiceNoAG = belgeno;
                                break;

                            case "FATURANO_AG_BASLANGIC":
                                counterSettingsDto.InvoiceNoAGStart = belgeno;
                                break;

                            case "FATURANO_AI":
                                counterSettingsDto.InvoiceNoAI = belgeno;
                                break;

                            case "FATURANO_AI_BASLANGIC":
                                counterSettingsDto.InvoiceNoAIStart = belgeno;
                                break;

                            case "FATURANO_CT":
                                counterSettingsDto.InvoiceNoCT = belgeno;
                                break;

                            case "FATURANO_DT":
                                counterSettingsDto.InvoiceNoDT = belgeno;
                                break;

                            case "FATURANO_DT_BASLANGIC":
                                counterSettingsDto.InvoiceNoDTStart = belgeno;
                                break;

                            case "FATURANO_MF":
                                counterSettingsDto.InvoiceNoMF = belgeno;
                                break;

                            case "FATURANO_MO":
                                counterSettingsDto.InvoiceNoMO = belgeno;
                                break;

                            case "FATURANO_MO_BASLANGIC":
                                counterSettingsDto.InvoiceNoMOStart = belgeno;
                                break;

                            case "FATURANO_RS":
                                counterSettingsDto.InvoiceNoRS = belgeno;
                                break;

                            case "FATURANO_RS_BASLANGIC":
                                counterSettingsDto.InvoiceNoRSStart = belgeno;
                                break;

                            case "FATURANO_SF":
                                counterSettingsDto.InvoiceNoSF = belgeno;
                                break;

                            case "FATURANO_SF_BASLANGIC":
                                counterSettingsDto.InvoiceNoSFStart = belgeno;
                                break;

                            case "FATURANO_SI":
                                counterSettingsDto.InvoiceNoSI = belgeno;
                                break;

                            case "FATURANO_SI_BASLANGIC":
                                counterSettingsDto.InvoiceNoSIStart = belgeno;
                                break;

                            case "FATURANO_SO":
                                counterSettingsDto.InvoiceNoSO = belgeno;
                                break;

                            case "FATURANO_SO_BASLANGIC":
                                counterSettingsDto.InvoiceNoSOStart = belgeno;
                                break;

                            case "FATURANO_TK":
                                counterSettingsDto.InvoiceNoTK = belgeno;
                                break;

                            case "FATURANO_TK_BASLANGIC":
                                counterSettingsDto.InvoiceNoTKStart = belgeno;
                                break;

                            case "FATURANO_TL":
                                counterSettingsDto.InvoiceNoTL = belgeno;
                                break;

                            case "FATURANO_TL_BASLANGIC":
                                counterSettingsDto.InvoiceNoTLStart = belgeno;
                                break;

                            case "FATURANO_US":
                                counterSettingsDto.InvoiceNoUS = belgeno;
                                break;

                            case "FATURANO_US_BASLANGIC":
                                counterSettingsDto.InvoiceNoUSStart = belgeno;
                                break;

                            case "HIZMETKODU":
                                counterSettingsDto.ServiceCode = belgeno;
                                break;

                            // The KENDI and MUSTERI keys below fill the unprefixed fields,
                            // separate from the B-prefixed keys at the top of the switch.
                            case "KENDICEKIM":
                                counterSettingsDto.KendiCekim = belgeno;
                                break;

                            case "KENDISENEDIM":
                                counterSettingsDto.KendiSenedim = belgeno;
                                break;

                            case "MASRAFFISI":
                                counterSettingsDto.ExpenseSlip = belgeno;
                                break;

                            case "MUSTERICHEK":
                                counterSettingsDto.MusteriCeki = belgeno;
                                break;

                            case "MUSTERISENEDI":
                                counterSettingsDto.MusteriSenedi = belgeno;
                                break;

                            // The "2" variants fill their own fields, alongside the ones set by
                            // the keys just above.
                            case "MUSTERICHEK2":
                                counterSettingsDto.MusteriCeki2 = belgeno;
                                break;

                            case "MUSTERISENEDI2":
                                counterSettingsDto.MusteriSenedi2 = belgeno;
                                break;

                            // Appointment and service counters come as BAS and NO pairs, each kept
                            // as text.
                            case "RANDEVU_BAS":
                                counterSettingsDto.AppointmentStart = belgeno;
                                break;

                            case "RANDEVU_NO":
                                counterSettingsDto.AppointmentNo = belgeno;
                                break;

                            case "SANALMASA":
                                counterSettingsDto.VirtualDesk = belgeno;
                                break;

                            case "SERVIS_BAS":
                                counterSettingsDto.ServiceStart = belgeno;
                                break;

                            case "SERVIS_NO":
                                counterSettingsDto.ServiceNo = belgeno;
                                break;

                            case "STOKKODU":
                                counterSettingsDto.StockCode = belgeno;
                                break;

                            case "STOKKODU_BASLANGIC":
                                counterSettingsDto.StockCodeStart = belgeno;
                                break;
                        }
                    }

                    // The single filled DTO is wrapped in a one-item list, matching the list shape
                    // of the other sections.
                    allStingList.CounterSettings = new List<CounterSettingsDto>
                    {
                        counterSettingsDto
                    };
                }

                // GrupKodlari
                if (!string.IsNullOrEmpty(request.GroupCode1))
                {
                    // The group-code query runs only when the request names a GroupCode1 type.
                    // That value goes in as Tur, together with fixed GrupKod and Tip values that
                    // set this call apart from the GroupCode2 one below.
                    var groupCode1Params = new Dictionary<string, object?>
                    {
                        { "Tur", request.GroupCode1 },
                        { "GrupKod", "19" },
                        { "Tip", "1" }
                    };

                    // Same procedure as for GroupCode2; only the parameter values differ.
                    var groupCode1 = await _storedProcedureRepository
                        .ExecuteQueryAsync<GrupKodu>("p_GrupKoduGetir", groupCode1Params);

                    // GroupCode1Dtos is set only on a non-empty result, so a type with no codes
                    // leaves the property untouched.
                    if (groupCode1.Data.Any())
                    {
                        // GrupKodID, GrupKod and GrupIsim map to GroupCodeID, Code and Name.
                        List<GroupCode> stngsDtoGroupCode1 = groupCode1.Data.Select(x => new GroupCode
                        {
                            GroupCodeID = x.GrupKodID,
                            Code = x.GrupKod,
                            Name = x.GrupIsim
                        }).ToList();

                        allStingList.GroupCode1Dtos = stngsDtoGroupCode1;
                    }
                }

                // Skipped entirely when the request carries no GroupCode2, which saves a round
                // trip to the database.
                if (!string.IsNullOrEmpty(request.GroupCode2))
                {
                    // The same query as for GroupCode1, using the request's GroupCode2 and a
                    // different fixed GrupKod value.
                    var groupCode2Params = new Dictionary<string, object?>
                    {
                        { "Tur", request.GroupCode2 },
                        { "GrupKod", "20" },
                        { "Tip", "1" }
                    };

                    var groupCode2 = await _storedProcedureRepository
                        .ExecuteQueryAsync<GrupKodu>("p_GrupKoduGetir", groupCode2Params);

                    // As with GroupCode1, GroupCode2Dtos is set only when rows come back.
                    if (groupCode2.Data.Any())
                    {
                        List<GroupCode> stngsDtoGroupCode2 = groupCode2.Data.Select(x => new GroupCode
                        {
                            GroupCodeID = x.GrupKodID,
                            Code = x.GrupKod,
                            Name = x.GrupIsim
                        }).ToList();

                        allStingList.GroupCode2Dtos = stngsDtoGroupCode2;
                    }
                }

                // Kasalar
                Dictionary<string, object?> ParameterKasaSelect = new Dictionary<string, object?>()
                {
                    { "Aktif", true },
                    { "Kullanici", "" }
                };

                // Cash desks come from p_KasalarGetir with Aktif set to true and the Kullanici
                // value passed as given.
                var resultKasa = await _storedProcedureRepository
                    .ExecuteQueryAsync<Kasa>("p_KasalarGetir", ParameterKasaSelect);

                // With no rows, CaseDtos is left as it is rather than set to an empty list.
                if (resultKasa.Data.Any())
                {
                    // Every column of the procedure row is copied field by field, including the
                    // audit columns, the deletion columns Silindi, SilenKullanici and
                    // SilinenTarih, the currency code and the authorised user.
                    allStingList.CaseDtos = resultKasa.Data
                        .Select(x => new CaseDto
                        {
                            CashDeskID = x.KasaID,
                            BranchID = x.SubeID,
                            IsActive = x.Aktif,
                            CashDeskCode = x.KasaKod,
                            CashDeskName = x.KasaIsim,
                            StartDate = x.BaslangicTarihi,
                            OpeningBalance = x.DevirTutari,
                            OpeningBalanceInCurrency = x.DevirTutariDovizli,
                            ExchangeRate = x.Kur,
                            IsForeignCurrency = x.Dovizli,
                            CurrencyID = x.DovizID,
                            CreatedBy = x.KayitYapanKullanici,
                            CreatedAt = x.KayitTarihi,
                            UpdatedAt = x.DuzenlemeTarihi,
                            UpdatedBy = x.DuzenlemeYapanKullanici,
                            IsDeleted = x.Silindi,
                            DeletedBy = x.SilenKullanici,
                            DeletedAt = x.SilinenTarih,

                            CurrencyCode = x.DovizKod,
                            AuthorizedUser = x.YetkiliKullanici
                        })
                        .ToList();
                }

                // Banka Hesapları
                Dictionary<string, object?> ParameterSelect = new Dictionary<string, object?>
                {
                    { "@Vadesiz", 1 }
                };

                // The row type is written with its full namespace, so the BankaHesaplariFull from
                // the Bank models is the one the procedure result is read into.
                var resultBankaHesaplari = await _storedProcedureRepository
                    .ExecuteQueryAsync<ZensaRo.Application.Models.Bank.Entity.BankaHesaplariFull>(
                        "p_BankaHesaplariGetir_Full",
                        ParameterSelect);

                // Unlike cash desks, this list is always assigned, so an empty result gives an
                // empty list instead of the default.
                allStingList.BankAccountsFullDtos = resultBankaHesaplari.Data
                    .Select(x => new BankAccountsFullDto
                    {
                        ID = x.ID,
                        BankName = x.BankaAdi,
                        BranchName = x.SubeAdi,
                        AccountCode = x.HesapKodu,
                        AccountNumber = x.HesapNo,
                        IBAN = x.IBAN,
                        AccountName = x.HesapAdi,
                        CurrencyType = x.DovizTipi
                    })
                    .ToList();

                // Özel Parametreler
                var specialParameters = await _generalRepository.GetSpecialParameters();
                // Special parameters are mapped only when the repository returns some; otherwise
                // SpecialParametersDtos is left untouched.
                if (specialParameters.Any())
                {
                    // KayitZamani becomes RecordTime; the other columns map by meaning to
                    // ParameterID, ParameterName, Value and Module.
                    allStingList.SpecialParametersDtos = specialParameters.Select(x => new SpecialParametersDto
                    {
                        ParameterID = x.ParametreID,
                        ParameterName = x.ParametreAdi,
                        Value = x.Deger,
                        Module = x.Modul,
                        RecordTime = x.KayitZamani
                    }).ToList();
                }

                // Ek Kesinti
                var additionalDeduction = await _generalRepository.GetGroupsCodes("EkKesinti");
                // EkKesinti group codes are mapped only when at least one exists.
                if (additionalDeduction.Any())
                {
                    // Each EkKesinti group code becomes one deduction, with GrupIsim as
                    // Description, GrupKod as SourceField and Aciklama1 as DeductionRate. The rate
                    // goes through Convert.ToDecimal in the current culture, so text that is not a
                    // number throws and the catch turns the whole request into a failure.
                    allStingList.AdditionalDeductionDtos = additionalDeduction.Select(x => new AdditionalDeductionDto
                    {
                        Description = x.GrupIsim,
                        SourceField = x.GrupKod,
                        DeductionRate = Convert.ToDecimal(x.Aciklama1)
                    }).ToList();
                }

                // Tartı / Barkod ayarları
                var scaleSettings = await _generalRepository.GetGroupsCodes("TeraziBarkodAyarlari");
                // TeraziBarkodAyarlari codes are mapped only when present.
                if (scaleSettings.Any())
                {
                    // Same parsing rule as the deductions: GrupIsim becomes BarcodeNumber, GrupKod
                    // becomes BarcodeType, and Aciklama1 is parsed with Convert.ToDecimal into
                    // BarcodeDecimal.
                    allStingList.ScaleSettingsDtos = scaleSettings.Select(x => new ScaleSettingsDto
                    {
                        BarcodeNumber = x.GrupIsim,
                        BarcodeType = x.GrupKod,
                        BarcodeDecimal = Convert.ToDecimal(x.Aciklama1)
                    }).ToList();
                }

                // Dinamik Stok İsmi
                var resultDynamicStockNameList = await _generalRepository
                    .GetByParameterAsyncFilterParameterName("DinamikStokIsmi");

                // Always assigned. Each DinamikStokIsmi parameter row maps Deger to DynamicName,
                // ParametreID to ID and Modul to GroupCode.
                allStingList.DynamicStockNameListDtos = resultDynamicStockNameList
                    .Select(x => new DynamicStockNameDto
                    {
                        DynamicName = x.Deger,
                        ID = x.ParametreID,
                        GroupCode = x.Modul
                    })
                    .ToList();

                // Faturadan Giriş Yapanlar
                var resultKayitliKullaniciFat = await _storedProcedureRepository
                    .ExecuteQueryAsync<KayitliKullaniciFat>("p_fat_Kullanicilar");

                // Always assigned: one entry per row of p_fat_Kullanicilar, carrying only the name
                // and the user name.
                allStingList.RegisteredUserFatDtos = resultKayitliKullaniciFat.Data.Select(x => new RegisteredUserFatDto
                {
                    Name = x.Isim,
                    Username = x.KullaniciAdi
                }).ToList();

                // Dövizler
                var resultDovizKur = await _storedProcedureRepository
                    .ExecuteQueryAsync<DovizKur>("p_Dovizler");

                // Currency rows are mapped once into CurrencyDto objects, which all eight lists
                // below then reuse.
                List<CurrencyDto> currencyDtoList = resultDovizKur.Data.Select(x => new CurrencyDto
                {
                    CurrencyID = x.DovizID,
                    CurrencyCode = x.DovizKod,
                    CurrencyName = x.DovizIsim,
                    Order = x.Sira,
                    IsSelected = x.Sec,
                    IsDeleted = x.Silindi,
                    BuyRate = x.Alis,
                    SellRate = x.Satis
                }).ToList();

                // One DefaultCurrencyRatesDto carries the same currency rows for eight document
                // kinds.
                var defaultCurrencyDTO = new DefaultCurrencyRatesDto();
                // AddRange copies the elements, and for a class type these are references. The
                // eight lists therefore hold the same CurrencyDto instances, so changing an item
                // through one list shows in all of them. Example: with 3 currency rows, each list
                // has 3 entries, 24 slots pointing at 3 objects.
                defaultCurrencyDTO.PurchaseInvoices.AddRange(currencyDtoList);
                defaultCurrencyDTO.SalesInvoices.AddRange(currencyDtoList);
                defaultCurrencyDTO.PurchaseDispatches.AddRange(currencyDtoList);
                defaultCurrencyDTO.SalesDispatches.AddRange(currencyDtoList);
                defaultCurrencyDTO.ReceivedOrders.AddRange(currencyDtoList);
                defaultCurrencyDTO.GivenOrders.AddRange(currencyDtoList);
                defaultCurrencyDTO.Demands.AddRange(currencyDtoList);
                defaultCurrencyDTO.Quotations.AddRange(currencyDtoList);

                // Wrapped in a one-item list, the same shape as the other sections.
                allStingList.DefaultCurrencyRatesDtos = new List<DefaultCurrencyRatesDto>
                {
                    defaultCurrencyDTO
                };

                // Sabit Kur
                var sabitKur = await _storedProcedureRepository
                    .ExecuteQueryAsync<GunlukDovizAyarDto>("p_SabitKurGetir");

                // Always assigned. Fixed rates from p_SabitKurGetir are copied as they come: ID
                // goes to CurrencyId, DovizTipi to CurrencyCode, and the effective buy and sell
                // columns are kept separately from the plain ones.
                allStingList.DailyCurrencySettingsDtos = sabitKur.Data
                    .Select(x => new DailyCurrencySettingsDto
                    {
                        CurrencyId = x.ID,
                        CurrencyCode = x.DovizTipi,
                        Purchase = x.Alis,
                        Sale = x.Satis,
                        EffectivePurchase = x.EfektifAlis,
                        EffectiveSale = x.EfektifSatis
                    })
                    .ToList();

                // Belgeler
                var belgelerList = await _generalRepository.GetByBelgelerAsync(13579, "YerliUretim");
                // Documents are fetched with fixed arguments, not values from the request, and
                // mapped with their Belge content into DocumentContent. The list is always
                // assigned.
                allStingList.DocumentsDtos = belgelerList.Select(x => new DocumentsDto
                {
                    DocumentID = x.BelgeID,
                    DocumentName = x.BelgeIsmi,
                    Description = x.Aciklama,
                    DocumentType = x.BelgeTuru,
                    CreatedByUser = x.KayitYapanKullanici,
                    CreatedDate = x.KayitTarihi,
                    ModifiedByUser = x.DuzenlemeYapanKullanici,
                    ModifiedDate = x.DuzenlemeTarihi,
                    DocumentContent = x.Belge,
                    ID = x.ID,
                    Module = x.Modul
                }).ToList();

                // Online Cep Raporlama
                var onlineCellReportingList =
                    await _generalRepository.GetByParameterAsyncFilterParameterNameUser("OnlineCepRaporlama", "");

                // Always assigned. Each OnlineCepRaporlama parameter row becomes a ParameterDto,
                // with KayitZamani landing in CreatedAt.
                allStingList.OnlineCellReportingDtos = onlineCellReportingList
                    .Select(x => new ParameterDto
                    {
                        ParameterID = x.ParametreID,
                        ParameterName = x.ParametreAdi,
                        Value = x.Deger,
                        Module = x.Modul,
                        CreatedAt = x.KayitZamani
                    })
                    .ToList();

                // E-Fatura gösterim
                if (allStingList.EInvoiceSettings.FirstOrDefault()?.UseEInvoice == true ||
                    allStingList.EInvoiceSettings.FirstOrDefault()?.UseInteractive == true)
                {
                    // Reached when the first EInvoiceSettings DTO has UseEInvoice or
                    // UseInteractive true; LoadEFatura creates that DTO on the first parameter
                    // row. On an empty list, FirstOrDefault with ?. gives null, which fails both
                    // == true tests, so the three flags are left unset.
                    allStingList.IsSfEInvoiceVisible = true;
                    allStingList.IsSiEInvoiceVisible = true;
                    allStingList.IsMoEInvoiceVisible = true;
                }

                // 4) Response
                var section = _configuration.GetSection("EF_Settings");

                // The EF_ values come from the EF_Settings configuration section. A missing key
                // gives "-1" for EF_Entegrator and an empty string for the other four, so none of
                // them is null in the response.
                return Response<GeneralSettingsResponse>.SuccessResult(new GeneralSettingsResponse
                {
                    Data = allStingList, // AllSettingsDto tipinde

                    EF_Entegrator = section["EF_Entegrator"] ?? "-1",
                    EF_ServisAdresi = section["EF_ServisAdresi"] ?? string.Empty,
                    EF_FirmaKodu = section["EF_FirmaKodu"] ?? string.Empty,
                    EF_User = section["EF_User"] ?? string.Empty,
                    EF_Password = section["EF_Password"] ?? string.Empty
                });
            }
            catch (Exception ex)
            {
                // Only the caught exception's message reaches the caller, after a fixed prefix,
                // and any partly filled settings are dropped.
                return Response<GeneralSettingsResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }
        }

        #region LoadMethods

        // 1) Cari Yaşlandırma
        private List<AgingSettingsDto> LoadCariYaslandirma(
            List<AgingSettingsDto> list,
            string paramKey,
            string paramVal)
        {
            // A null or empty list is replaced by a one-item list, and the caller stores the
            // returned reference. Every Load method starts this way and then writes only to index
            // 0, so each section's settings gather in one DTO across the loop.
            if (list == null || list.Count == 0)
            {
                list = new List<AgingSettingsDto>
                {
                    new AgingSettingsDto()
                };
            }

            var dto = list[0];

            // A key not listed leaves the DTO unchanged. The caller only sends CariYaslandirma
            // rows here.
            switch (paramKey)
            {
                case "CariYaslandirmaUstSinirTutari":
                    // Parsed with Convert.ToDecimal in the current culture. Text that cannot be
                    // parsed throws out to Handle's catch and fails the whole request, while a
                    // null string gives 0.
                    dto.CustomerAgingUpperLimitAmount = Convert.ToDecimal(paramVal);
                    break;

                case "CariYaslandirmayaGoreSatisKapatMaxVadeTarihi":
                    // Convert.ToInt32 follows the same rule: "30" gives 30, while "30.5" or blank
                    // text throws.
                    dto.CustomerAgingCloseSaleMaxDueDays = Convert.ToInt32(paramVal);
                    break;

                case "CariYaslandirmayaGoreSatisKapat":
                    // True only for "E"; for example "H" gives false.
                    dto.CloseSaleAccordingToCustomerAging = (paramVal == "E");
                    break;
            }

            return list;
        }

        // 2) Genel
        private List<SystemSettingsDto> LoadGenel(
            List<SystemSettingsDto> list,
            string paramKey,
            string paramVal)
        {
            // Local helper used by most keys below; only the exact string "E" counts as true.
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<SystemSettingsDto>
                {
                    new SystemSettingsDto()
                };
            }

            var dto = list[0];

            // The values fall into three kinds: E-flags converted through ToBool, text such as
            // colours and price-list values kept as it is, and two integers, StokIstSonXKayit and
            // DovizTuru, parsed with Convert.ToInt32. Unlisted keys leave the DTO unchanged.
            switch (paramKey)
            {
                case "SiaprisveTalebiIstatistigeDahilEt":
                    dto.IncludeOrderRequestInStatistics = ToBool(paramVal);
                    break;
                case "SatisIrsaliyesiCariSonFiyattanGetir":
                    dto.SalesDispatchUseLastCustomerPrice = ToBool(paramVal);
                    break;
                case "AlisIrsaliyesiCariSonFiyattanGetir":
                    dto.PurchaseDispatchUseLastCustomerPrice = ToBool(paramVal);
                    break;
                case "SatisFaturasiCariSonFiyattanGetir":
                    dto.SalesInvoiceUseLastCustomerPrice = ToBool(paramVal);
                    break;
                case "AlisFaturasiCariSonFiyattanGetir":
                    dto.PurchaseInvoiceUseLastCustomerPrice = ToBool(paramVal);
                    break;
                case "TalepCariSonFiyattanGetir":
                    dto.RequestUseLastCustomerPrice = ToBool(paramVal);
                    break;
                case "TeklifCariSonFiyattanGetir":
                    dto.OfferUseLastCustomerPrice = ToBool(paramVal);
                    break;
                case "AlinanSiparisCariSonFiyattanGetir":
                    dto.ReceivedOrderUseLastCustomerPrice = ToBool(paramVal);
                    break;
                case "VerilenSiparisCariSonFiyattanGetir":
                    dto.GivenOrderUseLastCustomerPrice = ToBool(paramVal);
                    break;
                case "CariSonFiyattanGetirilmesin":
                    // Kept as raw text, unlike the CariSonFiyattanGetir flags above, so the client
                    // gets the stored value itself.
                    dto.DoNotUseLastCustomerPrice = paramVal;
                    break;
                case "CariVarsayilanListeFiyati":
                    dto.DefaultCustomerPriceList = paramVal;
                    break;
                case "StokIstSonXKayit":
                    // Parsed as an integer: "10" gives 10, while a non-numeric value throws and
                    // fails the request.
                    dto.StockStatisticLastXRecord = Convert.ToInt32(paramVal);
                    break;
                case "RehberdeFiyatGoster":
                    dto.ShowPriceInGuide = ToBool(paramVal);
                    break;
                case "PlasiyerUygulamasi":
                    dto.SalesmanApplication = ToBool(paramVal);
                    break;
                case "DovizKullan":
                    dto.UseCurrency = ToBool(paramVal);
                    break;
                case "AnlikAramaCari":
                    dto.InstantSearchCustomer = ToBool(paramVal);
                    break;
                case "AnlikAramaStok":
                    dto.InstantSearchStock = ToBool(paramVal);
                    break;
                case "AltSatirdaAramayaKonumlan":
                    dto.FocusSearchOnSubRow = ToBool(paramVal);
                    break;
                // This key contains a dotless ı, and matching is exact, so a row spelled with a
                // plain i does not reach this field.
                case "IrsaliyedeKısmiFaturalandirma":
                    dto.PartialInvoicingInDispatch = ToBool(paramVal);
                    break;
                case "IrsaliyeStokCariIsleEngelle":
                    dto.BlockStockCustomerInDispatch = ToBool(paramVal);
                    break;
                case "ServisStokCariIsleEngelleKaldir":
                    dto.RemoveServiceStockCustomerBlock = ToBool(paramVal);
                    break;
                case "RenkIrsaliye":
                    // The colour values below are passed through unchanged for the client to
                    // interpret.
                    dto.DispatchColor = paramVal;
                    break;
                case "RenkSiparis":
                    dto.OrderColor = paramVal;
                    break;
                case "RenkTalepTeklif":
                    dto.RequestOfferColor = paramVal;
                    break;
                case "RenkFatura":
                    dto.InvoiceColor = paramVal;
                    break;
                case "RenkIade":
                    dto.ReturnColor = paramVal;
                    break;
                case "RenkKonsinye":
                    dto.ConsignmentColor = paramVal;
                    break;
                case "RenkProforma":
                    dto.ProformaColor = paramVal;
                    break;
                case "RenkHizliSatis":
                    dto.QuickSaleColor = paramVal;
                    break;
                case "RenkRestaurant":
                    dto.RestaurantColor = paramVal;
                    break;
                // A flag like the others: only "E" turns it on.
                case "IkinciBirimFiyatiniVarsayilanBirimdenHesapla":
                    dto.CalculateSecondUnitFromDefault = ToBool(paramVal);
                    break;
                case "OtvKullan":
                    dto.UseOtv = ToBool(paramVal);
                    break;
                case "OivKullan":
                    dto.UseOiv = ToBool(paramVal);
                    break;
                case "RaporlardaTarihKriteri":
                    dto.UseDateCriteriaInReports = ToBool(paramVal);
                    break;
                case "DovizTuru":
                    // Convert.ToInt32 again. Blank text throws here, while a null value gives 0.
                    dto.CurrencyType = Convert.ToInt32(paramVal);
                    break;
                case "DovizHareketineIsle":
                    dto.ProcessCurrencyMovement = ToBool(paramVal);
                    break;
            }

            return list;
        }

        // 3) Cari
        private List<CustomerSettingsDto> LoadCari(
            List<CustomerSettingsDto> list,
            string paramKey,
            string paramVal)
        {
            // Same "E" rule as in LoadGenel, declared separately in each method that needs it.
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<CustomerSettingsDto>
                {
                    new CustomerSettingsDto()
                };
            }

            var dto = list[0];

            // Called only for Cari rows. Ondalik and OndalikFiyat here therefore fill the customer
            // DTO, and the same key names in other modules go to their own methods.
            switch (paramKey)
            {
                case "CariKodunuOtomatikVer":
                    dto.AutoAssignCustomerCode = ToBool(paramVal);
                    break;
                case "CarideHizliRehberKullan":
                    dto.UseQuickGuideInCustomer = ToBool(paramVal);
                    break;
                case "CariRiskAsiminaIzinVer":
                    dto.AllowCustomerRiskExceed = ToBool(paramVal);
                    break;
                case "Ondalik":
                    // The decimal settings stay as strings, with no parse and no range check.
                    dto.DecimalCount = paramVal;
                    break;
                case "OndalikFiyat":
                    dto.DecimalCountForPrice = paramVal;
                    break;
                case "CariSecimindeAciklamaNotunuGoster":
                    dto.ShowNoteOnCustomerSelection = ToBool(paramVal);
                    break;
                case "CariRehberKonumlanma":
                    // The positioning value is kept as raw text.
                    dto.CustomerGuidePosition = paramVal;
                    break;
            }

            return list;
        }

        // 4) CariHareket
        private List<CustomerTransactionSettingsDto> LoadCariHareket(
            List<CustomerTransactionSettingsDto> list,
            string paramKey,
            string paramVal)
        {
            // Only DevirHareketindeDuzeltmeYapilsin below uses this helper.
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<CustomerTransactionSettingsDto>
                {
                    new CustomerTransactionSettingsDto()
                };
            }

            var dto = list[0];

            // Five keys. Only DevirHareketindeDuzeltmeYapilsin is a flag; BA and
            // VarsayilanIslemTuru pass through as text.
            switch (paramKey)
            {
                case "DevirHareketindeDuzeltmeYapilsin":
                    dto.AllowCorrectionInOpeningTransaction = ToBool(paramVal);
                    break;
                case "VarsayilanIslemTuru":
                    dto.DefaultTransactionType = paramVal;
                    break;
                case "Ondalik":
                    dto.DecimalCount = paramVal;
                    break;
                case "OndalikFiyat":
                    dto.DecimalCountForPrice = paramVal;
                    break;
                case "BA":
                    dto.BAValue = paramVal;
                    break;
            }

            return list;
        }

        // 5) Stok
        private List<StockSettingsDto> LoadStok(
            List<StockSettingsDto> list,
            string paramKey,
            string paramVal)
        {
            // Used by the flag-type stock keys.
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<StockSettingsDto>
                {
                    new StockSettingsDto()
                };
            }

            var dto = list[0];

            // The largest single-module map. Flags go through ToBool, while barcode codes and
            // counters (Ean8, Ean13, sequential and scale barcodes) stay text, so any leading
            // zeros survive.
            switch (paramKey)
            {
                case "SeriTakibi":
                    dto.UseSerialTracking = ToBool(paramVal);
                    break;
                case "StoktaHizliRehberKullan":
                    dto.UseQuickGuideInStock = ToBool(paramVal);
                    break;
                case "StokKodunuOtomatikVer":
                    dto.AutoAssignStockCode = ToBool(paramVal);
                    break;
                case "Ondalik":
                    dto.DecimalCount = paramVal;
                    break;
                case "StokBakiyeOndalik":
                    dto.StockBalanceDecimalCount = paramVal;
                    break;
                case "OndalikFiyat":
                    dto.DecimalCountForPrice = paramVal;
                    break;
                case "BarkoduOtomatikVer":
                    dto.AutoAssignBarcode = ToBool(paramVal);
                    break;
                case "BarkodTipi":
                    dto.BarcodeType = paramVal;
                    break;
                case "VarsayilanOlcuBirimi":
                    dto.DefaultUnit = paramVal;
                    break;
                case "VarsayilanDepo":
                    dto.DefaultWarehouse = paramVal;
                    break;
                // The negative-balance and limit settings come as separate warn and stop flags,
                // each set on its own from its own row.
                case "Varsayilan_EksiBakiyeUyarisi":
                    dto.WarnOnNegativeStock = ToBool(paramVal);
                    break;
                case "Varsayilan_EksiBakiyedeDurdur":
                    dto.StopOnNegativeStock = ToBool(paramVal);
                    break;
                case "Varsayilan_LimitAsimindaUyar":
                    dto.WarnOnLimitExceeded = ToBool(paramVal);
                    break;
                case "Varsayilan_LimitAsimindaDurdur":
                    dto.StopOnLimitExceeded = ToBool(paramVal);
                    break;
                case "VarsayilanKdvOrani":
                    dto.DefaultVatRate = paramVal;
                    break;
                case "DepoKullan":
                    dto.UseWarehouse = ToBool(paramVal);
                    break;
                case "AlisveSatistaHizliSatisKullan":
                    dto.UseQuickSaleInTrade = ToBool(paramVal);
                    break;
                // The key contains a dotless ı and must match exactly.
                case "StokKodu_Barkod_AynıYap":
                    dto.MakeStockCodeSameAsBarcode = ToBool(paramVal);
                    break;
                case "Ean8Kod":
                    dto.Ean8Code = paramVal;
                    break;
                case "Ean8Sayac":
                    dto.Ean8Counter = paramVal;
                    break;
                case "Ean13Kod":
                    dto.Ean13Code = paramVal;
                    break;
                case "Ean13Sayac":
                    dto.Ean13Counter = paramVal;
                    break;
                case "SiraliBarkodKod":
                    dto.SequentialBarcodeCode = paramVal;
                    break;
                case "SiraliBarkodSayac":
                    dto.SequentialBarcodeCounter = paramVal;
                    break;
                case "TeraziAdetBarkoduKod":
                    dto.ScalePieceBarcodeCode = paramVal;
                    break;
                case "TeraziAdetBarkoduSayac":
                    dto.ScalePieceBarcodeCounter = paramVal;
                    break;
                case "TeraziMiktarBarkoduKod":
                    dto.ScaleWeightBarcodeCode = paramVal;
                    break;
                case "TeraziMiktarBarkoduSayac":
                    dto.ScaleWeightBarcodeCounter = paramVal;
                    break;
                // This only sets the flag. The dynamic names themselves come from the
                // DinamikStokIsmi parameter rows that Handle reads after the loop.
                case "DinamikStokIsmiKullan":
                    dto.UseDynamicStockName = ToBool(paramVal);
                    break;
            }

            return list;
        }

        // 6) StokHareket
        private List<StockTransactionSettingsDto> LoadStokHareket(
            List<StockTransactionSettingsDto> list,
            string paramKey,
            string paramVal)
        {
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<StockTransactionSettingsDto>
                {
                    new StockTransactionSettingsDto()
                };
            }

            var dto = list[0];
            // The StockTransaction DTO uses DecimalDigits names where the Stok DTO uses
            // DecimalCount; Ondalik goes to whichever field this module's DTO has.
            switch (paramKey)
            {
                case "Ondalik":
                    dto.DecimalDigits = paramVal;
                    break;
                case "StokBazlidaKumuleKullan":
                    dto.UseCumulativeInStockBased = ToBool(paramVal);
                    break;
                case "OndalikFiyat":
                    dto.DecimalDigitsPrice = paramVal;
                    break;
            }

            return list;
        }

        // 7) SatisFaturasi
        private List<SalesInvoiceSettingsDto> LoadSatisFaturasi(
            List<SalesInvoiceSettingsDto> list,
            string paramKey,
            string paramVal)
        {
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<SalesInvoiceSettingsDto>
                {
                    new SalesInvoiceSettingsDto()
                };
            }

            var dto = list[0];

            // Called only for SatisFaturasi rows, so the keys need no module check here. The
            // purchase-invoice rows with the same key names are handled in LoadFatura under
            // AlisFaturasi.
            switch (paramKey)
            {
                case "StokFiyatDegisimiYapilmasin":
                    dto.DisableStockPriceChange = ToBool(paramVal);
                    break;
                case "KdvOrani":
                    dto.VatRate = paramVal;
                    break;
                case "Kdv":
                    dto.Vat = paramVal;
                    break;
                case "Ondalik":
                    dto.DecimalDigits = paramVal;
                    break;
                case "OndalikFiyat":
                    dto.DecimalDigitsPrice = paramVal;
                    break;
                case "GenelToplamOndalik":
                    dto.DecimalDigitsTotal = paramVal;
                    break;
                case "CariyeIslensin":
                    dto.PostToCustomer = ToBool(paramVal);
                    break;
                case "StokHareketineIslensin":
                    dto.PostToStockTransaction = ToBool(paramVal);
                    break;
                // The exchange rate stays text. LoadDoviz does not list SatisFaturasi, so this is
                // where that module's DovizKuru lands.
                case "DovizKuru":
                    dto.ExchangeRate = paramVal;
                    break;
                case "SatirdaHizliAramaKullan":
                    dto.UseFastRowSearch = ToBool(paramVal);
                    break;
                case "AramaStokIsim":
                    dto.SearchStockName = ToBool(paramVal);
                    break;
                case "AramaStokKodu":
                    dto.SearchStockCode = ToBool(paramVal);
                    break;
                case "AramaBarkod":
                    dto.SearchBarcode = ToBool(paramVal);
                    break;
                case "AramaBakiye":
                    dto.SearchBalance = ToBool(paramVal);
                    break;
                // This key includes a hyphen and must match exactly.
                case "E-Belge":
                    dto.UseEDocument = ToBool(paramVal);
                    break;
                case "StokRehberKonumlanma":
                    dto.StockGuidePosition = paramVal;
                    break;
                case "TutarUzerindenBirimFiyatHesaplamayiKullan":
                    dto.UseAmountBasedUnitPrice = ToBool(paramVal);
                    break;
                case "VarsayilanCari":
                    dto.DefaultCustomer = paramVal;
                    break;
                case "ListeYaziFontu":
                    dto.ListFont = paramVal;
                    break;
                case "KumuleEt":
                    dto.CumulativeStocks = ToBool(paramVal);
                    break;
                case "AltSatiraGecildigindeKonumlan":
                    // FocusOnNextRow is kept as raw text. LoadAltSatiraGecildiginde gathers the
                    // same key only for four order and dispatch modules, not for this one.
                    dto.FocusOnNextRow = paramVal;
                    break;
                case "CariSonFiyatKdvDahil":
                    dto.CustomerLastPriceIncludeVat = ToBool(paramVal);
                    break;
            }

            return list;
        }

        // 8) Faturalar (çok modüllü)
        private List<InvoiceModuleSettingsDto> LoadFatura(
            List<InvoiceModuleSettingsDto> list,
            string modul,
            string paramKey,
            string paramVal)
        {
            // Used by the flag-type keys in every module branch below.
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<InvoiceModuleSettingsDto>
                {
                    new InvoiceModuleSettingsDto()
                };
            }

            var dto = list[0];

            // A two-level switch, module first and key second, so one key name lands in a
            // different prefixed field per module. Example: (AlisIrsaliyesi, Ondalik, "2") sets
            // PurchaseDispatch_Decimal to "2", while (AlinanSiparis, Ondalik, "3") sets
            // PurchaseOrder_Decimal. Rows of other modules only cause the list creation above.
            switch (modul)
            {
                case "AlisFaturasi":
                    switch (paramKey)
                    {
                        case "StokFiyatDegisimiYapilmasin":
                            dto.PurchaseInvoice_DisableStockPriceChange = ToBool(paramVal);
                            break;
                        case "KdvOrani":
                            dto.PurchaseInvoice_VatRate = paramVal;
                            break;
                        case "Kdv":
                            dto.PurchaseInvoice_Vat = paramVal;
                            break;
                        case "Ondalik":
                            dto.PurchaseInvoice_Decimal = paramVal;
                            break;
                        case "OndalikFiyat":
                            dto.PurchaseInvoice_DecimalPrice = paramVal;
                            break;
                        case "GenelToplamOndalik":
                            dto.PurchaseInvoice_TotalDecimal = paramVal;
                            break;
                        case "CariyeIslensin":
                            dto.PurchaseInvoice_PostToCustomer = ToBool(paramVal);
                            break;
                        case "StokHareketineIslensin":
                            dto.PurchaseInvoice_PostToStock = ToBool(paramVal);
                            break;
                        case "KumuleEt":
                            dto.PurchaseInvoice_AccumulateStock = ToBool(paramVal);
                            break;
                        case "AlisFiyatiniGuncelle":
                            // Kept as text here, while the Uretim key of the same name becomes a
                            // bool in Handle.
                            dto.PurchaseInvoice_UpdatePurchasePrice = paramVal;
                            break;
                        case "OtomatikSatisFiyatiOlusturma":
                            dto.PurchaseInvoice_CreateAutoSalesPrice = ToBool(paramVal);
                            break;
                        case "AltSatiraGecildigindeKonumlan":
                            dto.PurchaseInvoice_FocusOnNewRow = paramVal;
                            break;
                        case "TutarUzerindenBirimFiyatHesaplamayiKullan":
                            dto.PurchaseInvoice_UseAmountForUnitPriceCalc = ToBool(paramVal);
                            break;
                        case "SatirdaHizliAramaKullan":
                            dto.PurchaseInvoice_UseFastSearch = ToBool(paramVal);
                            break;
                        case "AramaStokIsim":
                            dto.PurchaseInvoice_SearchStockName = ToBool(paramVal);
                            break;
                        case "AramaStokKodu":
                            dto.PurchaseInvoice_SearchStockCode = ToBool(paramVal);
                            break;
                        case "AramaBarkod":
                            dto.PurchaseInvoice_SearchBarcode = ToBool(paramVal);
                            break;
                        case "AramaBakiye":
                            dto.PurchaseInvoice_SearchBalance = ToBool(paramVal);
                            break;
                        case "CariSonFiyatKdvDahil":
                            dto.PurchaseInvoice_LastCustomerPriceVatIncluded = ToBool(paramVal);
                            break;
                    }
                    break;

                // SatisIrsaliyesi adds VarsayilanCari, ListeYaziFontu and E-Belge to the common
                // keys.
                case "SatisIrsaliyesi":
                    switch (paramKey)
                    {
                        case "StokFiyatDegisimiYapilmasin":
                            dto.SalesDispatch_DisableStockPriceChange = ToBool(paramVal);
                            break;
                        case "KdvOrani":
                            dto.SalesDispatch_VatRate = paramVal;
                            break;
                        case "Kdv":
                            dto.SalesDispatch_Vat = paramVal;
                            break;
                        case "Ondalik":
                            dto.SalesDispatch_Decimal = paramVal;
                            break;
                        case "OndalikFiyat":
                            dto.SalesDispatch_DecimalPrice = paramVal;
                            break;
                        case "GenelToplamOndalik":
                            dto.SalesDispatch_TotalDecimal = paramVal;
                            break;
                        case "CariyeIslensin":
                            dto.SalesDispatch_PostToCustomer = ToBool(paramVal);
                            break;
                        case "StokHareketineIslensin":
                            dto.SalesDispatch_PostToStock = ToBool(paramVal);
                            break;
                        case "KumuleEt":
                            dto.SalesDispatch_AccumulateStock = ToBool(paramVal);
                            break;
                        case "VarsayilanCari":
                            dto.SalesDispatch_DefaultCustomer = paramVal;
                            break;
                        case "ListeYaziFontu":
                            dto.SalesDispatch_ListFont = paramVal;
                            break;
                        case "E-Belge":
                            dto.SalesDispatch_EDocument = ToBool(paramVal);
                            break;
                        case "CariSonFiyatKdvDahil":
                            dto.SalesDispatch_LastCustomerPriceVatIncluded = ToBool(paramVal);
                            break;
                    }
                    break;

                case "AlisIrsaliyesi":
                    switch (paramKey)
                    {
                        case "StokFiyatDegisimiYapilmasin":
                            dto.PurchaseDispatch_DisableStockPriceChange = ToBool(paramVal);
                            break;
                        case "KdvOrani":
                            dto.PurchaseDispatch_VatRate = paramVal;
                            break;
                        case "Kdv":
                            dto.PurchaseDispatch_Vat = paramVal;
                            break;
                        case "Ondalik":
                            dto.PurchaseDispatch_Decimal = paramVal;
                            break;
                        case "OndalikFiyat":
                            dto.PurchaseDispatch_DecimalPrice = paramVal;
                            break;
                        case "GenelToplamOndalik":
                            dto.PurchaseDispatch_TotalDecimal = paramVal;
                            break;
                        case "CariyeIslensin":
                            dto.PurchaseDispatch_PostToCustomer = ToBool(paramVal);
                            break;
                        case "StokHareketineIslensin":
                            dto.PurchaseDispatch_PostToStock = ToBool(paramVal);
                            break;
                        case "KumuleEt":
                            dto.PurchaseDispatch_AccumulateStock = ToBool(paramVal);
                            break;
                        case "CariSonFiyatKdvDahil":
                            dto.PurchaseDispatch_LastCustomerPriceVatIncluded = ToBool(paramVal);
                            break;
                    }
                    break;

                // AlinanSiparis rows fill the PurchaseOrder_ fields. On top of the common keys
                // they carry two group codes, a list font and the
                // FaturalandirilanSiparisKitlenmesin flag.
                case "AlinanSiparis":
                    switch (paramKey)
                    {
                        case "StokFiyatDegisimiYapilmasin":
                            dto.PurchaseOrder_DisableStockPriceChange = ToBool(paramVal);
                            break;
                        case "KdvOrani":
                            dto.PurchaseOrder_VatRate = paramVal;
                            break;
                        case "Kdv":
                            dto.PurchaseOrder_Vat = paramVal;
                            break;
                        case "Ondalik":
                            dto.PurchaseOrder_Decimal = paramVal;
                            break;
                        case "OndalikFiyat":
                            dto.PurchaseOrder_DecimalPrice = paramVal;
                            break;
                        case "GenelToplamOndalik":
                            dto.PurchaseOrder_TotalDecimal = paramVal;
                            break;
                        case "CariyeIslensin":
                            dto.PurchaseOrder_PostToCustomer = ToBool(paramVal);
                            break;
                        case "StokHareketineIslensin":
                            dto.PurchaseOrder_PostToStock = ToBool(paramVal);
                            break;
                        case "KumuleEt":
                            dto.PurchaseOrder_AccumulateStock = ToBool(paramVal);
                            break;
                        case "GrupKod1":
                            dto.PurchaseOrder_GroupCode1 = paramVal;
                            break;
                        case "GrupKod2":
                            dto.PurchaseOrder_GroupCode2 = paramVal;
                            break;
                        case "FaturalandirilanSiparisKitlenmesin":
                            dto.PurchaseOrder_DoNotLockInvoicedOrder = ToBool(paramVal);
                            break;
                        case "ListeYaziFontu":
                            dto.PurchaseOrder_ListFont = paramVal;
                            break;
                        case "CariSonFiyatKdvDahil":
                            dto.PurchaseOrder_LastCustomerPriceVatIncluded = ToBool(paramVal);
                            break;
                    }
                    break;

                // VerilenSiparis rows fill the SalesOrder_ fields with the common keys plus two
                // group codes.
                case "VerilenSiparis":
                    switch (paramKey)
                    {
                        case "StokFiyatDegisimiYapilmasin":
                            dto.SalesOrder_DisableStockPriceChange = ToBool(paramVal);
                            break;
                        case "KdvOrani":
                            dto.SalesOrder_VatRate = paramVal;
                            break;
                        case "Kdv":
                            dto.SalesOrder_Vat = paramVal;
                            break;
                        case "Ondalik":
                            dto.SalesOrder_Decimal = paramVal;
                            break;
                        case "OndalikFiyat":
                            dto.SalesOrder_DecimalPrice = paramVal;
                            break;
                        case "GenelToplamOndalik":
                            dto.SalesOrder_TotalDecimal = paramVal;
                            break;
                        case "CariyeIslensin":
                            dto.SalesOrder_PostToCustomer = ToBool(paramVal);
                            break;
                        case "StokHareketineIslensin":
                            dto.SalesOrder_PostToStock = ToBool(paramVal);
                            break;
                        case "KumuleEt":
                            dto.SalesOrder_AccumulateStock = ToBool(paramVal);
                            break;
                        case "GrupKod1":
                            dto.SalesOrder_GroupCode1 = paramVal;
                            break;
                        case "GrupKod2":
                            dto.SalesOrder_GroupCode2 = paramVal;
                            break;
                        case "CariSonFiyatKdvDahil":
                            dto.SalesOrder_LastCustomerPriceVatIncluded = ToBool(paramVal);
                            break;
                    }
                    break;

                // Two module names share one branch, so MasrafFaturasi and Masraf rows write the
                // same three fields. If both carry OndalikFiyat, the row read last wins.
                case "MasrafFaturasi":
                case "Masraf":
                    switch (paramKey)
                    {
                        case "OndalikFiyat":
                            dto.Expense_DecimalPrice = paramVal;
                            break;
                        case "OndalikMiktar":
                            dto.Expense_DecimalQuantity = paramVal;
                            break;
                        case "MasrafFaturasiKdv":
                            dto.ExpenseInvoice_Vat = paramVal;
                            break;
                    }
                    break;
            }

            return list;
        }

        // 9) Kasa
        private List<CashModuleSettingsDto> LoadKasa(
            List<CashModuleSettingsDto> list,
            string modul,
            string paramKey,
            string paramVal)
        {
            // Used only by the DevirHareketlerindeDuzeltmeYapilsin key below.
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<CashModuleSettingsDto>
                {
                    new CashModuleSettingsDto()
                };
            }

            var dto = list[0];

            // KasaHareketi and Kasa both accept Ondalik and OndalikFiyat but write separate
            // fields. Rows of any other module only trigger the list creation.
            if (modul == "KasaHareketi")
            {
                switch (paramKey)
                {
                    case "DevirHareketlerindeDuzeltmeYapilsin":
                        dto.CashTransaction_AdjustOpeningTransactions = ToBool(paramVal);
                        break;
                    case "Ondalik":
                        dto.CashTransaction_Decimal = paramVal;
                        break;
                    case "OndalikFiyat":
                        dto.CashTransaction_DecimalPrice = paramVal;
                        break;
                }
            }
            else if (modul == "Kasa")
            {
                switch (paramKey)
                {
                    case "VarsayilanKasa":
                        // The default cash desk is kept as the raw parameter text.
                        dto.Cash_DefaultCash = paramVal;
                        break;
                    case "Ondalik":
                        dto.Cash_Decimal = paramVal;
                        break;
                    case "OndalikFiyat":
                        dto.Cash_DecimalPrice = paramVal;
                        break;
                }
            }

            return list;
        }

        // 10) Depo
        private List<WarehouseSettingsDto> LoadDepo(
            List<WarehouseSettingsDto> list,
            string modul,
            string paramKey,
            string paramVal,
            ZensaRo.Application.Services.UserPermissionService userPermission)
        {
            if (list == null || list.Count == 0)
            {
                list = new List<WarehouseSettingsDto>
                {
                    new WarehouseSettingsDto()
                };
            }

            var dto = list[0];

            // The licence is checked on each call. With Lisans null or Depo off, the list still
            // gets its DTO but no field is ever set. Only DepoTransferi rows are read, and every
            // value, flag-like ones included, stays raw text rather than going through an "E"
            // test.
            if (userPermission.UserPermissions.Lisans != null &&
                userPermission.UserPermissions.Lisans.Depo)
            {
                if (modul == "DepoTransferi")
                {
                    switch (paramKey)
                    {
                        case "Ondalik":
                            dto.DecimalPlaces = paramVal;
                            break;
                        case "StokFiyatDegisimiYapilmasin":
                            dto.DisableStockPriceChange = paramVal;
                            break;
                        case "KdvOrani":
                            dto.VatRate = paramVal;
                            break;
                        case "Kdv":
                            dto.Vat = paramVal;
                            break;
                        case "KumuleEt":
                            dto.Cumulative = paramVal;
                            break;
                        case "ListeYaziFontu":
                            dto.ListFont = paramVal;
                            break;
                        case "OndalikFiyat":
                            dto.PriceDecimalPlaces = paramVal;
                            break;
                    }
                }
            }

            return list;
        }

        // 11) Taksit
        private List<InstallmentSettingsDto> LoadTaksit(
            List<InstallmentSettingsDto> list,
            string modul,
            string paramKey,
            string paramVal)
        {
            if (list == null || list.Count == 0)
            {
                list = new List<InstallmentSettingsDto>
                {
                    new InstallmentSettingsDto()
                };
            }

            var dto = list[0];

            // Only Taksit rows are read, for three keys, all kept as text. The interest rate and
            // day are not parsed, so their format is left to the client.
            if (modul == "Taksit")
            {
                switch (paramKey)
                {
                    case "TaksitFaizOrani":
                        dto.InstallmentInterestRate = paramVal;
                        break;
                    case "TaksitFaizHesaplamaGunu":
                        dto.InstallmentInterestDay = paramVal;
                        break;
                    case "AvukatIslemiSonrasiCariKilitlensin":
                        dto.LockCustomerAfterAttorneyProcess = paramVal;
                        break;
                }
            }

            return list;
        }

        // 12) Servis
        private List<ServiceSettingsDto> LoadServis(
            List<ServiceSettingsDto> list,
            string paramKey,
            string paramVal)
        {
            if (list == null || list.Count == 0)
            {
                list = new List<ServiceSettingsDto>
                {
                    new ServiceSettingsDto()
                };
            }

            var dto = list[0];
            // Called only for Servis rows under the licence, so the module is not checked again
            // here. All eleven keys stay text, including ones that other sections turn into bools.
            switch (paramKey)
            {
                case "VarsayilanUrunMarkasi":
                    dto.DefaultProductBrand = paramVal;
                    break;
                case "VarsayilanFisDurumu":
                    dto.DefaultReceiptStatus = paramVal;
                    break;
                case "CariyeIslensin":
                    dto.PostToCustomer = paramVal;
                    break;
                case "StokHareketineIslensin":
                    dto.PostToStockMovement = paramVal;
                    break;
                case "KdvOrani":
                    dto.VatRate = paramVal;
                    break;
                case "Kdv":
                    dto.VatStatus = paramVal;
                    break;
                case "StokFiyatDegisimiYapilmasin":
                    dto.DisableStockPriceChange = paramVal;
                    break;
                case "Ondalik":
                    dto.DecimalCount = paramVal;
                    break;
                case "OndalikFiyat":
                    dto.DecimalPriceCount = paramVal;
                    break;
                case "OtomatikUrunBilgisiniCariKartaAktar":
                    dto.AutoTransferProductInfoToCustomerCard = paramVal;
                    break;
                case "KalemEklemedenKayitYapilsin":
                    dto.AllowSaveWithoutItem = paramVal;
                    break;
            }

            return list;
        }

        // 13) Randevu
        private List<AppointmentSettingsDto> LoadRandevu(
            List<AppointmentSettingsDto> list,
            string paramKey,
            string paramVal)
        {
            if (list == null || list.Count == 0)
            {
                list = new List<AppointmentSettingsDto>
                {
                    new AppointmentSettingsDto()
                };
            }

            var dto = list[0];
            // Nine keys, all kept as text. Several share names with the Servis keys, but they go
            // into the appointment DTO because Handle calls this method only for Randevu rows.
            switch (paramKey)
            {
                case "VarsayilanUrunMarkasi":
                    dto.DefaultProductBrand = paramVal;
                    break;
                case "VarsayilanFisDurumu":
                    dto.DefaultReceiptStatus = paramVal;
                    break;
                case "VarsayilanFisDurumuListesi":
                    dto.DefaultReceiptStatusList = paramVal;
                    break;
                case "KdvOrani":
                    dto.VatRate = paramVal;
                    break;
                case "Kdv":
                    dto.VatStatus = paramVal;
                    break;
                case "StokFiyatDegisimiYapilmasin":
                    dto.DisableStockPriceChange = paramVal;
                    break;
                case "VarsayilanRandevuTarihi":
                    dto.UseDefaultAppointmentDate = paramVal;
                    break;
                case "Ondalik":
                    dto.DecimalCount = paramVal;
                    break;
                case "OndalikFiyat":
                    dto.DecimalPriceCount = paramVal;
                    break;
            }

            return list;
        }

        // 14) Doviz
        private List<ZensaRo.Domain.Entities.Settings.CurrencySettingsDto> LoadDoviz(
            List<ZensaRo.Domain.Entities.Settings.CurrencySettingsDto> list,
            string modul,
            string paramKey,
            string paramVal)
        {
            // Used only for SabitKurKullan.
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                // The Domain settings type is named in full, the same type the list parameter and
                // the return value use.
                list = new List<ZensaRo.Domain.Entities.Settings.CurrencySettingsDto>
                {
                    new ZensaRo.Domain.Entities.Settings.CurrencySettingsDto()
                };
            }

            var dto = list[0];

            // Apart from the Doviz module, only the DovizKuru key is read, and the row's module
            // picks the target field. Example: (Talep, DovizKuru, "1") sets DemandRate to "1".
            // Rates stay text; SabitKurKullan under Doviz is the one flag.
            switch (modul)
            {
                case "AlisFaturasi":
                    if (paramKey == "DovizKuru") dto.PurchaseInvoiceRate = paramVal;
                    break;
                case "AlisIrsaliyesi":
                    if (paramKey == "DovizKuru") dto.PurchaseDispatchRate = paramVal;
                    break;
                case "SatisIrsaliyesi":
                    if (paramKey == "DovizKuru") dto.SalesDispatchRate = paramVal;
                    break;
                case "AlinanSiparis":
                    if (paramKey == "DovizKuru") dto.ReceivedOrderRate = paramVal;
                    break;
                case "VerilenSiparis":
                    if (paramKey == "DovizKuru") dto.GivenOrderRate = paramVal;
                    break;
                case "Talep":
                    if (paramKey == "DovizKuru") dto.DemandRate = paramVal;
                    break;
                case "Teklif":
                    if (paramKey == "DovizKuru") dto.OfferRate = paramVal;
                    break;
                case "Doviz":
                    if (paramKey == "SabitKurKullan")
                        dto.UseFixedRate = ToBool(paramVal);
                    break;
            }

            return list;
        }

        // 15) AmbarGC
        private List<InventoryInboundOutboundSettingsDto> LoadAmbarGC(
            List<InventoryInboundOutboundSettingsDto> list,
            string modul,
            string paramKey,
            string paramVal)
        {
            // Used for the three flag keys in each branch.
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<InventoryInboundOutboundSettingsDto>
                {
                    new InventoryInboundOutboundSettingsDto()
                };
            }

            var dto = list[0];
            // Inbound and outbound rows write mirrored Inbound and Outbound fields from the same
            // ten keys. KumuleEt, StokFiyatDegisimiYapilmasin and StokHareketineIslensin become
            // bools; the rest stay text.
            switch (modul)
            {
                case "AmbarGiris":
                    switch (paramKey)
                    {
                        case "KumuleEt":
                            dto.InboundAccumulate = ToBool(paramVal);
                            break;
                        case "StokFiyatDegisimiYapilmasin":
                            dto.InboundDisablePriceChange = ToBool(paramVal);
                            break;
                        case "KdvOrani":
                            dto.InboundVatRate = paramVal;
                            break;
                        case "Kdv":
                            dto.InboundVat = paramVal;
                            break;
                        case "Ondalik":
                            dto.InboundDecimal = paramVal;
                            break;
                        case "OndalikFiyat":
                            dto.InboundDecimalPrice = paramVal;
                            break;
                        case "GenelToplamOndalik":
                            dto.InboundTotalDecimal = paramVal;
                            break;
                        case "StokHareketineIslensin":
                            dto.InboundPostToStockMovement = ToBool(paramVal);
                            break;
                        case "VarsayilanCari":
                            dto.InboundDefaultCustomer = paramVal;
                            break;
                        case "ListeYaziFontu":
                            dto.InboundListFont = paramVal;
                            break;
                    }
                    break;

                case "AmbarCikis":
                    switch (paramKey)
                    {
                        case "KumuleEt":
                            dto.OutboundAccumulate = ToBool(paramVal);
                            break;
                        case "StokFiyatDegisimiYapilmasin":
                            dto.OutboundDisablePriceChange = ToBool(paramVal);
                            break;
                        case "KdvOrani":
                            dto.OutboundVatRate = paramVal;
                            break;
                        case "Kdv":
                            dto.OutboundVat = paramVal;
                            break;
                        case "Ondalik":
                            dto.OutboundDecimal = paramVal;
                            break;
                        case "OndalikFiyat":
                            dto.OutboundDecimalPrice = paramVal;
                            break;
                        case "GenelToplamOndalik":
                            dto.OutboundTotalDecimal = paramVal;
                            break;
                        case "StokHareketineIslensin":
                            dto.OutboundPostToStockMovement = ToBool(paramVal);
                            break;
                        case "VarsayilanCari":
                            dto.OutboundDefaultCustomer = paramVal;
                            break;
                        case "ListeYaziFontu":
                            dto.OutboundListFont = paramVal;
                            break;
                    }
                    break;
            }

            return list;
        }

        // 16) Talep & Teklif
        private List<DemandAndQuotationSettingsDto> LoadTalepTeklif(
            List<DemandAndQuotationSettingsDto> list,
            string modul,
            string paramKey,
            string paramVal)
        {
            // Used only for KumuleEt and StokFiyatDegisimiYapilmasin.
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<DemandAndQuotationSettingsDto>
                {
                    new DemandAndQuotationSettingsDto()
                };
            }

            var dto = list[0];

            // Talep and Teklif mirror each other with eleven keys. CariSonFiyatKdvDahil stays text
            // here, while LoadFatura turns the same key into a bool.
            switch (modul)
            {
                case "Talep":
                    switch (paramKey)
                    {
                        case "AltSatiraGecildigindeKonumlan":
                            dto.Demand_MoveToNextRow = paramVal;
                            break;
                        case "KumuleEt":
                            dto.Demand_CumulateStocks = ToBool(paramVal);
                            break;
                        case "StokFiyatDegisimiYapilmasin":
                            dto.Demand_DisablePriceChange = ToBool(paramVal);
                            break;
                        case "KdvOrani":
                            dto.Demand_VatRate = paramVal;
                            break;
                        case "Kdv":
                            dto.Demand_Vat = paramVal;
                            break;
                        case "Ondalik":
                            dto.Demand_Decimal = paramVal;
                            break;
                        case "OndalikFiyat":
                            dto.Demand_DecimalPrice = paramVal;
                            break;
                        case "GenelToplamOndalik":
                            dto.Demand_TotalDecimal = paramVal;
                            break;
                        case "VarsayilanCari":
                            dto.Demand_DefaultCustomer = paramVal;
                            break;
                        case "ListeYaziFontu":
                            dto.Demand_ListFont = paramVal;
                            break;
                        case "CariSonFiyatKdvDahil":
                            dto.Demand_LastPriceVatIncluded = paramVal;
                            break;
                    }
                    break;

                case "Teklif":
                    switch (paramKey)
                    {
                        case "AltSatiraGecildigindeKonumlan":
                            dto.Quotation_MoveToNextRow = paramVal;
                            break;
                        case "KumuleEt":
                            dto.Quotation_CumulateStocks = ToBool(paramVal);
                            break;
                        case "StokFiyatDegisimiYapilmasin":
                            dto.Quotation_DisablePriceChange = ToBool(paramVal);
                            break;
                        case "KdvOrani":
                            dto.Quotation_VatRate = paramVal;
                            break;
                        case "Kdv":
                            dto.Quotation_Vat = paramVal;
                            break;
                        case "Ondalik":
                            dto.Quotation_Decimal = paramVal;
                            break;
                        case "OndalikFiyat":
                            dto.Quotation_DecimalPrice = paramVal;
                            break;
                        case "GenelToplamOndalik":
                            dto.Quotation_TotalDecimal = paramVal;
                            break;
                        case "VarsayilanCari":
                            dto.Quotation_DefaultCustomer = paramVal;
                            break;
                        case "ListeYaziFontu":
                            dto.Quotation_ListFont = paramVal;
                            break;
                        case "CariSonFiyatKdvDahil":
                            dto.Quotation_LastPriceVatIncluded = paramVal;
                            break;
                    }
                    break;
            }

            return list;
        }

        // 17) Uyarilar
        private List<AlertsSettingsDto> LoadUyarilar(
            List<AlertsSettingsDto> list,
            string modul,
            string paramKey,
            string paramVal)
        {
            bool ToBool(string v) => v == "E";
            // Unlike Convert.ToInt32 elsewhere, this never throws: blank or non-numeric text gives
            // 0, so a bad group-code row cannot fail the request. Example: "abc" gives 0 and "12"
            // gives 12.
            int ToInt(string v) => int.TryParse(v, out var x) ? x : 0;

            if (list == null || list.Count == 0)
            {
                list = new List<AlertsSettingsDto>
                {
                    new AlertsSettingsDto()
                };
            }

            var dto = list[0];

            // Two alert modules. UyariAlinanSiparis has a startup flag, a time value and two
            // integer group codes; UyariCekSenet has a reminder period and a user list, both kept
            // as text.
            switch (modul)
            {
                case "UyariAlinanSiparis":
                    switch (paramKey)
                    {
                        case "ProgramGirisindeUyar":
                            dto.ReceivedOrder_WarnAtStartup = ToBool(paramVal);
                            break;
                        case "Saat":
                            // The time is kept as raw text, not parsed.
                            dto.ReceivedOrder_Time = paramVal;
                            break;
                        case "GrupKodu1":
                            dto.ReceivedOrder_GroupCode1 = ToInt(paramVal);
                            break;
                        case "GrupKodu2":
                            dto.ReceivedOrder_GroupCode2 = ToInt(paramVal);
                            break;
                    }
                    break;

                case "UyariCekSenet":
                    switch (paramKey)
                    {
                        case "HatirlatmaSuresi":
                            dto.CheckNote_ReminderPeriod = paramVal;
                            break;
                        case "HatirlatilacakKullanicilar":
                            // The users to remind are stored as one raw string, with no splitting
                            // here.
                            dto.CheckNote_ReminderUsers = paramVal;
                            break;
                    }
                    break;
            }

            return list;
        }

        // 18) EFatura
        private List<EInvoiceSettingsDto> LoadEFatura(
            List<EInvoiceSettingsDto> list,
            string paramKey,
            string paramVal)
        {
            bool ToBool(string val) => val == "E";

            if (list == null || list.Count == 0)
            {
                list = new List<EInvoiceSettingsDto>
                {
                    new EInvoiceSettingsDto()
                };
            }

            var dto = list[0];
            // This method gets no module argument, so its keys match by name alone; for example,
            // an E-FaturaKullan row from any module sets UseEInvoice. Handle reads UseEInvoice and
            // UseInteractive afterwards to set the three e-invoice visibility flags.
            switch (paramKey)
            {
                case "E-FaturaKullan":
                    dto.UseEInvoice = ToBool(paramVal);
                    break;
                case "InteraktifKullan":
                    dto.UseInteractive = ToBool(paramVal);
                    break;
                case "E-IrsaliyeKullan":
                    dto.UseEDispatch = ToBool(paramVal);
                    break;
                case "E-AdisyonKullan":
                    dto.UseEOrderSlip = ToBool(paramVal);
                    break;
                case "GonderilmisEBelgeDuzenlemeYapilsin":
                    dto.AllowEditSentDocument = ToBool(paramVal);
                    break;
            }

            return list;
        }

        // 19) AltSatiraGecildiginde
        private List<MoveToNextRowSettingsDto> LoadAltSatiraGecildiginde(
            List<MoveToNextRowSettingsDto> list,
            string modul,
            string paramKey,
            string paramVal)
        {
            if (list == null || list.Count == 0)
            {
                list = new List<MoveToNextRowSettingsDto>
                {
                    new MoveToNextRowSettingsDto()
                };
            }

            var dto = list[0];
            // The key is tested first and the module second, and four modules collect into one
            // DTO. Example: (VerilenSiparis, AltSatiraGecildigindeKonumlan, "1") sets GivenOrder
            // to "1". The same key under Talep, Teklif, AlisFaturasi or SatisFaturasi is picked up
            // by those sections' own methods instead.
            if (paramKey == "AltSatiraGecildigindeKonumlan")
            {
                switch (modul)
                {
                    case "AlinanSiparis":
                        dto.ReceivedOrder = paramVal;
                        break;
                    case "VerilenSiparis":
                        dto.GivenOrder = paramVal;
                        break;
                    case "AlisIrsaliyesi":
                        dto.PurchaseDispatch = paramVal;
                        break;
                    case "SatisIrsaliyesi":
                        dto.SalesDispatch = paramVal;
                        break;
                }
            }

            // Returned even when nothing matched, so the caller's reference keeps pointing at the
            // list holding the DTO created above.
            return list;
        }

        #endregion
    }
}
