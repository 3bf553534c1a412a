/*
 * Handles a MediatR request to register a document of one of several invoice-like types by running
 * a fixed chain of gates before a database transaction. It first checks the caller's permission
 * flags for the document type and record action, then an optional same-day rule. It then loads
 * three groups of settings through one stored procedure (stock, general, and the document type's
 * own), and some of these overwrite fields on the request. Next it checks currency, customer
 * choice, customer lock and line items, and reads the customer's general details. Every exception
 * thrown on the way is caught at the end and returned as a failed Response, so callers always get
 * a Response back.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Extensions;
using ZensaRo.Application.Features.Invoice.InvoiceRegistrationProcessing;
// InvoiceRegistrationProcessingRequest - same namespace
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Entities.General;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using System.Linq.Expressions;

namespace ZensaRo.Application.Features.Invoice.InvoiceRegistrationProcessing
{
    /// <summary>
    /// MediatR routes each InvoiceRegistrationProcessingRequest here. The reply is always a
    /// Response wrapper: failures come back through Response.Fail, either returned early or
    /// produced by the catch block at the end of Handle.
    /// </summary>
    public partial class InvoiceRegistrationProcessingRequestHandler : IRequestHandler<InvoiceRegistrationProcessingRequest, Response<InvoiceRegistrationProcessingResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Both this field and _permission are UserPermissionService instances. The per-document
        /// permission switch reads _permission, and the same-day editing rule reads this one.
        /// </summary>
        private readonly UserPermissionService _userPermissionService;
        private readonly IInvoiceRepository _invoiceRepository;
        private readonly UserPermissionService _permission;
        private readonly IStockRepository _stockRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly ICustomerRepository _customerRepository;
        // State that the checks in Handle prepare for the save in KaydetAsync (the other part of this class).
        private IStoredProcedureRepository _faturaDal => _storedProcedureRepository;
        private Models.Authority.Dtos.UserPermissionDto _userPermissions => _permission.UserPermissions;
        private string? _UserName, _branchId;
        private GenelParametre _parametrestok;
        private IDGenelParametreler _parametre;
        private FaturaParametre _faturaParametre;
        private StoredProcedureResult<CariGenelBilgileriGetir> resultcustomer;
        private string txtGibPostaKutusu = "", txtGibBelgeTipi = "";
        /// <summary>
        /// All dependencies come in through constructor injection and are only stored here. Nothing
        /// is loaded until Handle runs.
        /// </summary>
        public InvoiceRegistrationProcessingRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permissionService, IInvoiceRepository invoiceRepository, UserPermissionService permission, IStockRepository stockRepository, IHttpContextAccessor contextAccessor, ICustomerRepository customerRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _userPermissionService = permissionService;
            _invoiceRepository = invoiceRepository;
            _permission = permission;
            _stockRepository = stockRepository;
            _contextAccessor = contextAccessor;
            _customerRepository = customerRepository;
        }

        /// <summary>
        /// The order of steps matters. Permissions are checked first, then the same-day rule, then
        /// settings are loaded, and only then is the request validated. Settings loaded here can
        /// overwrite request fields such as CurrenyId and EDocuments before the currency check
        /// reads them.
        /// </summary>
        public async Task<Response<InvoiceRegistrationProcessingResponse>> Handle(InvoiceRegistrationProcessingRequest request, CancellationToken cancellationToken)
        {
            try
            {
                #region Yetki Contol

                // Fatura acts as a master switch and is checked for every document type, before
                // the type-specific flags. A user without it is refused even if the specific
                // type's flag is set.
                if (_permission.UserPermissions.Fatura == false)

                    throw new ForbiddenException();

                // There is no default case. A fatIslem value with no case below passes with only
                // the Fatura check above.
                switch (request.fatIslem)
                {
                    case Enums.InvoiceOperation.SatisFaturasi:
                        if (_permission.UserPermissions.SatisFaturasi == false)
                            throw new ForbiddenException();
                        // Ekle, Tanimla and Duzelt all need the type's Kaydet right, and Sil needs
                        // the type's Sil right. Any other islem value needs only the base right
                        // checked just above. For example, Duzelt on a SatisFaturasi needs Fatura,
                        // SatisFaturasi and SatisFaturasiKaydet.
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.SatisFaturasiKaydet == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.SatisFaturasiSil == false)
                                throw new ForbiddenException();
                        }
                        break;
                    // Same three-level check as the sales invoice case, using the Alis flags.
                    case Enums.InvoiceOperation.AlisFaturasi:
                        if (_permission.UserPermissions.AlisFaturasi == false)
                            throw new ForbiddenException();
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.AlisFaturasiKaydet == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.AlisFaturasiSil == false)
                                throw new ForbiddenException();
                        }
                        break;
                    // Same pattern, using the SatisIrsaliyesi flags.
                    case Enums.InvoiceOperation.SatisIrsaliyesi:
                        if (_permission.UserPermissions.SatisIrsaliyesi == false)
                            throw new ForbiddenException();
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.SatisIrsaliyesiKaydet == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.SatisIrsaliyesiSil == false)
                                throw new ForbiddenException();
                        }
                        break;
                    // Same pattern, using the AlisIrsaliyesi flags.
                    case Enums.InvoiceOperation.AlisIrsaliyesi:
                        if (_permission.UserPermissions.AlisIrsaliyesi == false)
                            throw new ForbiddenException();
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.AlisIrsaliyesiKaydet == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.AlisIrsaliyesiSil == false)
                                throw new ForbiddenException();
                        }
                        break;
                    // AlinanSiparis and VerilenSiparis share the same three Siparis flags. A user
                    // allowed one order type is allowed the other.
                    case Enums.InvoiceOperation.AlinanSiparis:
                        if (_permission.UserPermissions.Siparis == false)
                            throw new ForbiddenException();
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.SiparisKaydet == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.SiparisSil == false)
                                throw new ForbiddenException();
                        }
                        break;
                    case Enums.InvoiceOperation.VerilenSiparis:
                        if (_permission.UserPermissions.Siparis == false)
                            throw new ForbiddenException();
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.SiparisKaydet == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.SiparisSil == false)
                                throw new ForbiddenException();
                        }
                        break;
                    // Talep has a single flag, and it is checked for every action. A user holding
                    // Talep may save and delete as well.
                    case Enums.InvoiceOperation.Talep:
                        if (_permission.UserPermissions.Talep == false)
                            throw new ForbiddenException();
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.Talep == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.Talep == false)
                                throw new ForbiddenException();
                        }
                        break;
                    // Teklif also uses one flag for every action, like Talep above.
                    case Enums.InvoiceOperation.Teklif:
                        if (_permission.UserPermissions.Teklif == false)
                            throw new ForbiddenException();
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.Teklif == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.Teklif == false)
                                throw new ForbiddenException();
                        }
                        break;
                    // AmbarCikis and AmbarGiris share the single AmbarGirisCikis flag for the base
                    // check and for every action.
                    case Enums.InvoiceOperation.AmbarCikis:
                        if (_permission.UserPermissions.AmbarGirisCikis == false)
                            throw new ForbiddenException();
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.AmbarGirisCikis == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.AmbarGirisCikis == false)
                                throw new ForbiddenException();
                        }
                        break;
                    case Enums.InvoiceOperation.AmbarGiris:
                        if (_permission.UserPermissions.AmbarGirisCikis == false)
                            throw new ForbiddenException();
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.AmbarGirisCikis == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.AmbarGirisCikis == false)
                                throw new ForbiddenException();
                        }
                        break;
                    // Expense documents follow the three-level pattern with MasrafFisi,
                    // MasrafFisiKaydet and MasrafFisiSil.
                    case Enums.InvoiceOperation.Masraf:
                        if (_permission.UserPermissions.MasrafFisi == false)
                            throw new ForbiddenException();
                        if (request.islem == Enums.RecordOperation.Ekle || request.islem == Enums.RecordOperation.Tanimla || request.islem == Enums.RecordOperation.Duzelt)
                        {
                            if (_permission.UserPermissions.MasrafFisiKaydet == false)
                                throw new ForbiddenException();
                        }
                        else if (request.islem == Enums.RecordOperation.Sil)
                        {
                            if (_permission.UserPermissions.MasrafFisiSil == false)
                                throw new ForbiddenException();
                        }
                        break;
                }
                #endregion

                // Identity values come from the current HTTP request's user through extension
                // methods. The null-forgiving operator only silences the compiler warning. If
                // there is no HttpContext, the access throws, and the catch block turns that into
                // a failed Response.
                _UserName = _contextAccessor!.HttpContext.User.GetUserName();
                var userIdValue = _contextAccessor.HttpContext.User.GetUserIdValue();
                var _FullName = _contextAccessor.HttpContext.User.GetFullName();
                _branchId = _contextAccessor.HttpContext.User.GetBranchId();

                // When IslemDuzenleme is set, only documents dated on the current day are
                // accepted. The result is returned as a Fail, not thrown.
                if (_userPermissionService.UserPermissions.IslemDuzenleme)
                {
                    // Formatting to yyyy-MM-dd and parsing back removes the time of day, so only
                    // the calendar day is compared. A request dated 23:59 on the previous day
                    // fails, while one dated any time today passes.
                    var _date = Convert.ToDateTime(request.Date.ToString("yyyy-MM-dd"));
                    var _tarih = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                    if (_date != _tarih)
                        return Response<InvoiceRegistrationProcessingResponse>.Fail(["Çalışma Günü Dışındaki Kayıtları Düzenleme Yetkiniz Yok ..."]);
                }

                #region Tablodan Kayıt Varmı Kontrol Ediliyor
                // Stock-module settings come from p_StokParametreleri with Modul set to Stok. The
                // same procedure is called twice more below for Genel and for the document type.
                // Each call returns rows with a name and a value.
                var _parameterstok = new Dictionary<string, object>{
                     { "Modul", "Stok" },
                    };
                var resultStok = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", _parameterstok);
                GenelParametre parametrestok = _parametrestok = new();
                // Settings whose value is null or empty are skipped, so those properties keep
                // their defaults from new(). Names not listed in the switch are ignored.
                foreach (Parametre item in resultStok.Data)
                {
                    var deger = item.Deger?.ToString();

                    if (!string.IsNullOrEmpty(deger))
                    {
                        switch (item.ParametreAdi)
                        {
                            case "OndalikFiyat":
                                parametrestok.Ondalik = deger ?? "2";
                                break;
                            case "StokKodunuOtomatikVer":
                                // Convert.ToChar on a string requires exactly one character. A
                                // value such as "EH" throws FormatException, which the catch block
                                // turns into a failed Response. This property keeps the character
                                // itself rather than a bool.
                                parametrestok.StokKodunuOtomatikVer = Convert.ToChar(deger);
                                break;
                            case "Varsayilan_EksiBakiyedeDurdur":
                                // These flags are true only when the one-character value is
                                // exactly 'E'. Any other single character, including a lowercase
                                // 'e', gives false.
                                parametrestok.Varsayilan_EksiBakiyedeDurdur = Convert.ToChar(deger) == 'E';
                                break;
                            case "Varsayilan_EksiBakiyeUyarisi":
                                parametrestok.Varsayilan_EksiBakiyeUyarisi = Convert.ToChar(deger) == 'E';
                                break;
                            case "Varsayilan_LimitAsimindaDurdur":
                                parametrestok.Varsayilan_LimitAsimindaDurdur = Convert.ToChar(deger) == 'E';
                                break;
                            case "Varsayilan_LimitAsimindaUyar":
                                parametrestok.Varsayilan_LimitAsimindaUyar = Convert.ToChar(deger) == 'E';
                                break;
                            case "VarsayilanOlcuBirimi":
                                parametrestok.Varsayilan_OlcuBirimi = deger;
                                break;
                            case "BarkoduOtomatikVer":
                                parametrestok.BarkodKodunuOtomatikVer = Convert.ToChar(deger) == 'E';
                                break;
                            case "SeriTakibi":
                                parametrestok.SeriTakibi = Convert.ToChar(deger) == 'E';
                                break;
                            case "VarsayilanKdvOrani":
                                parametrestok.VarsayilanKdvOrani = deger;
                                break;
                            case "DepoKullan":
                                parametrestok.DepoKullan = Convert.ToChar(deger) == 'E';
                                break;
                        }
                    }
                }
                // General settings use the same procedure with Modul set to Genel. Only
                // DovizKullan among these is read again later in this method.
                Dictionary<string, object> _parameter = new Dictionary<string, object>{
                 { "Modul", "Genel" },
                };
                var result = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", _parameter);
                IDGenelParametreler parametre = _parametre = new();
                foreach (Parametre item in result.Data)
                {
                    var deger = item.Deger?.ToString();

                    if (!string.IsNullOrEmpty(deger))
                    {
                        switch (item.ParametreAdi)
                        {
                            case "RehberdeFiyatGoster":
                                // Unlike the stock settings, general flags compare the whole
                                // string with "E", so no length check can throw here. "E" gives
                                // true, while "Evet" or "e" give false.
                                parametre.StokRehberdeFiyatGoster = deger == "E";
                                break;
                            case "PlasiyerUygulamasi":
                                parametre.PlasiyerUygulamasi = deger == "E";
                                break;
                            case "DovizKullan":
                                parametre.DovizKullan = deger == "E";
                                break;
                            case "DovizHareketineIsle":
                                parametre.DovizHareketineIsle = deger == "E";
                                break;
                            case "AnlikAramaCari":
                                parametre.AnlikAramaCari = deger == "E";
                                break;
                            case "AnlikAramaStok":
                                parametre.AnlikAramaStok = deger == "E";
                                break;
                            case "RenkIrsaliye":
                                parametre.RenkIrsaliye = deger;
                                break;
                            case "RenkFatura":
                                parametre.RenkFatura = deger;
                                break;
                            case "RenkSiparis":
                                parametre.RenkSiparis = deger;
                                break;
                            case "RenkTalepTeklif":
                                parametre.RenkTalep = deger;
                                break;
                            case "RenkIade":
                                parametre.RenkIade = deger;
                                break;
                            case "RenkKonsinye":
                                parametre.RenkKonsinye = deger;
                                break;
                            case "RenkProforma":
                                parametre.RenkProforma = deger;
                                break;
                            case "RenkHizliSatis":
                                parametre.RenkHizliSatis = deger;
                                break;
                            case "RenkRestaurant":
                                parametre.RenkRestaurant = deger;
                                break;
                            case "IkinciVeritabanı":
                                parametre.IkinciVeritabani = deger;
                                break;
                            case "EFaturaKullan":
                                parametre.EFaturaKullan = deger == "E";
                                break;
                            case "InteraktifKullan":
                                parametre.InteraktifKullan = deger == "E";
                                break;
                            case "EIrsaliyeKullan":
                                parametre.EIrsaliyeKullan = deger == "E";
                                break;
                            case "EAdisyonKullan":
                                parametre.EAdisyonKullan = deger == "E";
                                break;
                            case "EFaturaOtomatikGirisYap":
                                parametre.EFaturaOtomatikGirisYap = deger == "E";
                                break;
                        }
                    }
                }

                // The document type itself is the module key, so each type reads its own settings.
                // For example, a sales invoice and a purchase invoice can have different default
                // customers or currencies.
                var _param = new Dictionary<string, object>{
                 { "Modul", request.fatIslem.ToString() },
                };
                var resultFaturaParametre = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", _param);
                FaturaParametre faturaParametre = _faturaParametre = new();
                foreach (Parametre item in resultFaturaParametre.Data)
                {
                    // Names are trimmed so trailing spaces in stored names still match a case. An
                    // empty value stops the row before the switch.
                    var paramAdi = Convert.ToString(item.ParametreAdi).Trim();
                    var deger = Convert.ToString(item.Deger);

                    if (string.IsNullOrEmpty(deger))
                    {
                        continue;
                    }

                    switch (paramAdi)
                    {
                        case "StokFiyatDegisimiYapilmasin":
                            faturaParametre.StokFiyatDegisimiYapilmasin = deger.AsBool();
                            break;
                        case "KdvOrani":
                            // Convert.ToInt32 throws on non-numeric text, and the catch block
                            // reports that as a failed Response.
                            faturaParametre.KdvOrani = Convert.ToInt32(deger);
                            break;
                        case "Kdv":
                            faturaParametre.Kdv = deger;
                            break;
                        case "CariyeIslensin":
                            faturaParametre.CariyeIslensin = deger.AsBool();
                            break;
                        case "StokHareketineIslensin":
                            faturaParametre.StokHareketineIslensin = deger.AsBool();
                            break;
                        case "VarsayilanCari":
                            faturaParametre.VarsayilanCari = deger;
                            break;
                        case "KumuleEt":
                            faturaParametre.KumuleEt = deger.AsBool();
                            break;
                        case "GrupKod1":
                            faturaParametre.GrupKod1 = deger;
                            break;
                        case "GrupKod2":
                            faturaParametre.GrupKod2 = deger;
                            break;
                        case "AltSatiraGecildigindeKonumlan":
                            faturaParametre.AltSatiraGecildigindeKonumlan = deger;
                            break;
                        case "FaturalandirilanSiparisKitlenmesin":
                            faturaParametre.FaturalandirilanSiparisKitlenmesin = deger.AsBool();
                            break;
                        case "TutarUzerindenBirimFiyatHesaplamayiKullan":
                            faturaParametre.TutarUzerindenBirimFiyatHesaplamayiKullan = deger.AsBool();
                            break;
                        case "SatirdaHizliAramaKullan":
                            faturaParametre.SatirdaHizliAramaKullan = deger.AsBool();
                            break;
                        case "AramaStokKodu":
                            faturaParametre.AramaStokkodu = deger.AsBool();
                            break;
                        case "AramaStokIsim":
                            faturaParametre.AramaStokIsim = deger.AsBool();
                            break;
                        case "AramaBarkod":
                            faturaParametre.AramaBarkod = deger.AsBool();
                            break;
                        case "AramaBakiye":
                            faturaParametre.AramaBakiye = deger.AsBool();
                            break;
                        case "E-Belge":
                            // This setting overwrites the EDocuments flag sent by the client.
                            request.EDocuments = deger.AsBool();
                            break;
                        case "CariSonFiyatKdvDahil":
                            faturaParametre.CariSonFiyatKdvDahil = deger.AsBool();
                            break;
                        case "HatirlatilacakKullanicilar":
                            faturaParametre.HatirlatilacakKullanicilar = deger;
                            break;
                        case "HatirlatmaSuresi":
                            faturaParametre.HatirlatilacakSure = deger;
                            break;
                        case "DovizTuru":
                            // This setting overwrites the client's CurrenyId. A stored value of
                            // "3" sets CurrenyId to 3, so the currency check below passes even if
                            // the client sent -1 or nothing. When the setting is absent or empty,
                            // the client's value stays.
                            request.CurrenyId = Convert.ToInt32(deger);
                            break;
                        case "DovizKuru":
                            faturaParametre.VarsayilanDovizKuru = deger;
                            break;
                    }
                }

                // These two are fixed after the loop rather than read from stored settings. No
                // case in the switch sets them, so they are always null and false here.
                faturaParametre.AlisFiyatiniGuncelle = null;
                faturaParametre.OtomatikSatisFiyatiOlusturma = false;

                #endregion

                #region Döviz Kontrolü
                // The currency check runs only when the general DovizKullan setting is on and the
                // request asks for foreign currency. A missing CurrenyId, or the value -1, then
                // ends the call with a Fail response. Because the document-type settings are
                // already loaded, CurrenyId here may come from the DovizTuru setting.
                if (parametre.DovizKullan && request.ForeignCurrency == true)
                {
                    if (!request.CurrenyId.HasValue || request.CurrenyId == -1)
                        return Response<InvoiceRegistrationProcessingResponse>.Fail([" Dovizli Seçeneği Seçilmiş Durumda Döviz Birimi Boş Geçemezsiniz !!!"]);
                }

                #endregion

                #region Cari Kontrol
                // -1 marks "no customer chosen". The exception is thrown inside the try, so the
                // caller receives it as a failed Response carrying the unexpected-error prefix.
                if (request.CustomerId == -1)
                    throw new MustEnterACustomerException("Cari Seçimi Yapmadan İşlem Yapamazsınız!!!");

                // Cari kitli mi kontrol et
                List<Cariler>? resultCari = await _customerRepository.CheckCustomerLockedAsync(request.CustomerId!.Value);

                // Any row returned for the customer means the customer is locked. A null or empty
                // list lets the request continue. The lock is checked before the line items, so a
                // locked customer with no items is reported as locked.
                if (resultCari != null && resultCari.Count() > 0)
                    throw new CustomerLockedException("Cari Kilitli! İşlem yapamazsınız.");

                // A request with zero line items is refused. If the list is null, Count throws,
                // and the catch block turns that into a failed Response.
                if (request.invoiceItemDtos.Count == 0)
                    throw new YouCannotRegisterWithoutAddingAProduct("Ürün eklemeden kayıt işlemi yapamazsınız.");

                #endregion

                #region TXT Dosya Makbuzu Okunuyor
                // The customer id is passed under the @Id key to read the customer's general
                // details.
                Dictionary<string, object>? parameters = new()
                {
                    { "@Id", request.CustomerId },
                };
                resultcustomer = await _storedProcedureRepository.ExecuteQueryAsync<CariGenelBilgileriGetir>("p_CariGenelBilgileriGetir", parameters);

                // The delegate runs inside a transaction at snapshot isolation and receives the
                // caller's cancellation token. The delegate's return value is what Handle returns
                // on this path.
                return await _storedProcedureRepository.ExecuteInTransactionAsync(async transaction =>
                {
                    // An abort condition is registered with its message. It fires when the
                    // delegate's result is not a Response of this request's type.
                    transaction.AddAbortCondition(
                   result => result is not Response<InvoiceRegistrationProcessingResponse>, "Transaction aborted - invalid response");

                    // The delete or save itself runs inside the transaction.
                    return await KaydetAsync(request, cancellationToken);
                }, TransactionIsolationLevel.Snapshot, cancellationToken);

                #endregion
            }
            catch (Exception ex)
            {
                // Every exception from the steps above ends here, including the Forbidden,
                // customer, lock and no-product exceptions and any conversion or null errors. The
                // exception message is appended to a fixed prefix, and the result is returned as a
                // failed Response instead of being rethrown.
                return Response<InvoiceRegistrationProcessingResponse>.Fail(["Beklenmedik bir hata oluştu: " + ex.Message]);
            }
        }
    }
}
