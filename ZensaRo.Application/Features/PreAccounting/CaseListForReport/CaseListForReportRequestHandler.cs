/*
 * Fetches cash desks through the p_KasalarGetir stored procedure and maps each row to a CaseDto
 * for the report's desk list. The request's Active flag is passed to the procedure, and the
 * Kullanici parameter is sent as null. Any exception thrown while calling or mapping is caught and
 * returned as a failed Response instead of being rethrown.
 */
using Microsoft.Extensions.Logging;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Domain.Interfaces;
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.PreAccounting.CaseListForReport
{
    public class CaseListForReportRequestHandler
    : IRequestHandler<CaseListForReportRequest, Response<CaseListForReportResponse>>
    {
        /// <summary>
        /// The repository is injected and runs the named procedure with a dictionary of parameters,
        /// returning typed rows in Data.
        /// </summary>
        private readonly IStoredProcedureRepository _storedProcedureRepository;

        public CaseListForReportRequestHandler(IStoredProcedureRepository storedProcedureRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
        }

        public async Task<Response<CaseListForReportResponse>> Handle(CaseListForReportRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // SP için tüm gerekli parametreleri hazırla
                var parameters = new Dictionary<string, object>
                {
                    { "Aktif", request.Active },
                    { "Kullanici", null } // Kullanici parametresini null olarak set et
                };

                // p_KasalarGetir prosedürünü çağır
                var result = await _storedProcedureRepository.ExecuteQueryAsync<ZensaRo.Application.Models.Case.Entity.Kasa>("p_KasalarGetir", parameters);

                // A null result or null Data becomes an empty list, so the response is a success
                // with no desks rather than an error. Each field is copied one-to-one, and the
                // list keeps the order the procedure returns.
                var mapped = (result?.Data ?? [])
                    .Select(x => new ZensaRo.Application.Models.Case.Dtos.CaseDto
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

                var result2 = new CaseListForReportResponse
                {
                    Data = mapped
                };
                return Response<CaseListForReportResponse>.SuccessResult(result2);
            }
            catch (Exception ex)
            {
                // The exception message is put into the failure text returned to the caller, and
                // the error is not rethrown.
                return Response<CaseListForReportResponse>.Fail([$"Kasa listesi alınamadı: {ex.Message}"]);
            }
        }
    }
}
