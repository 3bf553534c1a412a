/*
 * Builds a PDF account statement for the requested customers: it loads the user's default report
 * design, whose stored text is C# source, compiles that source at runtime into an XtraReport,
 * fills a DataSet from the customer transaction repository and exports the rendered report as
 * bytes. Handle drives the whole path. CompileAndCreateReport calls FixLegacyDevExpressCode to
 * rewrite the source and GetMetadataReferences to gather the compiler's references, then loads the
 * result into a load context of its own. ToDataTable and IsSimpleType turn the computed totals and
 * the parent-row lookup into tables that sit beside the hand-built transaction table. Failures
 * inside Handle, from the design lookup through compilation to export, come back as a failed
 * Response, not as an exception.
 */
using DevExpress.XtraReports.UI;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtrePreview
{
    /// <summary>
    /// MediatR handler for the statement preview request. It keeps no per-request state in fields,
    /// so each call fetches the design, compiles it, builds the data and renders the report from
    /// scratch.
    /// </summary>
    public class CustomerTransactionListExtrePreviewRequestHandler : IRequestHandler<CustomerTransactionListExtrePreviewRequest, Response<CustomerTransactionListExtrePreviewResponse>>
    {
        /// <summary>
        /// Used only to run the stored procedure that returns the default design; the transaction
        /// data comes from the customer repository.
        /// </summary>
        private IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Read for the current user name, both for the design lookup and for the transaction
        /// filter; HttpContext can be null outside a request, which is why every use goes through
        /// the null-conditional chain.
        /// </summary>
        private IHttpContextAccessor _contextAccessor;
        private ICustomerRepository _customerRepository;

        /// <summary>
        /// Keeps the stored procedure repository, the context accessor and the customer repository
        /// for Handle; the UserPermissionService argument is not assigned to any field.
        /// </summary>
        public CustomerTransactionListExtrePreviewRequestHandler(
            Domain.Interfaces.IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission,
            IHttpContextAccessor contextAccessor,
            ICustomerRepository customerRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _customerRepository = customerRepository;
        }

        /// <summary>
        /// The steps run in a fixed order. First the design is fetched and compiled, then the
        /// transactions are loaded and shaped into tables, and then the DataSet is bound to the
        /// compiled report and exported. A report that fails to compile stops the request before
        /// any customer data is queried.
        /// </summary>
        public async Task<Response<CustomerTransactionListExtrePreviewResponse>> Handle(CustomerTransactionListExtrePreviewRequest request, CancellationToken cancellationToken)
        {
            // Any exception in the steps below, including the compile errors thrown by
            // CompileAndCreateReport, lands in the catch at the end and becomes a Fail response.
            try
            {
                // 1. Dizayn bilgilerini al (varsayılan dizayn)
                var prm = new Dictionary<string, object>
                {
                    { "@DizaynKodu", "IDYuruyenBakiyeliHareketRaporuExtre" },
                    { "@Kullanici", _contextAccessor.HttpContext?.User?.GetUserName() ?? "" }
                };
                var storedProcedureService = _storedProcedureRepository;
                // Runs p_DizaynGetirVarsayilan with the fixed design code and the user name, which
                // is an empty string when there is no user. The first row returned is taken as the
                // design.
                var dizaynResult = await storedProcedureService.ExecuteQueryAsync<Dizaynlar>("p_DizaynGetirVarsayilan", prm);
                if (!dizaynResult.IsSuccess)
                {
                    // A failed query returns at once with the repository's error text appended to
                    // the message.
                    return Response<CustomerTransactionListExtrePreviewResponse>.Fail($"Dizayn bilgileri getirilirken bir hata oluştu: {dizaynResult.ErrorMessage}");
                }
                // An empty or null result set leaves dizayn null, and the request fails with
                // "Dizayn bulunamadı." without compiling anything.
                var dizayn = dizaynResult.Data?.FirstOrDefault();
                if (dizayn == null)
                {
                    return Response<CustomerTransactionListExtrePreviewResponse>.Fail("Dizayn bulunamadı.");
                }
                // The Dizayn value holds the report's C# source. When it is null, blank or
                // whitespace, the request fails here, so CompileAndCreateReport always receives
                // non-blank text from this call.
                var reportCode = dizayn.Dizayn?.ToString() ?? "";
                if (string.IsNullOrWhiteSpace(reportCode))
                {
                    return Response<CustomerTransactionListExtrePreviewResponse>.Fail("Dizayn kodu boş veya null.");
                }
                // 2. Dinamik raporu derle
                using var tempReport = CompileAndCreateReport(reportCode);


                #region datasetleri oluştur
                // The DataSet is named here, but each table added below gets its name separately,
                // further down.
                DataSet dsyeni = new DataSet("CariHareketListesi");

                // Only CustomerIDs narrows the query; it goes into both CustomerID and
                // CustomerID2. The opening type is fixed to Borclular, and every group code,
                // balance and flag filter is null.
                var _filter = new CustomerListFilter
                {
                    CustomerListOpeningType = Domain.Enum.CustomerListOpeningType.Borclular,
                    GroupCode1ID = null,
                    GroupCode2ID = null,
                    GroupCode3ID = null,
                    GroupCode4ID = null,
                    GroupCode5ID = null,
                    GroupCode6ID = null,
                    CustomerID = request.CustomerIDs,
                    CustomerID2 = request.CustomerIDs,
                    BalanceType = null,
                    CurrencyCode = null,
                    BalanceDate = null,
                    MinBalance = null,
                    MaxBalance = null,
                    StatusList = null,
                    IsAlici = null,
                    IsSatici = null,
                    IsPersonel = null,
                    CustomerName = null,
                    ExcludeZeroBalance = null,
                    SortColumn = "",
                    isAscDsc = "",
                    Kullanici = _contextAccessor.HttpContext?.User?.GetUserName()
                };

                //Carilerin devir toplamları
                var response = await _customerRepository.GetCustomerTransactionOptinalFilterAsync(_filter, 0, 100000);
                // Carry-over totals per currency, using only rows dated before StartDate1. A row
                // with DovizHareketineIsle true adds its DovizBorc and DovizAlacak under its
                // DovizCinsi; any other row adds Borc and Alacak under "TL". Null amounts count as
                // 0. Example: two TL rows with Borc 100/Alacak 0 and Borc 0/Alacak 40 give
                // ToplamBorc 100, ToplamAlacak 40 and DevirBakiyesi 60. Foreign-currency rows with
                // a null DovizCinsi form a null-key group, which the final Where drops.
                var devirList = response.CustomerTransactionDto
    .Where(x => x.Tarih < request.StartDate1)
    .GroupBy(x => x.DovizHareketineIsle == true ? x.DovizCinsi : "TL")
    .Select(g => new
    {
        DovizCinsi = g.Key,
        ToplamBorc = g.Sum(i => (i.DovizHareketineIsle == true ? i.DovizBorc : i.Borc) ?? 0),
        ToplamAlacak = g.Sum(i => (i.DovizHareketineIsle == true ? i.DovizAlacak : i.Alacak) ?? 0)
    })
    .Select(x => new
    {
        DovizCinsi = x.DovizCinsi,
        ToplamBorc = x.ToplamBorc,
        ToplamAlacak = x.ToplamAlacak,
        DevirBakiyesi = x.ToplamBorc - x.ToplamAlacak
    })
    .Where(x => x.DovizCinsi != null)
    .ToList();

                //Carilerin alt toplamları
                var alttoplam = response.CustomerTransactionDto
    .GroupBy(z => z.DovizHareketineIsle == true ? z.DovizCinsi : "TL")
    .Select(g => new CariToplamBakiye2
    {
        DovizCinsi = g.Key,
        ToplamBorc = g.Sum(i => (i.DovizHareketineIsle == true ? i.DovizBorc : i.Borc) ?? 0),
        ToplamAlacak = g.Sum(i => (i.DovizHareketineIsle == true ? i.DovizAlacak : i.Alacak) ?? 0),
        AltToplamBakiyesi = g.Sum(i => (i.DovizHareketineIsle == true ? i.DovizBorc : i.Borc) ?? 0) - g.Sum(i => (i.DovizHareketineIsle == true ? i.DovizAlacak : i.Alacak) ?? 0)
    })
    .Where(x => x.DovizCinsi != null)
    .ToList();



                // Ana tablolar için normal liste usingi
                DataTable TableCariHareket = new DataTable();
                // Column names and types here fix what each assignment in the loop below must
                // convert to. A value that cannot convert to its column's type throws when it is
                // assigned, which ends the request through the catch.
                TableCariHareket.Columns.Add("CariHareketleriID", typeof(string));
                TableCariHareket.Columns.Add("Bakiye", typeof(decimal));
                TableCariHareket.Columns.Add("CariID", typeof(string));
                TableCariHareket.Columns.Add("Tarih", typeof(DateTime));
                TableCariHareket.Columns.Add("VadeTarihi", typeof(DateTime));
                TableCariHareket.Columns.Add("FisNo", typeof(string));
                TableCariHareket.Columns.Add("HareketTipi", typeof(string));
                TableCariHareket.Columns.Add("BA", typeof(string));
                TableCariHareket.Columns.Add("Borc", typeof(decimal));
                TableCariHareket.Columns.Add("Alacak", typeof(decimal));
                TableCariHareket.Columns.Add("DovizBorc", typeof(decimal));
                TableCariHareket.Columns.Add("DovizAlacak", typeof(decimal));
                TableCariHareket.Columns.Add("Kur", typeof(decimal));
                TableCariHareket.Columns.Add("DovizID", typeof(string));
                TableCariHareket.Columns.Add("Aciklama", typeof(string));
                TableCariHareket.Columns.Add("RestaurantAciklama", typeof(string));
                TableCariHareket.Columns.Add("KayitTarihi", typeof(DateTime));
                TableCariHareket.Columns.Add("KayitYapanKullanici", typeof(string));
                TableCariHareket.Columns.Add("DuzenlenmeTarihi", typeof(DateTime));
                TableCariHareket.Columns.Add("DuzenlemeYapanKullanici", typeof(string));
                TableCariHareket.Columns.Add("Silindi", typeof(byte));
                TableCariHareket.Columns.Add("UstID", typeof(int));
                TableCariHareket.Columns.Add("Baglanti", typeof(string));
                TableCariHareket.Columns.Add("GuidID", typeof(string));
                TableCariHareket.Columns.Add("RefNo", typeof(string));
                TableCariHareket.Columns.Add("Tip", typeof(string));
                TableCariHareket.Columns.Add("Durum", typeof(string));
                TableCariHareket.Columns.Add("CariKayitTarihi", typeof(DateTime));
                TableCariHareket.Columns.Add("CariKod", typeof(string));
                TableCariHareket.Columns.Add("CariIsim", typeof(string));
                TableCariHareket.Columns.Add("Adres", typeof(string));
                TableCariHareket.Columns.Add("Ilce", typeof(string));
                TableCariHareket.Columns.Add("Il", typeof(string));
                TableCariHareket.Columns.Add("Ulke", typeof(string));
                TableCariHareket.Columns.Add("Bolge", typeof(string));
                TableCariHareket.Columns.Add("VergiDairesi", typeof(string));
                TableCariHareket.Columns.Add("VergiNumarasi", typeof(string));
                TableCariHareket.Columns.Add("TCKimlikNo", typeof(string));
                TableCariHareket.Columns.Add("PostaKodu", typeof(string));
                TableCariHareket.Columns.Add("Alici", typeof(byte));
                TableCariHareket.Columns.Add("Satici", typeof(byte));
                TableCariHareket.Columns.Add("Personel", typeof(byte));
                TableCariHareket.Columns.Add("GrupKodu1", typeof(string));
                TableCariHareket.Columns.Add("GrupKodu2", typeof(string));
                TableCariHareket.Columns.Add("GrupKodu3", typeof(string));
                TableCariHareket.Columns.Add("GrupKodu4", typeof(string));
                TableCariHareket.Columns.Add("GrupKodu5", typeof(string));
                TableCariHareket.Columns.Add("GrupKodu6", typeof(string));
                TableCariHareket.Columns.Add("DovizCinsi", typeof(string));
                TableCariHareket.Columns.Add("Telefon1", typeof(string));
                TableCariHareket.Columns.Add("Telefon2", typeof(string));
                TableCariHareket.Columns.Add("Email", typeof(string));
                TableCariHareket.Columns.Add("Faks", typeof(string));
                TableCariHareket.Columns.Add("CepTelefonu", typeof(string));
                TableCariHareket.Columns.Add("WebSite", typeof(string));
                TableCariHareket.Columns.Add("HesapTuru", typeof(string));
                TableCariHareket.Columns.Add("Kilitli", typeof(byte));
                TableCariHareket.Columns.Add("KilitAciklamasi", typeof(string));
                TableCariHareket.Columns.Add("Iskonto1", typeof(string));
                TableCariHareket.Columns.Add("VadeGunu", typeof(string));
                TableCariHareket.Columns.Add("ListeFiyat", typeof(string));
                TableCariHareket.Columns.Add("Aciklama1", typeof(string));
                TableCariHareket.Columns.Add("Aciklama2", typeof(string));
                TableCariHareket.Columns.Add("Aciklama3", typeof(string));
                TableCariHareket.Columns.Add("Aciklama4", typeof(string));
                TableCariHareket.Columns.Add("Aciklama5", typeof(string));
                TableCariHareket.Columns.Add("Aciklama6", typeof(string));
                TableCariHareket.Columns.Add("AnaCariKod", typeof(string));
                TableCariHareket.Columns.Add("AnaCariIsim", typeof(string));
                TableCariHareket.Columns.Add("DagitimCariKod", typeof(string));
                TableCariHareket.Columns.Add("DagitimCariIsim", typeof(string));
                TableCariHareket.Columns.Add("AnaCariID", typeof(string));
                TableCariHareket.Columns.Add("DagitimCariID", typeof(string));
                TableCariHareket.Columns.Add("Grupkodu1ID", typeof(string));
                TableCariHareket.Columns.Add("Grupkodu2ID", typeof(string));
                TableCariHareket.Columns.Add("Grupkodu3ID", typeof(string));
                TableCariHareket.Columns.Add("Grupkodu4ID", typeof(string));
                TableCariHareket.Columns.Add("Grupkodu5ID", typeof(string));
                TableCariHareket.Columns.Add("Grupkodu6ID", typeof(string));
                TableCariHareket.Columns.Add("KrediAsimindaUyar", typeof(byte));
                TableCariHareket.Columns.Add("CekSenet", typeof(string));
                TableCariHareket.Columns.Add("RiskLimiti", typeof(decimal));
                TableCariHareket.Columns.Add("CuzdanTipi", typeof(string));
                TableCariHareket.Columns.Add("CuzdanSeri", typeof(string));
                TableCariHareket.Columns.Add("SeriNo", typeof(string));
                TableCariHareket.Columns.Add("NufusTCKimlikNo", typeof(string));
                TableCariHareket.Columns.Add("BabaAdi", typeof(string));
                TableCariHareket.Columns.Add("AnaAdi", typeof(string));
                TableCariHareket.Columns.Add("DogumYeri", typeof(string));
                TableCariHareket.Columns.Add("DogumTarihi", typeof(DateTime));
                TableCariHareket.Columns.Add("MedeniHali", typeof(string));
                TableCariHareket.Columns.Add("Uyrugu", typeof(string));
                TableCariHareket.Columns.Add("Cinsiyeti", typeof(string));
                TableCariHareket.Columns.Add("NufusIlce", typeof(string));
                TableCariHareket.Columns.Add("NufusIl", typeof(string));
                TableCariHareket.Columns.Add("MahalleKoy", typeof(string));
                TableCariHareket.Columns.Add("CiltNo", typeof(string));
                TableCariHareket.Columns.Add("AileSiraNo", typeof(string));
                TableCariHareket.Columns.Add("NufunDairesi", typeof(string));
                TableCariHareket.Columns.Add("VerilisNedeni", typeof(string));
                TableCariHareket.Columns.Add("DovizHareketineIsle", typeof(byte));
                TableCariHareket.Columns.Add("CompositKeysValue", typeof(string));
                TableCariHareket.Columns.Add("GrupKod", typeof(string));
                TableCariHareket.Columns.Add("GrupIsim", typeof(string));
                TableCariHareket.Columns.Add("GibBelge", typeof(string));
                TableCariHareket.Columns.Add("GibBelgeNo", typeof(string));
                TableCariHareket.Columns.Add("GibBelgeTipi", typeof(string));
                TableCariHareket.Columns.Add("GibBelgeTuru", typeof(string));
                TableCariHareket.Columns.Add("ETTN", typeof(string));

                // Copies each fetched transaction into one row of TableCariHareket, reading from
                // the same response list that the totals were computed from.
                for (int i = 0; i < response.CustomerTransactionDto.Count; i++)
                {
                    // Keeps rows dated from StartDate1 through StartDate2, with both ends
                    // included. Earlier rows count only toward the carry-over totals and are left
                    // out of this table.
                    if (response.CustomerTransactionDto[i].Tarih < request.StartDate1 || response.CustomerTransactionDto[i].Tarih > request.StartDate2) continue;
                    DataRow newDs = TableCariHareket.NewRow();
                    newDs["CariHareketleriID"] = Convert.ToString(response.CustomerTransactionDto[i].CariHareketleriID);
                    // Bakiye holds only this row's Borc minus Alacak in local amounts, not a
                    // running balance. Example: Borc 250 and Alacak 75 give 175.
                    newDs["Bakiye"] = Convert.ToDecimal(response.CustomerTransactionDto[i].Borc - response.CustomerTransactionDto[i].Alacak);
                    newDs["CariID"] = Convert.ToString(response.CustomerTransactionDto[i].CariID);
                    newDs["Tarih"] = Convert.ToDateTime(response.CustomerTransactionDto[i].Tarih);
                    newDs["VadeTarihi"] = Convert.ToDateTime(response.CustomerTransactionDto[i].VadeTarihi);
                    newDs["FisNo"] = Convert.ToString(response.CustomerTransactionDto[i].FisNo);
                    newDs["HareketTipi"] = Convert.ToString(response.CustomerTransactionDto[i].HareketTipi);
                    newDs["BA"] = Convert.ToString(response.CustomerTransactionDto[i].BA);
                    newDs["Borc"] = Convert.ToDecimal(response.CustomerTransactionDto[i].Borc);
                    newDs["Alacak"] = Convert.ToDecimal(response.CustomerTransactionDto[i].Alacak);
                    newDs["DovizBorc"] = Convert.ToDecimal(response.CustomerTransactionDto[i].DovizBorc);
                    newDs["DovizAlacak"] = Convert.ToDecimal(response.CustomerTransactionDto[i].DovizAlacak);
                    newDs["Kur"] = Convert.ToDecimal(response.CustomerTransactionDto[i].Kur);
                    newDs["DovizID"] = Convert.ToString(response.CustomerTransactionDto[i].DovizID);
                    newDs["Aciklama"] = Convert.ToString(response.CustomerTransactionDto[i].Aciklama);
                    newDs["RestaurantAciklama"] = Convert.ToString(response.CustomerTransactionDto[i].RestaurantAciklama);
                    newDs["KayitTarihi"] = Convert.ToDateTime(response.CustomerTransactionDto[i].KayitTarihi);
                    newDs["KayitYapanKullanici"] = Convert.ToString(response.CustomerTransactionDto[i].KayitYapanKullanici);
                    // A null edit date is stored as DBNull.Value, because a DataRow column rejects
                    // a plain null. The other date columns all go through Convert.ToDateTime
                    // instead.
                    newDs["DuzenlenmeTarihi"] = response.CustomerTransactionDto[i].DuzenlemeTarihi == null ? DBNull.Value : (object)Convert.ToDateTime(response.CustomerTransactionDto[i].DuzenlemeTarihi);
                    newDs["DuzenlemeYapanKullanici"] = Convert.ToString(response.CustomerTransactionDto[i].DuzenlemeTarihi);
                    newDs["Silindi"] = Convert.ToByte(response.CustomerTransactionDto[i].Silindi);
                    // A null UstID is stored as 0, and the collection loop after this one treats 0
                    // as "no parent".
                    newDs["UstID"] = response.CustomerTransactionDto[i].UstID == null ? 0 : response.CustomerTransactionDto[i].UstID;
                    newDs["Baglanti"] = Convert.ToString(response.CustomerTransactionDto[i].Baglanti);
                    newDs["GuidID"] = Convert.ToString(response.CustomerTransactionDto[i].GuidID);
                    newDs["RefNo"] = Convert.ToString(response.CustomerTransactionDto[i].RefNo);
                    newDs["Tip"] = Convert.ToString(response.CustomerTransactionDto[i].Tip);
                    newDs["Durum"] = Convert.ToString(response.CustomerTransactionDto[i].Durum);
                    newDs["CariKayitTarihi"] = Convert.ToDateTime(response.CustomerTransactionDto[i].CariKayitTarihi);
                    newDs["CariKod"] = Convert.ToString(response.CustomerTransactionDto[i].CariKod);
                    newDs["CariIsim"] = Convert.ToString(response.CustomerTransactionDto[i].CariIsim);
                    newDs["Adres"] = Convert.ToString(response.CustomerTransactionDto[i].Adres);
                    newDs["Ilce"] = Convert.ToString(response.CustomerTransactionDto[i].Ilce);
                    newDs["Il"] = Convert.ToString(response.CustomerTransactionDto[i].Il);
                    newDs["Ulke"] = Convert.ToString(response.CustomerTransactionDto[i].Ulke);
                    newDs["Bolge"] = Convert.ToString(response.CustomerTransactionDto[i].Bolge);
                    newDs["VergiDairesi"] = Convert.ToString(response.CustomerTransactionDto[i].VergiDairesi);
                    newDs["VergiNumarasi"] = Convert.ToString(response.CustomerTransactionDto[i].VergiNumarasi);
                    newDs["TCKimlikNo"] = Convert.ToString(response.CustomerTransactionDto[i].TCKimlikNo);
                    newDs["PostaKodu"] = Convert.ToString(response.CustomerTransactionDto[i].PostaKodu);
                    newDs["Alici"] = Convert.ToByte(response.CustomerTransactionDto[i].Alici);
                    newDs["Satici"] = Convert.ToByte(response.CustomerTransactionDto[i].Satici);
                    newDs["Personel"] = Convert.ToByte(response.CustomerTransactionDto[i].Personel);
                    newDs["GrupKodu1"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu1);
                    newDs["GrupKodu2"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu2);
                    newDs["GrupKodu3"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu3);
                    newDs["GrupKodu4"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu4);
                    newDs["GrupKodu5"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu5);
                    newDs["GrupKodu6"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu6);
                    newDs["DovizCinsi"] = Convert.ToString(response.CustomerTransactionDto[i].DovizCinsi);
                    newDs["Telefon1"] = Convert.ToString(response.CustomerTransactionDto[i].Telefon1);
                    newDs["Telefon2"] = Convert.ToString(response.CustomerTransactionDto[i].Telefon2);
                    newDs["Email"] = Convert.ToString(response.CustomerTransactionDto[i].EMail);
                    newDs["Faks"] = Convert.ToString(response.CustomerTransactionDto[i].Faks);
                    newDs["CepTelefonu"] = Convert.ToString(response.CustomerTransactionDto[i].CepTelefonu);
                    newDs["WebSite"] = Convert.ToString(response.CustomerTransactionDto[i].WebSite);
                    newDs["HesapTuru"] = Convert.ToString(response.CustomerTransactionDto[i].HesapTuru);
                    newDs["Kilitli"] = Convert.ToByte(response.CustomerTransactionDto[i].Kilitli);
                    newDs["KilitAciklamasi"] = Convert.ToString(response.CustomerTransactionDto[i].KilitAciklamasi);
                    newDs["Iskonto1"] = Convert.ToString(response.CustomerTransactionDto[i].Iskonto1);
                    newDs["VadeGunu"] = Convert.ToString(response.CustomerTransactionDto[i].VadeGunu);
                    newDs["ListeFiyat"] = Convert.ToInt32(response.CustomerTransactionDto[i].ListeFiyat);
                    newDs["Aciklama1"] = Convert.ToString(response.CustomerTransactionDto[i].Aciklama1);
                    newDs["Aciklama2"] = Convert.ToString(response.CustomerTransactionDto[i].Aciklama2);
                    newDs["Aciklama3"] = Convert.ToString(response.CustomerTransactionDto[i].Aciklama3);
                    newDs["Aciklama4"] = Convert.ToString(response.CustomerTransactionDto[i].Aciklama4);
                    newDs["Aciklama5"] = Convert.ToString(response.CustomerTransactionDto[i].Aciklama5);
                    newDs["Aciklama6"] = Convert.ToString(response.CustomerTransactionDto[i].Aciklama6);
                    newDs["AnaCariKod"] = Convert.ToString(response.CustomerTransactionDto[i].AnaCariKod);
                    newDs["AnaCariIsim"] = Convert.ToString(response.CustomerTransactionDto[i].AnaCariIsim);
                    newDs["DagitimCariKod"] = Convert.ToString(response.CustomerTransactionDto[i].DagitimCariKod);
                    newDs["DagitimCariIsim"] = Convert.ToString(response.CustomerTransactionDto[i].DagitimCariIsim);
                    newDs["AnaCariID"] = Convert.ToString(response.CustomerTransactionDto[i].AnaCariID);
                    newDs["DagitimCariID"] = Convert.ToString(response.CustomerTransactionDto[i].DagitimCariID);
                    newDs["Grupkodu1ID"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu1ID);
                    newDs["Grupkodu2ID"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu2ID);
                    newDs["Grupkodu3ID"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu3ID);
                    newDs["Grupkodu4ID"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu4ID);
                    newDs["Grupkodu5ID"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu5ID);
                    newDs["Grupkodu6ID"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKodu6ID);
                    newDs["KrediAsimindaUyar"] = Convert.ToByte(response.CustomerTransactionDto[i].KrediAsimindaUyar);
                    newDs["CekSenet"] = Convert.ToByte(response.CustomerTransactionDto[i].CekSenetRiski);
                    newDs["RiskLimiti"] = Convert.ToDecimal(response.CustomerTransactionDto[i].RiskLimiti);
                    newDs["CuzdanTipi"] = Convert.ToString(response.CustomerTransactionDto[i].CuzdanTipi);
                    newDs["CuzdanSeri"] = Convert.ToString(response.CustomerTransactionDto[i].CuzdanSeri);
                    newDs["SeriNo"] = Convert.ToString(response.CustomerTransactionDto[i].SeriNo);
                    newDs["NufusTCKimlikNo"] = Convert.ToString(response.CustomerTransactionDto[i].NufusTCKimlikNo);
                    newDs["BabaAdi"] = Convert.ToString(response.CustomerTransactionDto[i].BabaAdi);
                    newDs["AnaAdi"] = Convert.ToString(response.CustomerTransactionDto[i].AnaAdi);
                    newDs["DogumYeri"] = Convert.ToString(response.CustomerTransactionDto[i].DogumYeri);
                    // The birth date gets the same null-to-DBNull handling as the edit date.
                    newDs["DogumTarihi"] = response.CustomerTransactionDto[i].DogumTarihi == null ? DBNull.Value : (object)response.CustomerTransactionDto[i].DogumTarihi;
                    newDs["MedeniHali"] = Convert.ToString(response.CustomerTransactionDto[i].MedeniHali);
                    newDs["Uyrugu"] = Convert.ToString(response.CustomerTransactionDto[i].Uyrugu);
                    newDs["Cinsiyeti"] = Convert.ToString(response.CustomerTransactionDto[i].Cinsiyeti);
                    newDs["NufusIlce"] = Convert.ToString(response.CustomerTransactionDto[i].NufusIlce);
                    newDs["NufusIl"] = Convert.ToString(response.CustomerTransactionDto[i].NufusIl);
                    newDs["MahalleKoy"] = Convert.ToString(response.CustomerTransactionDto[i].MahalleKoy);
                    newDs["CiltNo"] = Convert.ToString(response.CustomerTransactionDto[i].CiltNo);
                    newDs["AileSiraNo"] = Convert.ToString(response.CustomerTransactionDto[i].AileSiraNo);
                    newDs["NufunDairesi"] = Convert.ToString(response.CustomerTransactionDto[i].NufusDairesi);
                    newDs["VerilisNedeni"] = Convert.ToString(response.CustomerTransactionDto[i].VerilisNedeni);
                    newDs["DovizHareketineIsle"] = Convert.ToByte(response.CustomerTransactionDto[i].DovizHareketineIsle);
                    // Builds the join key that the HareketDetayi relation uses, formed as
                    // Tip-UstID-FisNo. Example: Tip "A", UstID 15 and FisNo "F1" give "A-15-F1".
                    // It reads the raw UstID, so a null UstID leaves an empty middle part
                    // ("A--F1") even though the UstID column holds 0.
                    newDs["CompositKeysValue"] = Convert.ToString(response.CustomerTransactionDto[i].Tip) + "-" + Convert.ToString(response.CustomerTransactionDto[i].UstID) + "-" + Convert.ToString(response.CustomerTransactionDto[i].FisNo);
                    newDs["GrupKod"] = Convert.ToString(response.CustomerTransactionDto[i].GrupKod);
                    newDs["GrupIsim"] = Convert.ToString(response.CustomerTransactionDto[i].GrupIsim);
                    newDs["GibBelge"] = Convert.ToString(response.CustomerTransactionDto[i].GibBelge);
                    newDs["GibBelgeNo"] = Convert.ToString(response.CustomerTransactionDto[i].GibBelgeNo);
                    newDs["GibBelgeTipi"] = Convert.ToString(response.CustomerTransactionDto[i].GibBelgeTipi);
                    newDs["GibBelgeTuru"] = Convert.ToString(response.CustomerTransactionDto[i].GibBelgeTuru);
                    newDs["ETTN"] = Convert.ToString(response.CustomerTransactionDto[i].ETTN);
                    TableCariHareket.Rows.Add(newDs);
                }

                // Gathers the non-zero UstID values of the rows kept in range, for the parent
                // lookup. The same id is added again for each row that carries it.
                List<int> uidList = new List<int>();
                for (int i = 0; i < TableCariHareket.Rows.Count; i++)
                {
                    if (TableCariHareket.Rows[i]["UstID"].ToString() != "0")
                    {
                        uidList.Add(Convert.ToInt32(TableCariHareket.Rows[i]["UstID"].ToString()));
                    }
                }
                // Whatever this lookup returns becomes the fourth table. It has to expose a
                // CompositKeysValue property, because the relation below joins on a column of that
                // name.
                var carihareketUstIDs = await _customerRepository.GetStokHareketleriExtreIdAsync(uidList);

                // Adding the tables in this order gives them indexes 0 to 3, and the renaming and
                // the relation below refer to them by those indexes. The AltToplamlar totals cover
                // every fetched row, with no date filter, grouped by currency in the same way as
                // the carry-over totals.
                dsyeni.Tables.Add(TableCariHareket);
                dsyeni.Tables.Add(CustomerTransactionListExtrePreviewRequestHandler.ToDataTable(alttoplam));
                dsyeni.Tables.Add(CustomerTransactionListExtrePreviewRequestHandler.ToDataTable(devirList));
                dsyeni.Tables.Add(CustomerTransactionListExtrePreviewRequestHandler.ToDataTable(carihareketUstIDs));
                #endregion

                #region dataseleme işlemleri
                // ToDataTable names each table after its element type, so all four are renamed
                // here to fixed names.
                dsyeni.Tables[0].TableName = "CariHareketleri";
                dsyeni.Tables[1].TableName = "AltToplamlar";
                dsyeni.Tables[2].TableName = "Devir Toplamı";
                dsyeni.Tables[3].TableName = "Hareket Detayı";
                // Links each transaction row to detail rows that share its CompositKeysValue. With
                // createConstraints false, no unique or foreign-key constraint is added, so
                // duplicate parent keys and unmatched detail rows are allowed. If table 3 has no
                // such column, the indexer returns null and the DataRelation constructor throws.
                DataRelation relationHareketDetayi = new DataRelation("HareketDetayi",
                dsyeni.Tables[0].Columns["CompositKeysValue"],
                dsyeni.Tables[3].Columns["CompositKeysValue"], false);
                dsyeni.Relations.Add(relationHareketDetayi);

                // A separate one-row table that holds the moment the report was built, under the
                // name "Bakiye Tarihi".
                DataTable dtBakiyeTarihi = new DataTable("Bakiye Tarihi");
                dtBakiyeTarihi.Columns.Add("Tarih", typeof(DateTime));
                DataRow dr = dtBakiyeTarihi.NewRow();
                dr["Tarih"] = DateTime.Now;
                dtBakiyeTarihi.Rows.Add(dr);
                dsyeni.Tables.Add(dtBakiyeTarihi);


                // 4. DataSource ve DataMember ayarla
                tempReport.DataSource = dsyeni;
                tempReport.DataMember = "CariHareketListesiExtre";
                #endregion
                // 5. Raporu oluştur ve PDF al
                tempReport.CreateDocument();

                // These flags go on the printing system once the document has been created, so
                // that the export that follows runs without a print status dialog or a margins
                // warning.
                tempReport.PrintingSystem.ShowPrintStatusDialog = false;
                tempReport.PrintingSystem.ShowMarginsWarning = false;

                // The report lays out its pages in CreateDocument, and ExportToPdf then writes
                // those pages into this in-memory stream.
                using var pdfStream = new MemoryStream();
                tempReport.ExportToPdf(pdfStream);
                pdfStream.Position = 0;

                // The response carries the full PDF as a byte array under a fixed file name. The
                // stream and the report are disposed when Handle returns, and disposing the report
                // also unloads its load context.
                return Response<CustomerTransactionListExtrePreviewResponse>.SuccessResult(new CustomerTransactionListExtrePreviewResponse
                {
                    PdfBytes = pdfStream.ToArray(),
                    FileName = "CariHareketListesiExtrePreview.pdf"
                });
            }
            catch (Exception ex)
            {
                // Without an inner exception the "Inner:" part stays empty, but the separator is
                // still written.
                var inner = ex.InnerException?.Message ?? "";
                return Response<CustomerTransactionListExtrePreviewResponse>.Fail($"Hata: {ex.Message} | Inner: {inner}");
            }
        }

        /// <summary>
        /// Turns C# source into a live report. The source is rewritten, compiled in memory against
        /// every reference GetMetadataReferences finds, and loaded into a new load context. Then
        /// the first non-abstract XtraReport subclass it defines is instantiated. The caller owns
        /// the returned report and must dispose it, since disposal is what unloads the context.
        /// </summary>
        private XtraReport CompileAndCreateReport(string code)
        {
            // Guards callers other than Handle, which has already rejected blank text.
            if (string.IsNullOrWhiteSpace(code))
                throw new ArgumentNullException(nameof(code), "Rapor kodu boş olamaz.");

            // Eski DevExpress API referanslarını yeni API'lere çevir
            code = FixLegacyDevExpressCode(code);

            // Metadata referanslarını topla
            var metadataReferences = GetMetadataReferences();

            // Kod derleme
            var syntaxTree = CSharpSyntaxTree.ParseText(code);
            // Each call gets a fresh assembly name, "DynamicReport_" followed by 32 hex digits
            // from Guid format N, so successive compilations never share an identity. The output
            // is a release-optimized library.
            var compilation = CSharpCompilation.Create(
                assemblyName: $"DynamicReport_{Guid.NewGuid():N}",
                syntaxTrees: new[] { syntaxTree },
                references: metadataReferences,
                options: new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary)
                    .WithOptimizationLevel(OptimizationLevel.Release)
            );

            // Derlemeyi bellekte oluştur
            using var assemblyStream = new MemoryStream();
            // The assembly is written straight into memory; nothing is written to disk.
            EmitResult result = compilation.Emit(assemblyStream);

            // Only diagnostics with Error severity go into the message, one "Id: message" line
            // each. Warnings do not stop the build.
            if (!result.Success)
            {
                var errors = result.Diagnostics
                    .Where(d => d.Severity == DiagnosticSeverity.Error)
                    .Select(d => $"{d.Id}: {d.GetMessage()}")
                    .ToList();

                throw new Exception("Rapor derleme hatası:\n" + string.Join("\n", errors));
            }

            // Derlenen assembly'yi koleksiyon olarak yükle
            assemblyStream.Seek(0, SeekOrigin.Begin);
            // A new context is created for each compiled report, and it is never shared between
            // requests.
            var loadContext = new CollectibleAssemblyLoadContext();
            // The stream was rewound just before this call, so loading starts from the first byte
            // of the emitted image.
            Assembly loadedAssembly = loadContext.LoadFromStream(assemblyStream);

            // If the source defines more than one XtraReport subclass, the one chosen depends on
            // the order GetTypes returns them in.
            var reportType = loadedAssembly.GetTypes()
                .FirstOrDefault(t => typeof(XtraReport).IsAssignableFrom(t) && !t.IsAbstract);

            if (reportType == null)
                throw new Exception("XtraReport türevi sınıf bulunamadı.");

            // Activator.CreateInstance needs a public parameterless constructor on the report
            // type; otherwise it throws, and Handle's catch reports the error.
            var report = (XtraReport)Activator.CreateInstance(reportType);
            // Ties the load context's lifetime to the report, so the compiled assembly is unloaded
            // when the report is disposed.
            report.Disposed += (s, e) => loadContext.Unload();
            return report;
        }

        /// <summary>
        /// Eski DevExpress kodunu yeni API'lere çevirir.
        /// PaperKind gibi tipler ambiguous hatası veriyor, bunları DevExpress tipine çevir.
        /// ScriptsSource referansı nedeniyle OnDataSourceDemanded koduna t(sender, e) gibi mantıksız parametre geçiliyor
        /// bu da CS0103 hatasına neden oluyor (t is not defined). Bunları yorum satırına alıyoruz.
        /// </summary>
        private string FixLegacyDevExpressCode(string code)
        {
            // The order of the rewrites matters. The full System.Drawing.Printing.PaperKind name
            // is replaced first, so "System.Drawing.Printing.PaperKind.A4" becomes
            // "DevExpress.Drawing.Printing.DXPaperKind.A4". The (?<!DX) lookbehind then leaves
            // that result alone, while a bare "PaperKind.A4" becomes the same full DXPaperKind
            // name. If the regex ran first, the full name would be turned into
            // "System.Drawing.Printing.DevExpress.Drawing.Printing.DXPaperKind.A4".
            if (string.IsNullOrEmpty(code)) return code;

            // System.Drawing.Printing.PaperKind -> DevExpress.Drawing.Printing.DXPaperKind
            code = code.Replace("System.Drawing.Printing.PaperKind", "DevExpress.Drawing.Printing.DXPaperKind");

            // PaperKind. -> DevExpress.Drawing.Printing.DXPaperKind.
            code = Regex.Replace(code, @"(?<!DX)PaperKind\.(\w+)", "DevExpress.Drawing.Printing.DXPaperKind.$1");

            // ScriptsSource resource reference removal (runtime cannot resolve resources from .repx properly in compiled string)
            code = Regex.Replace(code, @"this\.ScriptsSource\s*=\s*resources\.GetString\([^)]+\);", "// ScriptsSource removed");

            // OnDataSourceDemanded script references removal because ScriptsSource is removed
            code = Regex.Replace(code, @"this\.Scripts\.OnDataSourceDemanded\s*=\s*""[^""]*"";", "// OnDataSourceDemanded removed");

            // Text that matches none of the patterns comes back unchanged. The ScriptsSource
            // pattern stops at the first closing parenthesis, and the OnDataSourceDemanded pattern
            // matches only a string literal that contains no double quote.
            return code;
        }

        /// <summary>
        /// Çalışma zamanının güvenilir platform assemblylerini ve yüklenmiş assemblyleri toplar,
        /// eklenemeyenleri try-catch ile atlar ve CreateFromFile ile metadata referansı olarak ekler.
        /// </summary>
        private List<MetadataReference> GetMetadataReferences()
        {
            // The compiler gets every platform assembly and every file-backed assembly already
            // loaded into the process. That lets report source refer to any type the host
            // application can use.
            var references = new List<MetadataReference>();
            // Keyed on the file path and compared case-insensitively, so an assembly found in both
            // lists is added only once.
            var addedPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // .NET runtime'ın tüm referanslarını ekle (assembly çakışmalarını önlemek için runtime referanslarını korumalıyız)
            var trusted = (string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES");
            // The platform list is a single string of file paths joined with the OS path
            // separator; splitting it can produce empty entries, which the check below skips.
            foreach (var path in trusted.Split(Path.PathSeparator))
            {
                try
                {
                    // A path that is missing on disk or already added is skipped, and a file that
                    // cannot be read as metadata is passed over by the empty catch instead of
                    // failing the compilation.
                    if (!string.IsNullOrEmpty(path) && File.Exists(path) && addedPaths.Add(path))
                    {
                        references.Add(MetadataReference.CreateFromFile(path));
                    }
                }
                catch { }
            }

            // Yüklenmiş assemblyleri tara, dosyası olan ve henüz eklenmemiş olanları CreateFromFile ile ekle
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Dynamic assemblies have no file on disk to reference, so they are left out
                // before Location is ever read.
                if (!asm.IsDynamic)
                {
                    try
                    {
                        // Catches the same kinds of failure as the platform loop. Because the set
                        // is shared, an application assembly loaded from a platform path was
                        // already added in the first loop and is not added twice.
                        if (!string.IsNullOrEmpty(asm.Location) && File.Exists(asm.Location) && addedPaths.Add(asm.Location))
                        {
                            references.Add(MetadataReference.CreateFromFile(asm.Location));
                        }
                    }
                    catch { }
                }
            }

            // The returned list is rebuilt from scratch on every compilation and is not cached
            // between calls.
            return references;
        }
        /// <summary>
        /// Turns a sequence into a table named after T. Each public property that IsSimpleType
        /// accepts becomes a column, in the order GetProperties returns them. Nested objects and
        /// collections are left out. A null sequence gives a table with columns and no rows.
        /// </summary>
        static public DataTable ToDataTable<T>(IEnumerable<T> data)
        {
            // DataTable adını dinamik olarak sınıF adından al
            DataTable dataTable = new DataTable(typeof(T).Name);

            // T tipindeki tüm öğelerin public özelliklerini al
            PropertyInfo[] props = typeof(T)
                                   .GetProperties()
                                   .Where(p => IsSimpleType(p.PropertyType))
                                   .ToArray();

            // Tüm özellikler için DataTable'da column oluştur
            foreach (PropertyInfo prop in props)
            {
                // Nullable tiplerin altındaki asıl tipi al (örneğin int?'ten int)
                var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                // Columns take the underlying type of a nullable property, since a DataColumn
                // cannot be of a Nullable type. Example: a decimal? property becomes a decimal
                // column. The byte[] branch gives back the same type it tests for.
                dataTable.Columns.Add(prop.Name, type == typeof(byte[]) ? typeof(byte[]) : type);
            }

            // Tüm öğeler için bir satır oluştur
            if (data != null)
            {
                // One row per item. Null property values are written as DBNull.Value, because a
                // DataRow column rejects plain null.
                foreach (T item in data)
                {
                    // Dolgu satırı yarat
                    DataRow row = dataTable.NewRow();

                    // Her bir özellik için değeri ata
                    foreach (PropertyInfo prop in props)
                    {
                        // Null değerler için DBNull.Value kullan
                        row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                    }

                    // Satırı tabloya ekle
                    dataTable.Rows.Add(row);
                }
            }

            // Doldurulmuş DataTable'ı döndür
            return dataTable;
        }
    


    /// <summary>
    /// Decides which property types ToDataTable turns into columns. Example: int? unwraps to int,
    /// which is primitive, so it becomes a column. List&lt;string&gt; is IEnumerable, so it is
    /// rejected. A class type matches none of the accepted types and is also rejected.
    /// </summary>
    private static bool IsSimpleType(Type type)
        {
            // Nullable tipleri işle
            var underlyingType = Nullable.GetUnderlyingType(type) ?? type;

            // string ve byte[] dışındaki koleksiyon tipleri kolon olarak alınmaz
            if (underlyingType != typeof(string) && underlyingType != typeof(byte[]))
            {
                // string and byte[] also implement IEnumerable, so they are exempted first; every
                // other collection type is rejected here before the type checks below.
                if (typeof(System.Collections.IEnumerable).IsAssignableFrom(underlyingType))
                    return false;
            }

            // Besides primitives and enums, only the listed value types, string and byte[] are
            // accepted; any other struct or class returns false.
            return underlyingType.IsPrimitive
                || underlyingType.IsEnum
                || underlyingType == typeof(string)
                || underlyingType == typeof(decimal)
                || underlyingType == typeof(DateTime)
                || underlyingType == typeof(DateTimeOffset)
                || underlyingType == typeof(TimeSpan)
                || underlyingType == typeof(DateOnly)
                || underlyingType == typeof(TimeOnly)
                || underlyingType == typeof(Guid)
                || underlyingType == typeof(byte[]);
        }
    }
}
