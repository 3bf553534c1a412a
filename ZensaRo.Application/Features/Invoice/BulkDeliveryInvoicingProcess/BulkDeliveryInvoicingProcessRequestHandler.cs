/*
 * Turns the delivery notes chosen in a request into saved invoices, working on DataTables. Handle
 * flattens the request DTOs into a table and reduces it to one row per invoice to create. When
 * customer grouping is on, one row can carry several comma-separated note IDs. Each row then gets
 * its return discount and delivery-customer data, and FaturaOlustur takes the table. For each row
 * it collects note headers and lines, prices the lines through CalculateBaseValues,
 * CalculateDiscounts, CalculateOtv and CalculateKdv, and totals them with AltToplamlariHesapla. It
 * then calls stored procedures in a fixed order: invoice number, header, lines, customer ledger
 * entry, VAT breakdown.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Enums;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Commercial.SaleInvoiceCalculateInvoiceLines;
using ZensaRo.Application.Models;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Interfaces;
using ZensaRo.Domain.Repositories;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Application.Enums;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Models.Parameter.Entity;

namespace ZensaRo.Application.Features.Invoice.BulkDeliveryInvoicingProcess
{
    /// <summary>
    /// MediatR handler for BulkDeliveryInvoicingProcessRequest. The primary-constructor
    /// dependencies are copied into readonly fields, and the Not1 to Not6 fields carry header notes
    /// from the note-reading step to the header-saving step inside FaturaOlustur.
    /// </summary>
    public class BulkDeliveryInvoicingProcessRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IInvoiceRepository invoiceRepository, IHttpContextAccessor contextAccessor) : IRequestHandler<BulkDeliveryInvoicingProcessRequest, Response<BulkDeliveryInvoicingProcessResponse>>
    {
        /// <summary>
        /// Runs every named stored procedure here through ExecuteQueryAsync or ExecuteScalarAsync,
        /// each with a dictionary of parameter names and values.
        /// </summary>
        private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;
        /// <summary>
        /// Gives the Fatura permission flag, which is checked once at the start of Handle.
        /// </summary>
        private readonly UserPermissionService _userpermission = permission;
        /// <summary>
        /// Supplies note-level queries: return discount, delivery customer, note lines, and the
        /// update that links a note's stock record to the new invoice number.
        /// </summary>
        private readonly IInvoiceRepository _invoiceRepository = invoiceRepository;
        /// <summary>
        /// Read for the current user's name, ID, full name and branch ID at the start of Handle.
        /// </summary>
        private readonly IHttpContextAccessor _contextAccessor = contextAccessor;
        string Not1 = "";
        string Not2 = "";
        string Not3 = "";
        string Not4 = "";
        string Not5 = "";
        string Not6 = "";
        /// <summary>
        /// Entry point. It checks permission, builds the per-invoice table, enriches it, and hands
        /// it to FaturaOlustur. It then answers with one success detail per requested DTO. Any
        /// exception, including the permission failure, becomes a Fail response instead of leaving
        /// the method.
        /// </summary>
        public async Task<Response<BulkDeliveryInvoicingProcessResponse>> Handle(BulkDeliveryInvoicingProcessRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The four user values are read before anything else because FaturaOlustur needs
                // them. The user name is stored as KayitYapanKullanici and the branch ID as
                // @SubeID on every saved record.
                var _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _UserId = _contextAccessor.HttpContext.User.GetUserIdValue();
                var _FullName = _contextAccessor.HttpContext.User.GetFullName();
                var _branchId = _contextAccessor.HttpContext.User.GetBranchId();
                List<BulkDeliveryInvoicingProcessResponseDetail> ReturnInformationList = new();

                // ForbiddenException is thrown inside the try block, so the catch at the end turns
                // it into a Fail response with its message rather than letting it propagate.
                if (!_userpermission.UserPermissions.Fatura) throw new ForbiddenException();

                // DataTable oluştur
                var dataTable = new DataTable();
                // The steps below read the notes under the Turkish column names of the invoice table.
                var kolonlar = new Dictionary<string, string> { ["InvoiceId"] = "FaturaID", ["CustomerId"] = "CariID", ["PostToCustomerTransaction"] = "CariHareketineIslensin",
                    ["PostToStockTransaction"] = "StokHareketineIslensin", ["PostToCustomerCurrencyTransaction"] = "CariDovizHareketineIsle", ["DefaultCurrencyId"] = "DovizVarsayilanID",
                    ["CurrencyCode"] = "DovizKod", ["IsForeignCurrency"] = "Dovizli", ["DefaultCurrencyRate"] = "DovizVarsayilanKur", ["IsElectronicDocument"] = "EBelge",
                    ["DeliveryCustomerId"] = "TeslimCariID", ["DeliveryCustomerCode"] = "TeslimCariKod", ["DeliveryCustomerName"] = "TeslimCariIsim", ["DeliveryCustomerAddress"] = "TeslimCariAdres",
                    ["DeliveryCustomerDistrict"] = "TeslimCariIlce", ["DeliveryCustomerCity"] = "TeslimCariIl", ["DeliveryCustomerCountry"] = "TeslimCariUlke",
                    ["DeliveryCustomerPhone"] = "TeslimCariTelefon", ["DeliveryCustomerMobilePhone"] = "TeslimCariCepTelefonu" };
                string Kolon(string ad) => kolonlar.TryGetValue(ad, out var k) ? k : ad;

                // Invoice entity'deki tüm property'leri DataTable'a ekle
                foreach (var prop in typeof(Application.Models.Invoice.Dtos.InvoiceAGDto).GetProperties())
                {
                    // Builds one column per InvoiceAGDto property. A Nullable<T> property is given
                    // column type T, because a DataTable column cannot be typed as Nullable; null
                    // values are stored as DBNull when the rows are filled.
                    dataTable.Columns.Add(Kolon(prop.Name), Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
                }

                foreach (var item in request.invoiceAGDtos)
                {
                    var row = dataTable.NewRow();
                    foreach (var prop in typeof(Application.Models.Invoice.Dtos.InvoiceAGDto).GetProperties())
                    {
                        // Copies each property into its column. A null becomes
                        // DBNull.Value, because a DataRow cell cannot hold a CLR null.
                        row[Kolon(prop.Name)] = prop.GetValue(item) ?? DBNull.Value;
                    }
                    dataTable.Rows.Add(row);
                }

                var dv = new DataView(dataTable);
                // ToTable with distinct set to true keeps only the listed columns and collapses
                // rows that match in all of them. Several DTOs belonging to the same note with
                // identical header data therefore yield one row.
                var filtrelenmisTable = dv.ToTable(true, "CariDovizHareketineIsle", "CariHareketineIslensin", "StokHareketineIslensin", "CariID", "FaturaID", "DovizVarsayilanID", "DovizKod", "Dovizli", "DovizVarsayilanKur", "EBelge", "TeslimCariKod", "TeslimCariID", "TeslimCariIsim", "TeslimCariAdres", "TeslimCariIlce", "TeslimCariIl", "TeslimCariUlke", "TeslimCariTelefon", "TeslimCariCepTelefonu");
                // Schema for the grouped result. Flags and IDs are kept as strings here, because
                // the grouping writes Convert.ToString values into them.
                DataTable table2 = new();
                table2.Columns.Add("CariID", typeof(string));
                table2.Columns.Add("FaturaID", typeof(string));
                table2.Columns.Add("CariHareketineIslensin", typeof(string));
                table2.Columns.Add("StokHareketineIslensin", typeof(string));
                table2.Columns.Add("CariDovizHareketineIsle", typeof(string));
                table2.Columns.Add("DovizVarsayilanID", typeof(int));
                table2.Columns.Add("DovizKod", typeof(string));
                table2.Columns.Add("Dovizli", typeof(string));
                table2.Columns.Add("DovizVarsayilanKur", typeof(string));
                table2.Columns.Add("EBelge", typeof(bool));
                table2.Columns.Add("TeslimCariKod", typeof(string));
                table2.Columns.Add("TeslimCariID", typeof(int));
                table2.Columns.Add("TeslimCariIsim", typeof(string));
                table2.Columns.Add("TeslimCariAdres", typeof(string));
                table2.Columns.Add("TeslimCariIlce", typeof(string));
                table2.Columns.Add("TeslimCariIl", typeof(string));
                table2.Columns.Add("TeslimCariUlke", typeof(string));
                table2.Columns.Add("TeslimCariTelefon", typeof(string));
                table2.Columns.Add("TeslimCariCepTelefonu", typeof(string));
                table2.Columns.Add("AltIskontoToplam", typeof(decimal));
                // With grouping, rows sharing CariID, the three posting flags and TeslimCariKod
                // become one invoice. For example, notes 12 and 15 for customer 7 with equal flags
                // give one row whose FaturaID is "12,15". All other values come from the first row
                // of the group.
                if (request.GroupBasedOnInvoicedCustomer)
                {
                    table2 = filtrelenmisTable.AsEnumerable()
                         .GroupBy(row => new
                         {
                             CariID = row.Field<int>("CariID"),
                             CariDovizHareketineIsle = row.Field<bool>("CariDovizHareketineIsle"),
                             CariHareketineIslensin = row.Field<bool>("CariHareketineIslensin"),
                             StokHareketineIslensin = row.Field<bool>("StokHareketineIslensin"),
                             TeslimCariKod = row.Field<string>("TeslimCariKod")
                         })
                        .Select(g =>
                        {
                            // The values are placed positionally in table2's column order, CariID
                            // first and TeslimCariKod last. A null DovizVarsayilanID is written as
                            // 0 and a null EBelge as False.
                            DataRow newRow = table2.NewRow();
                            newRow.ItemArray = new object[]
                            {
                                g.Select(r => Convert.ToString(r.Field<int>("CariID"))).First(),
                                string.Join(",", g.Select(r => Convert.ToString(r.Field<int>("FaturaID")))),
                                g.Select(r => Convert.ToString(r.Field<bool>("CariHareketineIslensin"))).First(),
                                g.Select(r => Convert.ToString(r.Field<bool>("StokHareketineIslensin"))).First(),
                                g.Select(r => Convert.ToString(r.Field<bool>("CariDovizHareketineIsle"))).First(),
                                g.Select(r => Convert.ToString(r.Field<int?>("DovizVarsayilanID").HasValue ? r.Field<int?>("DovizVarsayilanID") : 0)).First(),
                                g.Select(r => Convert.ToString(r.Field<string>("DovizKod"))).First(),
                                g.Select(r => Convert.ToString(r.Field<bool>("Dovizli"))).First(),
                                g.Select(r => Convert.ToString(r.Field<decimal>("DovizVarsayilanKur"))).First(),
                                g.Select(r => Convert.ToString(r.Field<bool?>("EBelge").GetValueOrDefault())).First(),
                                g.Select(r => Convert.ToString(r.Field<string>("TeslimCariKod"))).First()
                            };

                            return newRow;
                        })
                        .CopyToDataTable();
                }
                else
                {
                    // Without grouping every distinct note row is its own invoice. The discount
                    // column is added here so the enrichment loop can store each note's return
                    // discount.
                    filtrelenmisTable.Columns.Add("AltIskontoToplam", typeof(decimal));
                    table2 = filtrelenmisTable;
                }

                // Enriches each invoice row before any saving starts. The note's return discount
                // goes into AltIskontoToplam, and the delivery-customer record can replace the
                // delivery fields taken from the request.
                foreach (DataRow item in table2.Rows)
                {
                    // A grouped row's FaturaID lists its notes ("12,15"): the return discount is
                    // summed over them and the delivery customer is read from the first note.
                    string[] notIdleri = item["FaturaID"].ToString().Split(',');
                    decimal altIskonto = 0;
                    foreach (var notId in notIdleri)
                        altIskonto += await _invoiceRepository.InvoiceReturnDiscount(Convert.ToInt32(notId));
                    item["AltIskontoToplam"] = altIskonto;
                    var faturateslimcari = await _invoiceRepository.InvoiceReturnInvoiceDeliveryCustomer(Convert.ToInt32(notIdleri[0]));
                    if (faturateslimcari.Count > 0)
                    {
                        // The delivery fields are overwritten only when the first
                        // delivery-customer record has a TeslimCariID. Otherwise the row keeps the
                        // delivery data that arrived in the DTOs.
                        if (faturateslimcari.FirstOrDefault().TeslimCariID != null)
                        {
                            item["TeslimCariKod"] = faturateslimcari.FirstOrDefault().TeslimCariKod;
                            item["TeslimCariID"] = faturateslimcari.FirstOrDefault().TeslimCariID;
                            item["TeslimCariIsim"] = faturateslimcari.FirstOrDefault().TeslimCariIsim;
                            item["TeslimCariAdres"] = faturateslimcari.FirstOrDefault().TeslimCariAdres;
                            item["TeslimCariIlce"] = faturateslimcari.FirstOrDefault().TeslimCariIlce;
                            item["TeslimCariIl"] = faturateslimcari.FirstOrDefault().TeslimCariIl;
                            item["TeslimCariUlke"] = faturateslimcari.FirstOrDefault().TeslimCariUlke;
                            item["TeslimCariTelefon"] = faturateslimcari.FirstOrDefault().TeslimCariTelefon;
                            item["TeslimCariCepTelefonu"] = faturateslimcari.FirstOrDefault().TeslimCariCepTelefonu;
                        }
                    }
                }

                // All database work happens in FaturaOlustur. If it throws, no success details are
                // built and the catch returns a single Fail response.
                await FaturaOlustur(table2, request.fatTru, request, _UserName, _UserId, _FullName, _branchId);

                // Reached only when FaturaOlustur finished without an exception. Every DTO in the
                // request is then reported as successful with the same completion message,
                // whichever invoice it ended up in.
                foreach (var item in request.invoiceAGDtos)
                {
                    ReturnInformationList.Add(new BulkDeliveryInvoicingProcessResponseDetail
                    {
                        InvoiceId = item.InvoiceId,
                        Message = "İşlem Tamamlanmıştır!..",
                        IsSuccess = true

                    });
                }

                return Response<BulkDeliveryInvoicingProcessResponse>.SuccessResult(new BulkDeliveryInvoicingProcessResponse
                {
                    ReturnInformationList = ReturnInformationList
                });
            }
            catch (Exception ex)
            {
                // Turns any exception thrown in this method or in FaturaOlustur into a failed
                // Response whose message includes the exception text.
                return Response<BulkDeliveryInvoicingProcessResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
        /// <summary>
        /// Builds and saves one invoice per table row. It loads stock parameters, gathers header
        /// notes and note lines, then prices the lines and the totals. Saving follows a fixed order
        /// because later steps need earlier results: lines and VAT rows need the header's returned
        /// faturaID, and lines and the ledger entry use the generated FaturaNo.
        /// </summary>
        private async Task FaturaOlustur(DataTable table, InvoiceOperation islem, BulkDeliveryInvoicingProcessRequest bulkDeliveryInvoicingProcessRequest, string _UserName, string _UserId, string _FullName, string _branchId)
        {

            // Parametreleri al
            GenelParametre stokParametre = new GenelParametre();

            // The stock parameter module is SatisFaturasi when the operation is SatisIrsaliyesi
            // and AlisFaturasi for every other value.
            var parameters = new Dictionary<string, object> { { "Modul", islem == InvoiceOperation.SatisIrsaliyesi ? "SatisFaturasi" : "AlisFaturasi" } };
            GenelParametre parametrestok = new GenelParametre();
            var stokParametreleri = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", parameters);

            // Maps each stock parameter row onto parametrestok by name. Flag parameters count as
            // true only when their first character is 'E', and unknown names are ignored.
            foreach (var parametre in stokParametreleri.Data)
            {
                string value = parametre.Deger?.ToString();

                // A parameter with a null or empty value is skipped, so the matching parametrestok
                // property keeps its default value.
                if (string.IsNullOrEmpty(value))
                    continue;
                switch (parametre.ParametreAdi)
                {
                    case "OndalikFiyat":
                        parametrestok.Ondalik = value ?? "2";
                        parametrestok.OndalikFiyat = value ?? "2"; break;
                    case "GenelToplamOndalik":
                        parametrestok.GenelToplamOndalik = value ?? "2"; break;
                    case "StokKodunuOtomatikVer":
                        parametrestok.StokKodunuOtomatikVer = value == null ? ' ' : Convert.ToChar(value); break;
                    case "Varsayilan_EksiBakiyedeDurdur":
                        parametrestok.Varsayilan_EksiBakiyedeDurdur = value == null ? false : Convert.ToChar(value) == 'E'; break;
                    case "Varsayilan_EksiBakiyeUyarisi":
                        parametrestok.Varsayilan_EksiBakiyeUyarisi = value == null ? false : Convert.ToChar(value) == 'E'; break;
                    case "Varsayilan_LimitAsimindaDurdur":
                        parametrestok.Varsayilan_LimitAsimindaDurdur = value == null ? false : Convert.ToChar(value) == 'E'; break;
                    case "Varsayilan_LimitAsimindaUyar":
                        parametrestok.Varsayilan_LimitAsimindaUyar = value == null ? false : Convert.ToChar(value) == 'E'; break;
                    case "VarsayilanOlcuBirimi":
                        parametrestok.Varsayilan_OlcuBirimi = value == null ? "" : value; break;
                    case "BarkoduOtomatikVer":
                        parametrestok.BarkodKodunuOtomatikVer = value == null ? false : Convert.ToChar(value) == 'E'; break;
                    case "SeriTakibi":
                        parametrestok.SeriTakibi = value == null ? false : Convert.ToChar(value) == 'E'; break;
                    case "VarsayilanKdvOrani":
                        parametrestok.VarsayilanKdvOrani = value == null ? "" : value; break;
                    case "DepoKullan":
                        parametrestok.DepoKullan = value == null ? false : Convert.ToChar(value) == 'E'; break;
                }
            }
            // Each row describes one invoice. Its FaturaID may be a single note ID or a
            // comma-separated list of note IDs produced by the grouping.
            foreach (DataRow item in table.Rows)
            {
                Not1 = Not2 = Not3 = Not4 = Not5 = Not6 = "";

                // Iterates over every note ID in the row. For example, "12,15" yields two passes,
                // one reading the header of note 12 and one reading note 15.
                string[] faturaId = item["FaturaID"].ToString().Split(','); int i = 0;
                while (i < faturaId.Count())
                {
                    // Fatura Üst Bilgileri
                    var FaturaBilgileri = new Dictionary<string, object> { { "@FaturaID", faturaId[i] } };
                    // Reads the header of one note. Only its six description fields are used, and
                    // they feed the notes of the invoice being built.
                    var faturaustbilgialDapper = await _storedProcedureRepository.ExecuteQueryAsync<Application.Models.Invoice.Entity.FaturaBilgileri>("p_fat_FaturaUstBilgiGetir", FaturaBilgileri);
                    // A null result from the repository stops the whole batch with
                    // NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException. Handle then
                    // turns that into a Fail response.
                    if (faturaustbilgialDapper == null)
                        throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");


                    // Each non-empty description is prepended with a trailing comma. For example,
                    // Aciklama1 "A" on the first note and "B" on the second give "A," and then
                    // "B,A,"; the later note's text comes first.
                    foreach (var faturaBilgisi in faturaustbilgialDapper.Data)
                    {
                        if (faturaBilgisi.Aciklama1.ToString().Length > 0)
                        {
                            Not1 = faturaBilgisi.Aciklama1.ToString() + "," + Not1.Trim();
                        }
                        if (faturaBilgisi.Aciklama2.ToString().Length > 0)
                        {
                            Not2 = faturaBilgisi.Aciklama2.ToString() + "," + Not2.Trim();
                        }
                        if (faturaBilgisi.Aciklama3.ToString().Length > 0)
                        {
                            Not3 = faturaBilgisi.Aciklama3.ToString() + "," + Not3.Trim();
                        }
                        if (faturaBilgisi.Aciklama4.ToString().Length > 0)
                        {
                            Not4 = faturaBilgisi.Aciklama4.ToString() + "," + Not4.Trim();
                        }
                        if (faturaBilgisi.Aciklama5.ToString().Length > 0)
                        {
                            Not5 = faturaBilgisi.Aciklama5.ToString() + "," + Not5.Trim();
                        }
                        if (faturaBilgisi.Aciklama6.ToString().Length > 0)
                        {
                            Not6 = faturaBilgisi.Aciklama6.ToString() + "," + Not6.Trim();
                        }
                    }
                    i++;
                }

                // Removes the single trailing comma left by the prepending. "B,A," becomes "B,A",
                // while an empty note stays empty.
                if (Not1.Length > 0)
                {
                    Not1 = Not1.Substring(0, Not1.Length - 1);
                }
                if (Not2.Length > 0)
                {
                    Not2 = Not2.Substring(0, Not2.Length - 1);
                }
                if (Not3.Length > 0)
                {
                    Not3 = Not3.Substring(0, Not3.Length - 1);
                }
                if (Not4.Length > 0)
                {
                    Not4 = Not4.Substring(0, Not4.Length - 1);
                }
                if (Not5.Length > 0)
                {
                    Not5 = Not5.Substring(0, Not5.Length - 1);
                }
                if (Not6.Length > 0)
                {
                    Not6 = Not6.Substring(0, Not6.Length - 1);
                }


                // Loads the stock lines of every note in the row's FaturaID, and
                // converts them into BulkInvoiceDetail objects for pricing.
                var bulkInvoicebyId = new List<BulkInvoice>();
                foreach (var notId in faturaId)
                    bulkInvoicebyId.AddRange(await _invoiceRepository.GetByBulkInvoiceIdAsync(Convert.ToInt32(notId)));
                var bulkInvoiceDetails = new List<BulkInvoiceDetail>();
                // With AccumulateStocks a line of an item not yet in the list is copied, and later
                // lines of the same item are merged into that line. Without it, every note line
                // becomes its own invoice line.
                foreach (var dr in bulkInvoicebyId)
                {
                    if (bulkDeliveryInvoicingProcessRequest.AccumulateStocks)
                    {

                        // Lines match when barcode (null treated as empty), stock code, unit
                        // and price are equal. When UseWarehouse is true the warehouse must
                        // also match; otherwise lines from different warehouses merge.
                        var existing = bulkInvoiceDetails.FirstOrDefault(x =>
                        (x.Barkod ?? "") == (dr.Barkod ?? "") &&
                        x.StokKod == dr.StokKod &&
                        x.Birim == dr.Birim &&
                        x.Fiyat == dr.Fiyat &&
                        (bulkDeliveryInvoicingProcessRequest.UseWarehouse ? x.DepoID == dr.DepoID : true)
                        );

                        if (existing == null)
                        {
                            // The copy has StokHareketleriID -1 and Seri "H". BaglantiID keeps the
                            // source transaction ID and BaglantiBelgeNo the source note number, so
                            // the source can be corrected and linked later. A null OzgulKutle
                            // becomes 0.
                            BulkInvoiceDetail row = new()
                            {
                                Sira = dr.Sira,
                                StokHareketleriID = -1,
                                SubeID = dr.SubeID,
                                StokID = dr.StokID,
                                StokKod = dr.StokKod,
                                StokIsim = dr.StokIsim,
                                Barkod = dr.Barkod,
                                IslemTarihi = dr.IslemTarihi,
                                BelgeNo = dr.BelgeNo,
                                BelgeTipi = dr.BelgeTipi,
                                DepoID = dr.DepoID,
                                Plasiyer = dr.Plasiyer,
                                GC = dr.GC,
                                Miktar = dr.Miktar,
                                Birim = dr.Birim,
                                TemelMiktar = dr.TemelMiktar,
                                TemelBirim = dr.TemelBirim,
                                Fiyat = dr.Fiyat,
                                Tutar = dr.Tutar,
                                DovizFiyat = dr.DovizFiyat,
                                DovizID = dr.DovizID,
                                DovizKod = dr.DovizKod,
                                DovizTutar = dr.DovizTutar,
                                Aciklama = dr.Aciklama,
                                KayitTarihi = dr.KayitTarihi,
                                KayitYapanKullanici = dr.KayitYapanKullanici,
                                DuzenlemeTarihi = dr.DuzenlemeTarihi,
                                DuzenlemeYapanKullanici = dr.DuzenlemeYapanKullanici,
                                Kur = dr.Kur,
                                Kdv = dr.Kdv,
                                KdvDahil = dr.KdvDahil,
                                KdvliBirimFiyat = dr.KdvliBirimFiyat,
                                KdvliTutar = dr.KdvliTutar,
                                Otv = dr.Otv,
                                OtvliBirimFiyat = dr.OtvliBirimFiyat,
                                OtvliTutar = dr.OtvliTutar,
                                OtvTutari = dr.OtvTutari,
                                Iskonto1 = dr.Iskonto1,
                                Iskonto2 = dr.Iskonto2,
                                Iskonto3 = dr.Iskonto3,
                                Iskonto4 = dr.Iskonto4,
                                Iskonto5 = dr.Iskonto5,
                                Iskonto6 = dr.Iskonto6,
                                IskontoTutar1 = dr.IskontoTutar1,
                                IskontoTutar2 = dr.IskontoTutar2,
                                IskontoTutar3 = dr.IskontoTutar3,
                                IskontoTutar4 = dr.IskontoTutar4,
                                IskontoTutar5 = dr.IskontoTutar5,
                                IskontoTutar6 = dr.IskontoTutar6,
                                IndirimliTutar = dr.IndirimliTutar,
                                IndirimTutari = dr.IndirimTutari,
                                KdvliIndirimliTutar = dr.KdvliIndirimliTutar,
                                Vade = dr.Vade,
                                TevkifatPay = dr.TevkifatPay,
                                TevkifatPayda = dr.TevkifatPayda,
                                Aciklama1 = dr.Aciklama1,
                                Aciklama2 = dr.Aciklama2,
                                Aciklama3 = dr.Aciklama3,
                                Aciklama4 = dr.Aciklama4,
                                Aciklama5 = dr.Aciklama5,
                                Aciklama6 = dr.Aciklama6,
                                KdvTutari = dr.KdvTutari,
                                Seri = "H",
                                LimitUyarisi = dr.LimitUyarisi,
                                EksiBakiyeUyarisi = dr.EksiBakiyeUyarisi,
                                LimitDisindaIslemiDurdur = dr.LimitDisindaIslemiDurdur,
                                EksiBakiyedeIslemiDurdur = dr.EksiBakiyedeIslemiDurdur,
                                EskiMiktar = dr.EskiMiktar,
                                MinimumStok = dr.MinimumStok,
                                MaxsimumStok = dr.MaxsimumStok,
                                Hizmet = dr.Hizmet,
                                BaglantiID = dr.StokHareketleriID,
                                BaglantiBelgeNo = dr.BelgeNo,
                                KdvsizBirimFiyat = dr.KdvsizBirimFiyat,
                                KdvsizIndirimliBirimFiyat = dr.KdvsizIndirimliBirimFiyat,
                                GrupKodu1ID = dr.GrupKodu1ID,
                                OzgulKutle = dr.OzgulKutle ?? 0
                            };
                            bulkInvoiceDetails.Add(row);
                        }

                        else
                        {
                            // Null quantities count as zero. Merging 5 units from IRS1 into an
                            // existing 3-unit line from IRS2 gives 8 units and BaglantiBelgeNo
                            // "IRS2,IRS1".
                            existing.Miktar = existing.Miktar.GetValueOrDefault() + dr.Miktar.GetValueOrDefault();
                            existing.BaglantiBelgeNo = existing.BaglantiBelgeNo + "," + dr.BelgeNo;
                        }
                    }
                    else
                    {
                        // Non-accumulating path: each source line is copied field for field with
                        // the same -1 ID, "H" series and links back to its source transaction and
                        // note.
                        BulkInvoiceDetail row = new()
                        {
                            Sira = dr.Sira,
                            StokHareketleriID = -1,
                            SubeID = dr.SubeID,
                            StokID = dr.StokID,
                            StokKod = dr.StokKod,
                            StokIsim = dr.StokIsim,
                            Barkod = dr.Barkod,
                            IslemTarihi = dr.IslemTarihi,
                            BelgeNo = dr.BelgeNo,
                            BelgeTipi = dr.BelgeTipi,
                            DepoID = dr.DepoID,
                            Plasiyer = dr.Plasiyer,
                            GC = dr.GC,
                            Miktar = dr.Miktar,
                            Birim = dr.Birim,
                            TemelMiktar = dr.TemelMiktar,
                            TemelBirim = dr.TemelBirim,
                            Fiyat = dr.Fiyat,
                            Tutar = dr.Tutar,
                            DovizFiyat = dr.DovizFiyat,
                            DovizID = dr.DovizID,
                            DovizKod = dr.DovizKod,
                            DovizTutar = dr.DovizTutar,
                            Aciklama = dr.Aciklama,
                            KayitTarihi = dr.KayitTarihi,
                            KayitYapanKullanici = dr.KayitYapanKullanici,
                            DuzenlemeTarihi = dr.DuzenlemeTarihi,
                            DuzenlemeYapanKullanici = dr.DuzenlemeYapanKullanici,
                            Kur = dr.Kur,
                            Kdv = dr.Kdv,
                            KdvDahil = dr.KdvDahil,
                            KdvliBirimFiyat = dr.KdvliBirimFiyat,
                            KdvliTutar = dr.KdvliTutar,
                            Otv = dr.Otv,
                            OtvliBirimFiyat = dr.OtvliBirimFiyat,
                            OtvliTutar = dr.OtvliTutar,
                            OtvTutari = dr.OtvTutari,
                            Iskonto1 = dr.Iskonto1,
                            Iskonto2 = dr.Iskonto2,
                            Iskonto3 = dr.Iskonto3,
                            Iskonto4 = dr.Iskonto4,
                            Iskonto5 = dr.Iskonto5,
                            Iskonto6 = dr.Iskonto6,
                            IskontoTutar1 = dr.IskontoTutar1,
                            IskontoTutar2 = dr.IskontoTutar2,
                            IskontoTutar3 = dr.IskontoTutar3,
                            IskontoTutar4 = dr.IskontoTutar4,
                            IskontoTutar5 = dr.IskontoTutar5,
                            IskontoTutar6 = dr.IskontoTutar6,
                            IndirimliTutar = dr.IndirimliTutar,
                            IndirimTutari = dr.IndirimTutari,
                            KdvliIndirimliTutar = dr.KdvliIndirimliTutar,
                            Vade = dr.Vade,
                            TevkifatPay = dr.TevkifatPay,
                            TevkifatPayda = dr.TevkifatPayda,
                            Aciklama1 = dr.Aciklama1,
                            Aciklama2 = dr.Aciklama2,
                            Aciklama3 = dr.Aciklama3,
                            Aciklama4 = dr.Aciklama4,
                            Aciklama5 = dr.Aciklama5,
                            Aciklama6 = dr.Aciklama6,
                            KdvTutari = dr.KdvTutari,
                            Seri = "H",
                            LimitUyarisi = dr.LimitUyarisi,
                            EksiBakiyeUyarisi = dr.EksiBakiyeUyarisi,
                            LimitDisindaIslemiDurdur = dr.LimitDisindaIslemiDurdur,
                            EksiBakiyedeIslemiDurdur = dr.EksiBakiyedeIslemiDurdur,
                            EskiMiktar = dr.EskiMiktar,
                            MinimumStok = dr.MinimumStok,
                            MaxsimumStok = dr.MaxsimumStok,
                            Hizmet = dr.Hizmet,
                            BaglantiID = dr.StokHareketleriID,
                            BaglantiBelgeNo = dr.BelgeNo,
                            KdvsizBirimFiyat = dr.KdvsizBirimFiyat,
                            KdvsizIndirimliBirimFiyat = dr.KdvsizIndirimliBirimFiyat,
                            GrupKodu1ID = dr.GrupKodu1ID,
                            OzgulKutle = dr.OzgulKutle ?? 0
                        };
                        bulkInvoiceDetails.Add(row);
                    }

                }
                string sorgu = "";
                // Prices every collected line in the order collected, one DataTable row per
                // BulkInvoiceDetail. This table is the input to the totals, the line inserts and
                // the VAT breakdown.
                DataTable kalemler = FaturaKalemDetayHesapla(bulkInvoiceDetails, stokParametre, sorgu);

                // Fatura Alt Bilgileri
                string[] fatid = item["FaturaID"].ToString().Split(',');

                string faturaid = "";
                // Builds a quoted, comma-terminated ID list. For example, "12,15" becomes
                // "'12','15',", the format sent as @KISIT to the correction procedure.
                for (int k = 0; k < fatid.Count(); k++)
                    faturaid += "'" + fatid[k] + "',";

                // The delivery-note correction procedure runs only when both AccumulateStocks and
                // ProcessTheStockTransactionInTheInvoice are set. It receives the quoted list
                // without its last comma, such as "'12','15'".
                if (bulkDeliveryInvoicingProcessRequest.AccumulateStocks)
                {
                    if (bulkDeliveryInvoicingProcessRequest.ProcessTheStockTransactionInTheInvoice)
                    {
                        string sil = faturaid;
                        sil = sil.Substring(0, sil.Length - 1);
                        var parameterssil = new Dictionary<string, object> { { "@KISIT", sil } };
                        await _storedProcedureRepository.ExecuteQueryAsync<string>("p_fat_IrsaliyeFaturaDuzelt", parameterssil);
                    }
                }
                // Strips the trailing comma and the quotes and writes the list back to the row.
                // "'12','15'," ends as "12,15", which later becomes the @KISIT of the customer
                // correction.
                faturaid = faturaid.Substring(0, faturaid.Length - 1);
                item["FaturaID"] = faturaid.Replace("'", "");

                // Renumbers Sira from 1 in table order, so the saved invoice lines are numbered
                // consecutively.
                for (int j = 0; j < kalemler.Rows.Count; j++)
                {
                    kalemler.Rows[j]["Sira"] = j + 1;
                }

                // Looks up the invoicing customer by the row's CariID. Name, address, tax data and
                // e-invoice data for the header come from this lookup.
                var cariKayitParameters = new Dictionary<string, object> { { "@Id", item["CariID"] } };
                // Cari Bilgileri
                var resultcustomer = await _storedProcedureRepository.ExecuteQueryAsync<CariGenelBilgileriGetir>("p_CariGenelBilgileriGetir", cariKayitParameters);

                // Defaults for the case where the customer lookup returns no records: cariID is -1
                // and all texts are empty. The header still takes CariID from the row itself.
                int cariID = -1;
                string cariIsim = "";
                string adres = "";
                string telefon1 = "";
                string ceptelefonu = "";
                string vergiDairesi = "";
                string vergiNumarasi = "";
                string il = "";
                string ilce = "";
                string ulke = "";
                string ulkeKod = "";

                // The GIB document fields and mailbox are filled only when the EFaturaKullan
                // general parameter is on; otherwise they stay empty and are not sent.
                string GibBelgeTipi = "";
                string GibBelgeTuru = "";
                string MailKutusu = "";

                // Genel Ayarları Getir
                var paramsGenelAyarlar = new Dictionary<string, object> { { "Modul", "Genel" } };
                IDGenelParametreler parametregenel = new();
                // Loads the general module's parameters through the same procedure as the stock
                // parameters, once per invoice row. A flag is true only when its value is exactly
                // "E"; here only EFaturaKullan affects the saved data.
                var genelParametreleri = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", paramsGenelAyarlar);
                foreach (var parametre in genelParametreleri.Data)
                {
                    string value = parametre.Deger?.ToString();

                    if (string.IsNullOrEmpty(value))
                        continue;
                    switch (parametre.ParametreAdi)
                    {
                        case "RehberdeFiyatGoster":
                            parametregenel.StokRehberdeFiyatGoster = value == "E"; break;
                        case "PlasiyerUygulamasi":
                            parametregenel.PlasiyerUygulamasi = value == "E"; break;
                        case "DovizKullan":
                            parametregenel.DovizKullan = value == "E"; break;
                        case "DovizHareketineIsle":
                            parametregenel.DovizHareketineIsle = value == "E"; break;
                        case "AnlikAramaCari":
                            parametregenel.AnlikAramaCari = value == "E"; break;
                        case "AnlikAramaStok":
                            parametregenel.AnlikAramaStok = value == "E"; break;
                        case "RenkIrsaliye":
                            parametregenel.RenkIrsaliye = (value); break;
                        case "RenkFatura":
                            parametregenel.RenkFatura = value; break;
                        case "RenkSiparis":
                            parametregenel.RenkSiparis = value; break;
                        case "RenkTalepTeklif":
                            parametregenel.RenkTalep = value; break;
                        case "RenkIade":
                            parametregenel.RenkIade = value; break;
                        case "RenkKonsinye":
                            parametregenel.RenkKonsinye = value; break;
                        case "RenkProforma":
                            parametregenel.RenkProforma = value; break;
                        case "RenkHizliSatis":
                            parametregenel.RenkHizliSatis = value; break;
                        case "RenkRestaurant":
                            parametregenel.RenkRestaurant = value; break;
                        case "IkinciVeritabanı":
                            parametregenel.IkinciVeritabani = value; break;
                        case "EFaturaKullan":
                            parametregenel.EFaturaKullan = value == "E"; break;
                        case "InteraktifKullan":
                            parametregenel.InteraktifKullan = value == "E"; break;
                        case "EIrsaliyeKullan":
                            parametregenel.EIrsaliyeKullan = value == "E"; break;
                        case "EAdisyonKullan":
                            parametregenel.EAdisyonKullan = value == "E"; break;
                        case "EFaturaOtomatikGirisYap":
                            parametregenel.EFaturaOtomatikGirisYap = value == "E"; break;
                    }
                }



                // Customer fields are taken from the first record returned; any further records
                // are ignored.
                if (resultcustomer.Data.Count() > 0)
                {

                    cariID = Convert.ToInt32(resultcustomer.Data.FirstOrDefault().CariID);
                    var cariKod = Convert.ToString(resultcustomer.Data.FirstOrDefault().CariKod);
                    cariIsim = Convert.ToString(resultcustomer.Data.FirstOrDefault().CariIsim);
                    adres = Convert.ToString(resultcustomer.Data.FirstOrDefault().Adres);
                    telefon1 = Convert.ToString(resultcustomer.Data.FirstOrDefault().Telefon1);
                    ceptelefonu = Convert.ToString(resultcustomer.Data.FirstOrDefault().CepTelefonu);
                    vergiDairesi = Convert.ToString(resultcustomer.Data.FirstOrDefault().VergiDairesi);
                    // The tax number falls back to TCKimlikNo when VergiNumarasi converts to an
                    // empty string.
                    vergiNumarasi = Convert.ToString(resultcustomer.Data.FirstOrDefault().VergiNumarasi).Length > 0 ? resultcustomer.Data.FirstOrDefault().VergiNumarasi.ToString() : resultcustomer.Data.FirstOrDefault().TCKimlikNo.ToString();
                    var dovizKod = Convert.ToString(resultcustomer.Data.FirstOrDefault().DovizKod);
                    il = Convert.ToString(resultcustomer.Data.FirstOrDefault().Il);
                    ilce = Convert.ToString(resultcustomer.Data.FirstOrDefault().Ilce);
                    ulke = Convert.ToString(resultcustomer.Data.FirstOrDefault().Ulke);
                    ulkeKod = Convert.ToString(resultcustomer.Data.FirstOrDefault().UlkeKodu);
                    // With e-invoicing on, the customer's invoice type is upper-cased, and its
                    // default invoice kind and mailbox are stored for the header's GIB parameters.
                    if (parametregenel.EFaturaKullan)
                    {
                        GibBelgeTipi = Convert.ToString(resultcustomer.Data.FirstOrDefault().FaturaTipi).ToUpper();
                        GibBelgeTuru = Convert.ToString(resultcustomer.Data.FirstOrDefault().VarsayilanFaturaTuru);
                        MailKutusu = Convert.ToString(resultcustomer.Data.FirstOrDefault().MailKutusu);

                    }
                }

                // Alt Toplamları Hesapla
                FaturaAltToplam alttoplam = AltToplamlariHesapla(kalemler, Convert.ToDecimal(item["AltIskontoToplam"]), parametrestok);

                // Fatura No Oluştur
                string FaturaNo = "";
                // The number procedure is called with @ID -1. The @TIP value depends on the
                // operation: SF for SatisFaturasi and SatisIrsaliyesi, AF for AlisFaturasi and
                // AlisIrsaliyesi, and for any other operation @TIP is not added at all.
                var faturaNoParameters = new Dictionary<string, object>
                {
                    { "@ID", -1 }
                };

                switch (islem)
                {
                    case InvoiceOperation.SatisFaturasi:
                    case InvoiceOperation.SatisIrsaliyesi:
                        faturaNoParameters.Add("@TIP", "SF");
                        break;
                    case InvoiceOperation.AlisFaturasi:
                    case InvoiceOperation.AlisIrsaliyesi:
                        faturaNoParameters.Add("@TIP", "AF");
                        break;
                }

                var faturaNoResult = await _storedProcedureRepository.ExecuteQueryAsync<string>("p_fat_FaturaNoOlustur", faturaNoParameters);
                // The first string returned is the new invoice number. It is stored on the header
                // and used as BelgeNo for each line and FisNo for the ledger entry.
                FaturaNo = faturaNoResult.Data.FirstOrDefault();

                // --- Fatura Üstünü Kaydet ---
                var parametersfatura = new Dictionary<string, object>();
                // @FaturaID -1 asks p_fat_FaturaKaydet to create a header. Its type is SF for
                // SatisIrsaliyesi and AF otherwise, and FaturaTipi is fixed at "F".
                parametersfatura.Add("@FaturaID", -1);
                parametersfatura.Add("@SubeID", _branchId);
                parametersfatura.Add("@FaturaTuru", islem == InvoiceOperation.SatisIrsaliyesi ? "SF" : "AF");
                parametersfatura.Add("@FaturaTipi", "F");
                parametersfatura.Add("@FaturaNo", FaturaNo);
                // The invoice date and due date use today's date with no time part. The invoice
                // time is passed separately as the short time string.
                parametersfatura.Add("@FaturaTarihi", Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")));
                parametersfatura.Add("@FaturaSaati", DateTime.Now.ToShortTimeString());
                parametersfatura.Add("@VadeGunu", "0");
                parametersfatura.Add("@VadeTarihi", Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")));
                parametersfatura.Add("@AK", "A");
                parametersfatura.Add("@GrupKodu1ID", 0);
                parametersfatura.Add("@GrupKodu2ID", 0);
                parametersfatura.Add("@Muhasebelestirilmis", true);
                parametersfatura.Add("@FaturasiKesilmis", false);
                parametersfatura.Add("@FaturasiIptal", false);
                // The row's two posting flags are passed negated. A row value of False is sent as
                // True here, and the same value later triggers the ledger entry and marks the
                // lines Islenmis.
                parametersfatura.Add("@CariHareketineIslensin", !Convert.ToBoolean(item["CariHareketineIslensin"]));
                parametersfatura.Add("@StokHareketineIslensin", !Convert.ToBoolean(item["StokHareketineIslensin"]));
                // The header discount is the note's return discount from the enrichment step.
                // Every total comes from the string fields of alttoplam and is converted back to
                // decimal.
                parametersfatura.Add("@IskontoTutari", Convert.ToDecimal(item["AltIskontoToplam"]));
                parametersfatura.Add("@IskontoOrani", 0);
                parametersfatura.Add("@Toplam", Convert.ToDecimal(alttoplam.txtToplam));
                parametersfatura.Add("@AraToplam", Convert.ToDecimal(alttoplam.txtAraToplam));
                parametersfatura.Add("@SatirIskontosu", Convert.ToDecimal(alttoplam.txtSatirIskontosu));
                parametersfatura.Add("@HesaplananKdv", Convert.ToDecimal(alttoplam.txtHesaplananKdv));
                parametersfatura.Add("@AltIskonto", Convert.ToDecimal(alttoplam.txtAltIskonto));
                parametersfatura.Add("@TevkifatTutari", Convert.ToDecimal(alttoplam.txtTevkifatTutari));
                parametersfatura.Add("@ToplamIskonto", Convert.ToDecimal(alttoplam.txtToplamIskonto));
                parametersfatura.Add("@OdenecekKdv", Convert.ToDecimal(alttoplam.txtOdenecekKdv));
                parametersfatura.Add("@GenelToplam", Convert.ToDecimal(alttoplam.txtTLGenelToplam));
                parametersfatura.Add("@PlasiyerID", -1);
                // CariID comes from the invoice row, while name, address, tax and contact data
                // come from the customer lookup and stay empty when it found nothing.
                parametersfatura.Add("@CariID", Convert.ToInt32(item["CariID"]));
                parametersfatura.Add("@CariIsim", cariIsim);
                parametersfatura.Add("@CariAdres", adres);
                parametersfatura.Add("@CariVergiDairesi", vergiDairesi);
                parametersfatura.Add("@CariVergiNumarasi", vergiNumarasi);
                parametersfatura.Add("@CariTelefon", telefon1);
                parametersfatura.Add("@CariCepTelefonu", ceptelefonu);
                parametersfatura.Add("@CariIlce", ilce);
                parametersfatura.Add("@CariIl", il);
                parametersfatura.Add("@CariUlke", ulke);
                parametersfatura.Add("@UlkeKod", ulkeKod);

                // Delivery-customer values are passed straight from the row. They may be DBNull
                // when neither the DTOs nor the delivery-customer lookup supplied them.
                parametersfatura.Add("@TeslimCariID", item["TeslimCariID"]);
                parametersfatura.Add("@TeslimCariIsim", item["TeslimCariIsim"]?.ToString());
                parametersfatura.Add("@TeslimCariAdres", item["TeslimCariAdres"]);
                parametersfatura.Add("@TeslimCariIlce", item["TeslimCariIlce"]);
                parametersfatura.Add("@TeslimCariIl", item["TeslimCariIl"]);
                parametersfatura.Add("@TeslimCariUlke", item["TeslimCariUlke"]);
                parametersfatura.Add("@TeslimCariTelefon", item["TeslimCariTelefon"]);
                parametersfatura.Add("@TeslimCariCepTelefonu", item["TeslimCariCepTelefonu"]);

                // The header notes are the comma-joined Aciklama texts gathered from the note
                // headers above.
                parametersfatura.Add("@Aciklama1", Not1);
                parametersfatura.Add("@Aciklama2", Not2);
                parametersfatura.Add("@Aciklama3", Not3);
                parametersfatura.Add("@Aciklama4", Not4);
                parametersfatura.Add("@Aciklama5", Not5);
                parametersfatura.Add("@Aciklama6", Not6);
                parametersfatura.Add("@KayitYapanKullanici", _UserName);
                parametersfatura.Add("@GelenIrsaliye", true);
                parametersfatura.Add("@Gecici", false);
                parametersfatura.Add("@GeciciID", "-1");
                parametersfatura.Add("@dtKalemler", null);
                parametersfatura.Add("@dtFaturaKapali", null);
                parametersfatura.Add("@EkKesintiler", 0);
                parametersfatura.Add("@OtvTutari", Convert.ToDecimal(alttoplam.txtOtvTutari));
                parametersfatura.Add("@CariDovizHareketineIsle", Convert.ToBoolean(item["CariDovizHareketineIsle"]));
                parametersfatura.Add("@Dovizli", Convert.ToBoolean(item["Dovizli"]));
                parametersfatura.Add("@DovizVarsayilanID", Convert.ToString(item["DovizKod"]));
                parametersfatura.Add("@DovizVarsayilanKur", Convert.ToDecimal(item["DovizVarsayilanKur"]));
                string kontrolEDResim = item["DovizKod"].ToString();

                // The GIB parameters are sent only when e-invoicing is on. @GibBelge is always
                // "SATIS", and @EBelge comes from the row's EBelge flag.
                if (parametregenel.EFaturaKullan)
                {

                    parametersfatura.Add("@GibBelgeTipi", GibBelgeTipi);
                    parametersfatura.Add("@GibBelgeTuru", GibBelgeTuru);
                    parametersfatura.Add("@GibBelge", "SATIS");
                    parametersfatura.Add("@GibPostaKutusu", MailKutusu);
                    parametersfatura.Add("@EBelge", Convert.ToBoolean(item["EBelge"]));
                }

                // Fatura Üstünü Kaydetmek İçin Hazırlıyoruz
                var result = await _storedProcedureRepository.ExecuteQueryAsync<decimal>(
                    "p_fat_FaturaKaydet",
                    parametersfatura);

                // A failed header save throws with the procedure's error message, ending the batch
                // before any of this invoice's lines are written.
                if (!result.IsSuccess)
                    throw new Exception(result.ErrorMessage);

                // Dönüş değeri decimal olarak FaturaID alıyoruz
                decimal faturaIDRaw = result.Data.FirstOrDefault();
                int faturaID = Convert.ToInt32(faturaIDRaw);

                // Both start at zero and sum the lines' quantity × rate and quantity. The ledger
                // rate divides kaydetKur by miktarToplam only when kaydetKur is positive; otherwise
                // the rate sent is 0.
                decimal kaydetKur = 0;
                decimal miktarToplam = 0;

                // Kalemleri Yaz

                foreach (DataRow row in kalemler.Rows)
                {
                    // Rows with neither a stock name nor a stock code are skipped. The VAT
                    // breakdown and the totals apply the same test.
                    if (Convert.ToString(row["StokIsim"]).Length > 0 || Convert.ToString(row["StokKod"]).Length > 0)
                    {

                        // When stock transactions are processed in the invoice, the source
                        // transaction referenced by BaglantiID is corrected with type "F" before
                        // the new line is written.
                        if (bulkDeliveryInvoicingProcessRequest.ProcessTheStockTransactionInTheInvoice)
                        {
                            //Stok Duzelt İyi.
                            var stokDuzeltParameters = new Dictionary<string, object>();
                            stokDuzeltParameters.Add("@KISIT", Convert.ToString(row["BaglantiID"]));
                            stokDuzeltParameters.Add("@Tip", "F");
                            await _storedProcedureRepository.ExecuteQueryAsync<decimal>("p_fat_SecIslensinStokDuzelt", stokDuzeltParameters);
                        }
                        // Each line is tied to the saved header by @UstID and written with
                        // StokHareketleriID -1. It carries the user's branch and today's date.
                        var parameters1 = new Dictionary<string, object>();
                        parameters1.Add("@UstID", faturaID);
                        parameters1.Add("@StokHareketleriID", -1);
                        parameters1.Add("@SubeID", _branchId);
                        parameters1.Add("@StokID", Convert.ToString(row["StokKod"]));
                        parameters1.Add("@StokIsim", Convert.ToString(row["StokIsim"]));
                        parameters1.Add("@IslemTarihi", Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")));
                        // The line's document number is the new invoice number, not the source
                        // note number. The source note number stays in BaglantiBelgeNo.
                        parameters1.Add("@BelgeNo", FaturaNo);
                        parameters1.Add("@BelgeTipi", "Fatura");
                        // An empty warehouse ID is sent as null instead of an empty string.
                        parameters1.Add("@DepoID", Convert.ToString(row["DepoID"]) == "" ? null : Convert.ToString(row["DepoID"]));
                        parameters1.Add("@Plasiyer", DBNull.Value);
                        // Direction is "C" for SatisIrsaliyesi and "G" for every other operation.
                        parameters1.Add("@GC", islem == InvoiceOperation.SatisIrsaliyesi ? "C" : "G");
                        parameters1.Add("@Miktar", Convert.ToDecimal(row["Miktar"]));
                        parameters1.Add("@Birim", Convert.ToString(row["Birim"]));
                        parameters1.Add("@TemelMiktar", Convert.ToDecimal(row["TemelMiktar"]));
                        parameters1.Add("@TemelBirim", Convert.ToString(row["TemelBirim"]));
                        parameters1.Add("@Fiyat", Convert.ToDecimal(row["Fiyat"]));
                        parameters1.Add("@Tutar", Convert.ToDecimal(row["Tutar"]));
                        // Blank currency price, currency amount and rate values are sent as 0,
                        // because Convert.ToDecimal cannot parse an empty string.
                        if (Convert.ToString(row["DovizFiyat"]).Trim().Length == 0)
                        {
                            parameters1.Add("@DovizFiyat", 0);
                        }
                        else
                        {
                            parameters1.Add("@DovizFiyat", Convert.ToDecimal(row["DovizFiyat"]));
                        }
                        parameters1.Add("@DovizID", Convert.ToString(row["DovizKod"]));
                        if (Convert.ToString(row["DovizTutar"]).Trim().Length == 0)
                        {
                            parameters1.Add("@DovizTutar", 0);
                        }
                        else
                        {
                            parameters1.Add("@DovizTutar", Convert.ToDecimal(row["DovizTutar"]));
                        }
                        parameters1.Add("@Aciklama", "");
                        parameters1.Add("@KayitYapanKullanici", _UserName);
                        if (Convert.ToString(row["Kur"]).Trim().Length == 0)
                        {
                            parameters1.Add("@Kur", 0);
                        }
                        else
                        {
                            parameters1.Add("@Kur", Convert.ToDecimal(row["Kur"]));
                        }
                        // The ledger rate is the quantity-weighted average of the line rates, as in
                        // invoice registration: 2 at 30 and 3 at 35 post 165 / 5 = 33.
                        kaydetKur += Convert.ToDecimal(row["Miktar"]) * Convert.ToDecimal(parameters1["@Kur"]);
                        miktarToplam += Convert.ToDecimal(row["Miktar"]);
                        parameters1.Add("@Kdv", Convert.ToDecimal(row["Kdv"]));
                        parameters1.Add("@KdvDahil", Convert.ToString(row["KdvDahil"]));
                        parameters1.Add("@Iskonto1", Convert.ToDecimal(row["Iskonto1"]));
                        parameters1.Add("@Iskonto2", Convert.ToDecimal(row["Iskonto2"]));
                        parameters1.Add("@Iskonto3", Convert.ToDecimal(row["Iskonto3"]));
                        parameters1.Add("@Iskonto4", Convert.ToDecimal(row["Iskonto4"]));
                        parameters1.Add("@Iskonto5", Convert.ToDecimal(row["Iskonto5"]));
                        parameters1.Add("@Iskonto6", Convert.ToDecimal(row["Iskonto6"]));
                        parameters1.Add("@IskontoTutar1", Convert.ToDecimal(row["IskontoTutar1"]));
                        parameters1.Add("@IskontoTutar2", Convert.ToDecimal(row["IskontoTutar2"]));
                        parameters1.Add("@IskontoTutar3", Convert.ToDecimal(row["IskontoTutar3"]));
                        parameters1.Add("@IskontoTutar4", Convert.ToDecimal(row["IskontoTutar4"]));
                        parameters1.Add("@IskontoTutar5", Convert.ToDecimal(row["IskontoTutar5"]));
                        parameters1.Add("@IskontoTutar6", Convert.ToDecimal(row["IskontoTutar6"]));
                        parameters1.Add("@Vade", Convert.ToInt32(row["Vade"]));
                        parameters1.Add("@TevkifatPay", Convert.ToInt32(row["TevkifatPay"]));
                        parameters1.Add("@TevkifatPayda", Convert.ToInt32(row["TevkifatPayda"]));
                        parameters1.Add("@Aciklama1", Convert.ToString(row["Aciklama1"]));
                        parameters1.Add("@Aciklama2", Convert.ToString(row["Aciklama2"]));
                        parameters1.Add("@Aciklama3", Convert.ToString(row["Aciklama3"]));
                        parameters1.Add("@Aciklama4", Convert.ToString(row["Aciklama4"]));
                        parameters1.Add("@Aciklama5", Convert.ToString(row["Aciklama5"]));
                        parameters1.Add("@Aciklama6", Convert.ToString(row["Aciklama6"]));
                        parameters1.Add("@KdvliBirimFiyat", Convert.ToDecimal(row["KdvliBirimFiyat"]));
                        parameters1.Add("@KdvliTutar", Convert.ToDecimal(row["KdvliTutar"]));
                        parameters1.Add("@IndirimliTutar", Convert.ToDecimal(row["IndirimliTutar"]));
                        parameters1.Add("@IndirimTutari", Convert.ToDecimal(row["IndirimTutari"]));
                        parameters1.Add("@KdvTutari", Convert.ToDecimal(row["KdvTutari"]));
                        // Islenmis is the negated row flag, matching the negated
                        // @StokHareketineIslensin on the header.
                        parameters1.Add("@Islenmis", !Convert.ToBoolean(item["StokHareketineIslensin"]));
                        parameters1.Add("@Sira", Convert.ToInt32(row["Sira"]));
                        parameters1.Add("@Otv", Convert.ToDecimal(row["Otv"]));
                        parameters1.Add("@OtvliBirimFiyat", Convert.ToDecimal(row["OtvliBirimFiyat"]));
                        parameters1.Add("@OtvliTutar", Convert.ToDecimal(row["OtvliTutar"]));
                        parameters1.Add("@OtvTutari", Convert.ToDecimal(row["OtvTutari"]));
                        // The line type uses the same rule as the header: SF for SatisIrsaliyesi
                        // and AF otherwise.
                        parameters1.Add("@Tip", islem == InvoiceOperation.SatisIrsaliyesi ? "SF" : "AF");
                        parameters1.Add("@Seri", Convert.ToChar(row["Seri"]));
                        parameters1.Add("@BaglantiID", Convert.ToString(row["BaglantiID"]));
                        parameters1.Add("@Barkod", Convert.ToString(row["Barkod"]));
                        parameters1.Add("@KdvliIndirimliTutar", Convert.ToDecimal(row["KdvliIndirimliTutar"]));
                        parameters1.Add("@KdvsizBirimFiyat", Convert.ToDecimal(row["KdvsizBirimfiyat"]));
                        parameters1.Add("@KdvsizIndirimliBirimFiyat", Convert.ToDecimal(row["KdvsizIndirimliBirimFiyat"]));
                        // An empty group code is sent as -1; any other value is parsed as an
                        // integer.
                        parameters1.Add("@GrupKodu1ID", Convert.ToString(row["GrupKodu1ID"]) == "" ? -1 : Convert.ToInt32(row["GrupKodu1ID"]));

                        parameters1.Add("@OzgulKutle", Convert.ToDecimal(row["OzgulKutle"]));
                        // Parameters nesnesini ExecuteScalarAsync’a gönderim
                        var stokHareketiResult = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_fat_StokHareketiKaydet", parameters1);

                        // A failed line insert throws and stops the batch. The header and any
                        // lines already written in this call are not removed by this code.
                        if (!stokHareketiResult.IsSuccess)
                            throw new Exception("FAtura kaydı başarısız: " + stokHareketiResult.ErrorMessage);

                        int lastInsertId = Convert.ToInt32(stokHareketiResult.Data.First());
                        // Each note number merged into the line is stamped with the new invoice
                        // number. For example, BaglantiBelgeNo "IRS2,IRS1" gives two updates.
                        var baglantibelgenolar = Convert.ToString(row["BaglantiBelgeNo"]).Split(',');
                        foreach (var belgeNo in baglantibelgenolar)
                        {
                            await _invoiceRepository.UpdateTheStockTransactionRecordAfterInvoiceRecord(belgeNo, FaturaNo);
                        }
                    }
                }

                // Cari Hareketi Kaydetmek İçin Hazırlayıp ExecuteScalarAsync çağrısı
                if (!Convert.ToBoolean(item["CariHareketineIslensin"]))
                {
                    //Cari Duzelt 
                    if (bulkDeliveryInvoicingProcessRequest.ProcessTheCustomerTransactionInTheInvoice)
                    {
                        // When customer transactions are processed in the invoice, the customer
                        // entries of the source notes are corrected first. @KISIT is the unquoted
                        // ID list such as "12,15", and the type is "F".
                        var parameterssil1 = new Dictionary<string, object>();
                        parameterssil1.Add("@KISIT", item["FaturaID"]);
                        parameterssil1.Add("@Kullanici", _UserName);
                        parameterssil1.Add("@Tip", "F");
                        await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_fat_SecIslensinSil", parameterssil1);
                    }
                    // Builds the customer ledger entry for the invoice. It is written only when
                    // the row's CariHareketineIslensin value is False.
                    var cariHareketParameters = new Dictionary<string, object>();

                    string ids2 = "";
                    // The ledger currency ID is the row's DovizVarsayilanID only when currency
                    // posting is on; otherwise it is an empty string.
                    if (Convert.ToBoolean(item["CariDovizHareketineIsle"]))
                    {
                        ids2 = Convert.ToString(item["DovizVarsayilanID"]);
                    }

                    cariHareketParameters.Add("@FaturaID", faturaID);
                    cariHareketParameters.Add("@SubeID", _branchId);
                    cariHareketParameters.Add("@CariID", cariID);
                    // The ledger date keeps today's date plus the current time of day, unlike the
                    // header dates, which are date only.
                    cariHareketParameters.Add("@Tarih", Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.TimeOfDay.ToString()));
                    cariHareketParameters.Add("@VadeTarihi", Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")));
                    cariHareketParameters.Add("@FisNo", FaturaNo);
                    cariHareketParameters.Add("@HareketTipi", "Fatura");
                    // SatisIrsaliyesi posts the grand total as a debit with BA "B". Every other
                    // operation posts it as a credit with BA "A".
                    if (islem == InvoiceOperation.SatisIrsaliyesi)
                    {
                        cariHareketParameters.Add("@Borc", Convert.ToDecimal(alttoplam.txtTLGenelToplam));
                        cariHareketParameters.Add("@Alacak", 0);
                        cariHareketParameters.Add("@BA", "B");
                    }
                    else
                    {
                        cariHareketParameters.Add("@BA", "A");
                        cariHareketParameters.Add("@Alacak", Convert.ToDecimal(alttoplam.txtTLGenelToplam));
                        cariHareketParameters.Add("@Borc", 0);
                    }
                    cariHareketParameters.Add("@Aciklama", islem == InvoiceOperation.SatisIrsaliyesi ? "SatisFaturasi | FATURAMIZ" : "AlisFaturasi | FATURAMIZ");
                    // Guarded so the division by miktarToplam happens only when kaydetKur is
                    // positive.
                    if (kaydetKur > 0)
                    {
                        cariHareketParameters.Add("@Kur", kaydetKur / miktarToplam);
                    }
                    else
                    {
                        cariHareketParameters.Add("@Kur", 0);
                    }
                    // The currency grand total from alttoplam goes on the same side as the grand
                    // total: DovizBorc for SatisIrsaliyesi, DovizAlacak otherwise.
                    cariHareketParameters.Add("@DovizBorc", islem == InvoiceOperation.SatisIrsaliyesi ? Convert.ToDecimal(alttoplam.txtDovizGenelToplam) : 0);
                    cariHareketParameters.Add("@DovizAlacak", islem == InvoiceOperation.SatisIrsaliyesi ? 0 : Convert.ToDecimal(alttoplam.txtDovizGenelToplam));
                    cariHareketParameters.Add("@DovizID", ids2);
                    cariHareketParameters.Add("@PlasiyerID", DBNull.Value);
                    cariHareketParameters.Add("@KayitYapanKullanici", _UserName);
                    cariHareketParameters.Add("@Tip", islem == InvoiceOperation.SatisIrsaliyesi ? "SF" : "AF");
                    cariHareketParameters.Add("@Islem", "Fatura");
                    cariHareketParameters.Add("@GrupKodu1ID", DBNull.Value);
                    cariHareketParameters.Add("@DovizHareketineIsle", false);

                    await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_fat_CariHareketiKaydet", cariHareketParameters);
                }

                // Saves one VAT breakdown row per VAT rate computed from the priced lines. Each
                // row has @ID -1, is linked to the new header, and is sent with an empty
                // @TevkifatOrani.
                var KDVAyrintisi_ = AltKdvAyrintisiHesapla(kalemler);
                foreach (var kdvAyrintisi in KDVAyrintisi_)
                {
                    var parametersKDVKaydet = new Dictionary<string, object>();
                    parametersKDVKaydet.Add("@ID", kdvAyrintisi.ID);
                    parametersKDVKaydet.Add("@UstID", faturaID);
                    parametersKDVKaydet.Add("@Kdv", kdvAyrintisi.Kdv);
                    parametersKDVKaydet.Add("@Matrah", kdvAyrintisi.Matrah);
                    parametersKDVKaydet.Add("@KdvTutari", kdvAyrintisi.KdvTutari);
                    parametersKDVKaydet.Add("@TevkifatOrani", "");
                    parametersKDVKaydet.Add("@TevkifatTutari", kdvAyrintisi.TevkifatTutari);
                    parametersKDVKaydet.Add("@TahakkukEdenKdv", kdvAyrintisi.TahakkukEdenKdv);

                    // Parameters nesnesini ExecuteScalarAsync’a gönderim
                    await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_fat_KdvKaydet", parametersKDVKaydet);
                }
            }
        }

        /// <summary>
        /// Groups the priced lines by VAT rate and sums tax amount (KdvTutari), taxable base
        /// (IndirimliTutar) and withholding for each rate. Any exception is thrown on, so no partial
        /// breakdown is saved.
        /// </summary>
        private static List<KdvAyrintisi> AltKdvAyrintisiHesapla(DataTable kalemler)
        {
            var ALTKDVAyrintisi = new List<KdvAyrintisi>();
            try
            {
                ALTKDVAyrintisi.Clear();

                foreach (DataRow row in kalemler.Rows)
                {
                    if (Convert.ToString(row["StokKod"]).Length > 0 || Convert.ToString(row["StokIsim"]).Length > 0)
                    {
                        decimal kdvorani = Convert.ToDecimal(row["Kdv"]);

                        // A row contributes only when TevkifatPay and TevkifatPayda are not both
                        // empty. With both empty the joined text is just "/", and the row adds
                        // nothing to the breakdown.
                        if ((Convert.ToString(row["TevkifatPay"]) + "/" + Convert.ToString(row["TevkifatPayda"])).Trim() != "/")
                        {
                            // The first row of a rate creates its entry with ID and UstID -1. For
                            // example, KdvTutari 200 with withholding 5/10 gives TevkifatTutari
                            // 100.
                            if (ALTKDVAyrintisi.Where(k => k.Kdv == kdvorani).Count() == 0)
                            {
                                KdvAyrintisi kdva = new();
                                kdva.ID = -1;
                                kdva.Kdv = kdvorani;
                                kdva.KdvTutari = Convert.ToDecimal(row["KdvTutari"]);
                                kdva.Matrah = Convert.ToDecimal(row["IndirimliTutar"]);

                                if (Convert.ToString(row["TevkifatPay"]).Length > 0 && Convert.ToString(row["TevkifatPayda"]).Length > 0)
                                {
                                    // A zero numerator or denominator means no withholding. This
                                    // also prevents a division by zero.
                                    if (Convert.ToDecimal(row["TevkifatPay"]) == 0 || Convert.ToDecimal(row["TevkifatPayda"]) == 0)
                                        kdva.TevkifatTutari = 0;
                                    else
                                        kdva.TevkifatTutari = Convert.ToDecimal(row["KdvTutari"]) * (Convert.ToDecimal(row["TevkifatPay"]) / Convert.ToDecimal(row["TevkifatPayda"]));
                                }

                                kdva.UstID = -1;
                                ALTKDVAyrintisi.Add(kdva);
                            }
                            else
                            {
                                // Later rows with the same rate add their tax, base and
                                // withholding to the existing entry. For example, two 20% lines of
                                // base 100 and 50 give Matrah 150.
                                KdvAyrintisi kdvtekli = ALTKDVAyrintisi.Where(k => k.Kdv == kdvorani).FirstOrDefault();
                                kdvtekli.KdvTutari = kdvtekli.KdvTutari + Convert.ToDecimal(row["KdvTutari"]);
                                kdvtekli.Matrah = kdvtekli.Matrah + Convert.ToDecimal(row["IndirimliTutar"]);

                                if (Convert.ToString(row["TevkifatPay"]).Length > 0 && Convert.ToString(row["TevkifatPayda"]).Length > 0)
                                {
                                    if (Convert.ToDecimal(row["TevkifatPay"]) == 0 || Convert.ToDecimal(row["TevkifatPayda"]) == 0)
                                        kdvtekli.TevkifatTutari = kdvtekli.TevkifatTutari + 0;
                                    else
                                        kdvtekli.TevkifatTutari = kdvtekli.TevkifatTutari + (Convert.ToDecimal(row["KdvTutari"]) * (Convert.ToDecimal(row["TevkifatPay"]) / Convert.ToDecimal(row["TevkifatPayda"])));
                                }
                            }
                        }
                    }
                }

                // TahakkukEdenKdv hesapla
                foreach (var kdvitem in ALTKDVAyrintisi)
                {
                    // The accrued VAT is tax minus withholding. For example, 200 - 100 = 100.
                    kdvitem.TahakkukEdenKdv = kdvitem.KdvTutari - kdvitem.TevkifatTutari;
                }

            }
            catch (Exception)
            {
                throw;
            }

            return ALTKDVAyrintisi;
        }

        /// <summary>
        /// Adds up the priced lines into the invoice totals and returns them as strings. Any
        /// exception is thrown on, so an invoice whose lines cannot be totalled fails before its
        /// header is saved.
        /// </summary>
        public static FaturaAltToplam AltToplamlariHesapla(DataTable dataTable, decimal ToplamIskonto, GenelParametre stokParametre)
        {
            FaturaAltToplam altToplamlar = new FaturaAltToplam();

            try
            {
                // Toplamlar
                decimal toplamKdvDahil_ = 0;
                decimal kdvsizToplamTutar_ = 0;
                decimal genelIndirim_ = 0;
                decimal kdvH_ = 0;
                decimal kdvT_ = 0;
                decimal otvTutari_ = 0;
                decimal toplamDovizTutari_ = 0;

                for (int satir = 0; satir < dataTable.Rows.Count; satir++)
                {

                    if (dataTable.Rows[satir]["StokIsim"].ToString().Length > 0 ||
                        dataTable.Rows[satir]["StokKod"].ToString().Length > 0)
                    {
                        decimal tvPay = 0, tvPay2 = 0;
                        // An empty withholding numerator or denominator stays 0, which excludes
                        // that row from the withholding total.
                        if (dataTable.Rows[satir]["TevkifatPay"].ToString().Length > 0)
                        {
                            tvPay = Convert.ToDecimal(dataTable.Rows[satir]["TevkifatPay"].ToString());
                        }
                        if (Convert.ToString(dataTable.Rows[satir]["TevkifatPayda"].ToString()).Length > 0)
                        {
                            tvPay2 = Convert.ToDecimal(dataTable.Rows[satir]["TevkifatPayda"].ToString());
                        }
                        decimal tutar_ = Math.Round(Convert.ToDecimal(dataTable.Rows[satir]["KdvTutari"].ToString()), Convert.ToInt32(stokParametre.OndalikFiyat));
                        if (dataTable.Rows[satir]["KdvTutari"].ToString().Length > 0)
                        {
                            tutar_ = Math.Round(Convert.ToDecimal(dataTable.Rows[satir]["KdvTutari"].ToString()), Convert.ToInt32(stokParametre.OndalikFiyat));
                        }

                        // Withholding is added only when both parts are positive. For example, tax
                        // 200 with 9/10 adds 180.
                        if (tvPay > 0 && tvPay2 > 0)
                            kdvT_ += Math.Round(((tutar_ * tvPay) / tvPay2), Convert.ToInt32(stokParametre.OndalikFiyat));
                        if (Convert.ToString(dataTable.Rows[satir]["Tutar"]).Length > 0)
                        {
                            // Net and VAT-inclusive line amounts are rounded with
                            // GenelToplamOndalik. Per-line tax, discount and withholding use
                            // OndalikFiyat.
                            kdvsizToplamTutar_ += Math.Round(Convert.ToDecimal(dataTable.Rows[satir]["Tutar"]), Convert.ToInt32(stokParametre.GenelToplamOndalik));
                            toplamKdvDahil_ += Math.Round(Convert.ToDecimal(dataTable.Rows[satir]["KdvliTutar"]), Convert.ToInt32(stokParametre.GenelToplamOndalik));
                        }
                        // Line discounts are summed into the line-discount total, which is later
                        // subtracted to get the subtotal.
                        if (dataTable.Rows[satir]["IndirimTutari"].ToString().Length > 0)
                            genelIndirim_ += Math.Round(Convert.ToDecimal(dataTable.Rows[satir]["IndirimTutari"].ToString()), Convert.ToInt32(stokParametre.OndalikFiyat));

                        // For lines marked "Dahil" the net total drops by the tax inside Tutar.
                        // For example, Tutar 120 at 20% has net 100, so the net total falls by 20.
                        // Both branches add the line's tax to the calculated VAT.
                        if (dataTable.Rows[satir]["KdvDahil"].ToString() == "Dahil")
                        {
                            kdvH_ += Math.Round(Convert.ToDecimal(dataTable.Rows[satir]["KdvTutari"].ToString()), Convert.ToInt32(stokParametre.OndalikFiyat));
                            kdvsizToplamTutar_ = Math.Round(kdvsizToplamTutar_ - (Convert.ToDecimal(dataTable.Rows[satir]["Tutar"].ToString()) - KdvsizTutar_Dahil(
                                                    Convert.ToDecimal(dataTable.Rows[satir]["Tutar"].ToString()),
                                                    Convert.ToDecimal(dataTable.Rows[satir]["Kdv"].ToString()), Convert.ToInt32(stokParametre.OndalikFiyat))), Convert.ToInt32(stokParametre.OndalikFiyat));
                        }
                        else
                            kdvH_ += Math.Round(Convert.ToDecimal(dataTable.Rows[satir]["KdvTutari"].ToString()), Convert.ToInt32(stokParametre.OndalikFiyat));

                        // The currency total adds KdvliIndirimliTutar divided by the rate when
                        // both are positive. For example, 3400 at rate 34 adds 100.
                        if (dataTable.Rows[satir]["Kur"].ToString().Trim().Length > 0)
                        {
                            if (Convert.ToDecimal(dataTable.Rows[satir]["KdvliIndirimliTutar"].ToString()) > 0 && Convert.ToDecimal(dataTable.Rows[satir]["Kur"].ToString()) > 0)
                                toplamDovizTutari_ += Math.Round((Convert.ToDecimal(dataTable.Rows[satir]["KdvliIndirimliTutar"].ToString()) / Convert.ToDecimal(dataTable.Rows[satir]["Kur"].ToString())), Convert.ToInt32(stokParametre.OndalikFiyat));
                        }
                        // Lines with a positive Otv rate add their OtvTutari to the total, rounded
                        // by formatting with OndalikFiyat decimals and parsing the text back.
                        if (Convert.ToDecimal(dataTable.Rows[satir]["Otv"]) > 0)
                            otvTutari_ += Convert.ToDecimal(string.Format("{0:N" + stokParametre.OndalikFiyat + "}", Convert.ToDecimal(dataTable.Rows[satir]["OtvTutari"])));
                    }
                }

                string txtToplam = "0";
                string txtSatirIskontosu = "0";
                string txtOtvTutari = "0";
                string txtAltIskonto = "0";
                string txtAraToplam = "0";
                string txtTLGenelToplam = "0";
                string txtTevkifatTutari = "0";
                string txtHesaplananKdv = "0";
                string txtToplamIskonto = "0";
                string txtOdenecekKdv = "0";
                string txtFaturaToplami = "0";
                string txtDovizGenelToplam = "0";
                string txtDovizTuruToplam = "0";

                txtToplam = Convert.ToString(kdvsizToplamTutar_);
                txtSatirIskontosu = Convert.ToString(genelIndirim_);
                txtOtvTutari = Convert.ToString(otvTutari_);
                txtAltIskonto = Convert.ToString(Convert.ToDecimal(ToplamIskonto));
                // Subtotal is net total minus line discounts. Total discount is line discounts
                // plus the note-level discount passed in as ToplamIskonto.
                txtAraToplam = Convert.ToString(Convert.ToDecimal(txtToplam) - Convert.ToDecimal(txtSatirIskontosu));
                txtToplamIskonto = Convert.ToString(Convert.ToDecimal(txtSatirIskontosu) + Convert.ToDecimal(txtAltIskonto));
                txtHesaplananKdv = Convert.ToString(kdvH_);
                txtTevkifatTutari = Convert.ToString(kdvT_);


                // Subtotal plus VAT. When no discount exists, the difference to the summed
                // inclusive amounts is the rounding: 1200 against 1200.01 gives yuvarla -0.01.
                // With any discount, yuvarla stays 0.
                decimal ToplamAraToplam = Convert.ToDecimal(txtAraToplam) + Convert.ToDecimal(txtHesaplananKdv);
                decimal yuvarla = 0;
                if (Convert.ToDecimal(txtToplamIskonto) == 0)
                {
                    yuvarla = Convert.ToDecimal(ToplamAraToplam) - toplamKdvDahil_;
                }
                // Yuvarlama adds a positive note-level discount to the rounding. For example, a
                // discount of 50 with yuvarla 0 gives "50".
                altToplamlar.Yuvarlama = Convert.ToString(yuvarla + (Convert.ToDecimal(txtAltIskonto) > 0 ? Convert.ToDecimal(txtAltIskonto) : 0));
                // Invoice total is subtotal plus VAT, minus the rounding, minus a positive
                // note-level discount. Examples: 1200 + 0.01 = 1200.01 without discount, and 1200
                // - 50 = 1150 with discount 50. The TL grand total is the same value.
                txtFaturaToplami = Convert.ToString(ToplamAraToplam + ((-1) * yuvarla) + (Convert.ToDecimal(txtAltIskonto) > 0 ? ((-1) * Convert.ToDecimal(txtAltIskonto)) : 0));
                txtTLGenelToplam = txtFaturaToplami;
                txtDovizGenelToplam = Convert.ToString(toplamDovizTutari_);

                altToplamlar.txtAltIskonto = txtAltIskonto;
                altToplamlar.txtAraToplam = txtAraToplam;
                altToplamlar.txtDovizGenelToplam = txtDovizGenelToplam;
                altToplamlar.txtDovizTuruToplam = txtDovizTuruToplam;
                altToplamlar.txtFaturaToplami = txtFaturaToplami;
                altToplamlar.txtHesaplananKdv = txtHesaplananKdv;
                altToplamlar.txtIskontoTutar1 = ToplamIskonto.ToString();
                // txtOdenecekKdv keeps its initial "0", and txtDovizTuruToplam is likewise never
                // changed from "0".
                altToplamlar.txtOdenecekKdv = txtOdenecekKdv;
                altToplamlar.txtSatirIskontosu = txtSatirIskontosu;
                altToplamlar.txtTevkifatTutari = txtTevkifatTutari;
                altToplamlar.txtTLGenelToplam = txtTLGenelToplam;
                altToplamlar.txtToplam = txtToplam;
                altToplamlar.txtToplamIskonto = txtToplamIskonto;
                altToplamlar.txtOtvTutari = txtOtvTutari;
            }
            catch (Exception)
            {
                throw;
            }

            return altToplamlar;
        }

        /// <summary>
        /// Removes VAT from an inclusive amount and rounds. For example, 118 at 18% with 2 decimals
        /// gives 100.00.
        /// </summary>
        private static decimal KdvsizTutar_Dahil(decimal fiyat, decimal kdv, int ondalik)
        {
            return Math.Round(fiyat / (1 + (kdv / 100)), ondalik);
        }

        /// <summary>
        /// Prices each line through a fixed chain: base amount, discounts, OTV, then VAT. Each step
        /// uses the previous step's result. One new row per line, in input order, carries the
        /// line's own values under its BulkInvoiceDetail property names, which the totals and
        /// the line inserts read, with the pricing results written over them.
        /// </summary>
        public DataTable FaturaKalemDetayHesapla(List<BulkInvoiceDetail> kalemler, GenelParametre stokParametre, string sorgu)
        {
            DataTable tablo = new();
            foreach (var prop in typeof(BulkInvoiceDetail).GetProperties())
                tablo.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            foreach (var kolon in new[] { "BirimFiyat", "IndirimOrani", "OtvOrani", "KdvOrani" })
                tablo.Columns.Add(kolon, typeof(decimal));

            foreach (var item in kalemler)
            {
                BaseCalcResult baseCalc = CalculateBaseValues(item);
                DiscountResult discount = CalculateDiscounts(baseCalc, item);
                OtvCalcResult otv = CalculateOtv(discount, item, stokParametre);
                KdvCalcResult kdv = CalculateKdv(otv, item, stokParametre);

                var row = tablo.NewRow();
                foreach (var prop in typeof(BulkInvoiceDetail).GetProperties())
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                FillRow(row, item, baseCalc, discount, otv, kdv);

                tablo.Rows.Add(row);
            }

            return tablo;
        }
        /// <summary>
        /// Missing price or quantity counts as zero. For example, 10 units at 20 give Tutar 200.
        /// </summary>
        private BaseCalcResult CalculateBaseValues(BulkInvoiceDetail item)
        {
            decimal birimFiyat = item.Fiyat ?? 0m;
            decimal miktar = item.Miktar ?? 0m;
            return new BaseCalcResult
            {
                Miktar = miktar,
                BirimFiyat = birimFiyat,
                Tutar = miktar * birimFiyat
            };
        }
        /// <summary>
        /// The six discount rates are added, not applied one after another. For example, 10% and 5%
        /// on 200 make a 15% rate, a 30 discount and 170 after discount.
        /// </summary>
        private DiscountResult CalculateDiscounts(BaseCalcResult baseVal, BulkInvoiceDetail item)
        {
            decimal tutar = baseVal.Tutar;
            decimal toplOran = (item.Iskonto1 ?? 0m) + (item.Iskonto2 ?? 0m) + (item.Iskonto3 ?? 0m)
                                + (item.Iskonto4 ?? 0m) + (item.Iskonto5 ?? 0m) + (item.Iskonto6 ?? 0m);
            decimal indirimTutari = tutar * (toplOran / 100m);
            return new DiscountResult
            {
                IndirimOrani = toplOran,
                IndirimTutari = indirimTutari,
                IndirimliTutar = tutar - indirimTutari
            };
        }
        /// <summary>
        /// OTV is charged on the amount after discount. For example, 170 at 20% gives 34, so the
        /// amount with OTV is 204.
        /// </summary>
        private OtvCalcResult CalculateOtv(DiscountResult disc, BulkInvoiceDetail item, GenelParametre p)
        {

            decimal otvOrani = item.Otv ?? 0m;
            decimal otvTutari = disc.IndirimliTutar * (otvOrani / 100m);
            return new OtvCalcResult
            {
                OtvOrani = otvOrani,
                OtvTutari = otvTutari,
                OtvliTutar = disc.IndirimliTutar + otvTutari
            };
        }
        /// <summary>
        /// VAT is computed on the amount with OTV. With KdvDahil "Dahil" the tax is taken out of
        /// that amount (120 at 20% gives tax 20) and KdvliTutar is that amount; otherwise the tax is
        /// added on top (204 at 20% gives 40.8) and KdvliTutar is the amount plus the tax.
        /// </summary>
        private KdvCalcResult CalculateKdv(OtvCalcResult otv, BulkInvoiceDetail item, GenelParametre p)
        {
            decimal kdvOrani = item.Kdv ?? 0m;
            decimal baz = otv.OtvliTutar;
            decimal kdvTutari;

            if (item.KdvDahil == "Dahil")
            {
                decimal haric = baz / (1m + (kdvOrani / 100m));
                kdvTutari = baz - haric;
                baz = haric;
            }
            else
            {
                kdvTutari = baz * (kdvOrani / 100m);
            }

            return new KdvCalcResult
            {
                KdvOrani = kdvOrani,
                KdvTutari = kdvTutari,
                KdvliTutar = baz + kdvTutari
            };
        }
        /// <summary>
        /// Writes the stock ID and the intermediate results of each pricing step into the row under
        /// fixed column names.
        /// </summary>
        private void FillRow(DataRow row, BulkInvoiceDetail item, BaseCalcResult baseVal, DiscountResult discount, OtvCalcResult otv, KdvCalcResult kdv)
        {
            row["StokID"] = item.StokID;
            row["Miktar"] = baseVal.Miktar;
            row["BirimFiyat"] = baseVal.BirimFiyat;
            row["Tutar"] = baseVal.Tutar;
            row["IndirimOrani"] = discount.IndirimOrani;
            row["IndirimTutari"] = discount.IndirimTutari;
            row["IndirimliTutar"] = discount.IndirimliTutar;
            row["OtvOrani"] = otv.OtvOrani;
            row["OtvTutari"] = otv.OtvTutari;
            row["OtvliTutar"] = otv.OtvliTutar;
            row["KdvOrani"] = kdv.KdvOrani;
            row["KdvTutari"] = kdv.KdvTutari;
            row["KdvliTutar"] = kdv.KdvliTutar;
        }




    }

}
