/*
 * Decides whether a customer may be sold to, based on the age and size of their unpaid invoices.
 * The handler checks two permissions, then runs one stored procedure that returns three result
 * sets: records, credit totals and closed credit. It applies the customer's net credit to the
 * records in order to find what is still unpaid, and builds a working table with a running
 * balance. It then compares the smallest day count and the unpaid total against two configured
 * parameters. The raw result sets are always returned as DTO lists, with Actionable set to true or
 * false.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Invoice.CustomerAgingInvoiceLockTransaction
{
    public class CustomerAgingInvoiceLockTransactionRequestHandler : IRequestHandler<CustomerAgingInvoiceLockTransactionRequest, Response<CustomerAgingInvoiceLockTransactionResponse>>
    {
        private readonly UserPermissionService permission;
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IGeneralRepository _generalRepository;

        public CustomerAgingInvoiceLockTransactionRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IGeneralRepository generalRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            this.permission = permission;
            _generalRepository = generalRepository;
        }

        public async Task<Response<CustomerAgingInvoiceLockTransactionResponse>> Handle(CustomerAgingInvoiceLockTransactionRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both Fatura and FaturaRapor must be granted. A missing permission throws
                // ForbiddenException, but the catch at the end turns it into a Fail response
                // instead of letting it propagate.
                if (!permission.UserPermissions.Fatura)
                    throw new ForbiddenException();
                if (!permission.UserPermissions.FaturaRapor)
                    throw new ForbiddenException();

                var parameters = new Dictionary<string, object>
                {
                    { "@CariID", request.CustomerID },
                    { "@Tarih", request.Date },
                    { "@VadeTarihi", request.MaturityDate },
                    { "@KapaliDahilEt", request.IncludeClosed }
                };

                // The three generic types must match the order of the result sets the procedure
                // returns. The anonymous object's property names become the procedure's parameter
                // names.
                var (data1List, data2List, data3List) = await _storedProcedureRepository
                    .ExecuteQueryMultipleAsync<CariYaslandirmaFaturaKilitleIslemiData1, CariYaslandirmaFaturaKilitleIslemiData2, CariYaslandirmaFaturaKilitleIslemiData3>(
                        "pr_YaslandirmaRaporu", new
                        {
                            CariID = request.CustomerID,
                            Tarih = request.Date,
                            VadeTarihi = request.MaturityDate,
                            KapaliDahilEt = request.IncludeClosed
                        });

                var kayitlar = data1List;
                var alacaklar = data2List;
                var kapalialacaklar = data3List;

                // The working table holds only the computed unpaid rows. Its columns are added
                // only when records exist, so with no records it stays empty.
                System.Data.DataTable dt = new System.Data.DataTable();
                if (dt.Rows.Count > 0)
                {
                    dt.Rows.Clear();
                    dt.Columns.Clear();
                }

                // The response carries these one-to-one copies of the raw result sets, not the
                // computed table. The caller therefore sees every record, including those that
                // credit fully covers.
                List<CustomerAgingInvoiceLockOperationData1Dto> data1Dtos = data1List
                    .Select(x => new CustomerAgingInvoiceLockOperationData1Dto
                    {
                        Date = x.Tarih,
                        ReceiptNo = x.FisNo,
                        Description = x.Aciklama,
                        DueDate = x.VadeTarihi,
                        Day = x.Gun,
                        Amount = x.Tutar,
                        InterestAmount = x.AdatTutari,
                        TransactionType = x.HareketTipi,
                        Type = x.Tip,
                        CustomerCode = x.CariKod,
                        CustomerName = x.CariIsim,
                        Phone1 = x.Telefon1,
                        TaxOffice = x.VergiDairesi,
                        TaxNumber = x.VergiNumarasi,
                        District = x.Ilce,
                        City = x.Il,
                        CustomerId = x.CariID
                    }).ToList();

                List<CustomerAgingInvoiceLockOperationData2Dto> data2Dtos = data2List.Select(x => new CustomerAgingInvoiceLockOperationData2Dto
                {
                    CustomerId = x.CariID,
                    Credit = x.Alacak
                }).ToList();

                List<CustomerAgingInvoiceLockOperationData3Dto> data3Dtos = data3List.Select(x => new CustomerAgingInvoiceLockOperationData3Dto
                {
                    CustomerId = x.CariID,
                    ClosedCredit = x.KapaliAlacak
                }).ToList();

                // With no records, the lock check is skipped and control falls through to the
                // actionable response.
                if (kayitlar.Count > 0)
                {
                    dt.Columns.Add("Tarih", typeof(string));
                    dt.Columns.Add("FisNo", typeof(string));
                    dt.Columns.Add("Aciklama", typeof(string));
                    dt.Columns.Add("VadeTarihi", typeof(string));
                    dt.Columns.Add("Gun", typeof(int));
                    dt.Columns.Add("Tutar", typeof(decimal));
                    dt.Columns.Add("AdatTutari", typeof(string));
                    dt.Columns.Add("Bakiye", typeof(string));

                    decimal _alacak;
                    _alacak = 0;
                    // Closed credit comes from the first row of the third set only, and is 0 when
                    // that set is empty.
                    if (kapalialacaklar.Count > 0)
                    {
                        _alacak = Convert.ToDecimal(kapalialacaklar.FirstOrDefault().KapaliAlacak);
                    }

                    // Net credit is the first credit row minus closed credit. If records exist but
                    // the second set is empty, FirstOrDefault yields null, the member access
                    // throws, and the catch returns Fail.
                    decimal _kayit_tutar = Convert.ToDecimal(alacaklar.FirstOrDefault().Alacak) - _alacak;
                    foreach (var kayit in kayitlar)
                    {
                        System.Data.DataRow newRow = dt.NewRow();
                        newRow[0] = Convert.ToDateTime(kayit.Tarih).ToString("dd-MM-yyyy");
                        newRow[1] = Convert.ToString(kayit.FisNo);
                        newRow[2] = Convert.ToString(kayit.Aciklama);
                        newRow[3] = Convert.ToDateTime(kayit.VadeTarihi).ToString("dd-MM-yyyy");

                        // Net credit is used up against records in procedure order. For example,
                        // with credit 150 and records of 100 then 80, the first is fully covered
                        // (credit drops to 50, unpaid 0). The second leaves 30 unpaid and credit
                        // becomes 0, so every later record keeps its full amount.
                        decimal _kayit_tutar2 = Convert.ToDecimal(kayit.Tutar);
                        if (_kayit_tutar2 <= _kayit_tutar)
                        {
                            _kayit_tutar -= _kayit_tutar2;
                            _kayit_tutar2 = 0;
                        }
                        else
                        {
                            _kayit_tutar2 -= _kayit_tutar;
                            _kayit_tutar = 0;
                        }

                        // Gun is parsed from its string form. A null or unparsable value gives 0.
                        int _kayit_gun = 0;
                        if (kayit.Gun != null)
                        {
                            int iSayi;
                            int.TryParse(kayit.Gun.ToString(), out iSayi);
                            _kayit_gun = iSayi;
                        }


                        newRow[4] = _kayit_gun;
                        newRow[5] = String.Format("{0:N2}", _kayit_tutar2);
                        // The interest column is the unpaid amount times the day count, so 30
                        // unpaid at 45 days gives 1,350.00.
                        newRow[6] = String.Format("{0:N2}", Convert.ToDecimal(_kayit_tutar2 * _kayit_gun));

                        // Only records with something still unpaid become rows, so fully covered
                        // records never affect the running balance or the lock check.
                        if (_kayit_tutar2 > 0)
                        {
                            dt.Rows.Add(newRow);
                        }
                    }

                    // Bakiye is a running total of Tutar in row order. For example, unpaid amounts
                    // of 30 and 20 give balances of 30 and 50.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i == 0)
                        {
                            dt.Rows[i]["Bakiye"] = Convert.ToDecimal(dt.Rows[i]["Tutar"]);
                        }
                        else
                        {
                            dt.Rows[i]["Bakiye"] = (Convert.ToDecimal(dt.Rows[i - 1]["Bakiye"]) + Convert.ToDecimal(dt.Rows[i]["Tutar"]));
                        }
                    }

                    if (dt.Rows.Count > 0)
                    {
                        // These take the smallest day count and the total unpaid across the kept
                        // rows. Both limits are read from parameter records by key and group, and
                        // a missing or non-numeric value becomes 0.
                        var minVadeGunu = Convert.ToInt32(dt.Compute("MIN([Gun])", ""));
                        var totalTutar = Convert.ToDecimal(dt.Compute("SUM(Tutar)", ""));
                        List<Domain.Entities.Flap.Parametreler> CariYaslandimaMaxVadeTarihi = await _generalRepository.GetByParameterAsync("CariYaslandirmayaGoreSatisKapatMaxVadeTarihi", "CariYaslandirma");
                        List<Domain.Entities.Flap.Parametreler> ara = await _generalRepository.GetByParameterAsync("CariYaslandirmaUstSinirTutari", "CariYaslandirma");
                        int _CariYaslandimaMaxVadeTarihiDegeri = int.TryParse(CariYaslandimaMaxVadeTarihi.FirstOrDefault()?.Deger, out int sayiDegeri) ? sayiDegeri : 0;
                        decimal ustSinirTutari = decimal.TryParse(ara.FirstOrDefault()?.Deger, out decimal ustsinirDegeri) ? ustsinirDegeri : 0;
                        // The sale is blocked only when both conditions hold. For example, with
                        // limits of 10 days and 1,000, rows with Gun 5 and 40 totalling 1,200 give
                        // 5 ≤ 10 and 1,200 ≥ 1,000, so Actionable is false. Raising the day limit
                        // or the amount threshold lets such a customer through.
                        if (minVadeGunu <= _CariYaslandimaMaxVadeTarihiDegeri && totalTutar >= ustSinirTutari)
                        {
                            // Even when the sale is blocked, the result is wrapped with
                            // SuccessResult, so callers must read Actionable rather than the
                            // success flag.
                            CustomerAgingInvoiceLockTransactionResponse _response = new CustomerAgingInvoiceLockTransactionResponse
                            {
                                kayitlar = data1Dtos,
                                alacaklar = data2Dtos,
                                kapalialacaklar = data3Dtos,
                                Actionable = false,
                                Description = "Cari Yaşlandırmaya Göre Bu Kişiye Satış işlemi Yapamazsınız..."
                            };
                            return Response<CustomerAgingInvoiceLockTransactionResponse>.SuccessResult(_response);
                        }
                    }
                }

                // The default outcome applies when there are no records, when credit covers every
                // record, or when either limit is not reached.
                CustomerAgingInvoiceLockTransactionResponse response = new CustomerAgingInvoiceLockTransactionResponse
                {
                    kayitlar = data1Dtos,
                    alacaklar = data2Dtos,
                    kapalialacaklar = data3Dtos,
                    Actionable = true,
                    Description = "Cari Yaşlandırmaya Göre Bu Kişiye Satış işlemi Yapabilirsiniz..."
                };
                return Response<CustomerAgingInvoiceLockTransactionResponse>.SuccessResult(response);
            }
            catch (Exception ex)
            {
                // Every exception, permission failures included, becomes a single failure message
                // that has the exception text appended.
                return Response<CustomerAgingInvoiceLockTransactionResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
            }
        }
    }
}
