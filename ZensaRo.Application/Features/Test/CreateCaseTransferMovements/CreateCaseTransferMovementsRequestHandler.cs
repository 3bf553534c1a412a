/*
 * Records a transfer between two cash boxes as a pair of movements that share one GuidID. Handle
 * reads the user name and branch from the current user's claims. Inside ExecuteInTransactionAsync
 * it first clears any earlier KT movements saved under the request's guid. It then writes an
 * outgoing movement for FromCaseID and an incoming one for ToCaseID, both through
 * p_KasaHareketiKaydet. The incoming parameters are a copy of the outgoing ones with only the box
 * and the direction changed, and any exception ends in a failed Response carrying its message.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using System.Linq;
using ZensaRo.Domain.Repositories;

namespace ZensaRo.Application.Features.Test.CreateCaseTransferMovements;

public class CreateCaseTransferMovementsRequestHandler : IRequestHandler<CreateCaseTransferMovementsRequest, Response<CreateCaseTransferMovementsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly ICustomerRepository _customerRepository;
    private readonly IHttpContextAccessor _httpContextAccessor;

    public CreateCaseTransferMovementsRequestHandler(IStoredProcedureRepository storedProcedureRepository,
        ICustomerRepository customerRepository,
        IHttpContextAccessor contextAccessor)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _customerRepository = customerRepository;
        _httpContextAccessor = contextAccessor;
    }

    public async Task<Response<CreateCaseTransferMovementsResponse>> Handle(CreateCaseTransferMovementsRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // These claim reads sit inside the try, so a missing HttpContext or user throws here
            // and comes back as a failed Response, not as an unhandled error.
            string _UserName = _httpContextAccessor.HttpContext.User!.GetUserName();
            var _Id = _httpContextAccessor.HttpContext.User!.GetUserIdValue();
            string _FullName = _httpContextAccessor.HttpContext.User!.GetFullName();
            string _branchId = _httpContextAccessor.HttpContext.User!.GetBranchId();

            return await _storedProcedureRepository.ExecuteInTransactionAsync(async transaction =>
            {
                if (!string.IsNullOrWhiteSpace(request.GuidID.ToString()))
                {
                    // A non-empty GuidID marks an edit. The KT movements saved earlier under it
                    // are deleted first, so saving again with the same guid replaces the pair
                    // instead of adding a second one.
                    if(request.GuidID != Guid.Empty)
                    {
                        await _customerRepository.DeleteCaseTransactionWithGuid(request.GuidID.ToString(), "KT");
                    }
                }

                // Guid.Empty gets a fresh guid, so a new transfer's two movements still share one
                // value, and the response returns it for later edits.
                string guid = string.IsNullOrWhiteSpace(request.GuidID.ToString()) || request.GuidID == Guid.Empty ? Guid.NewGuid().ToString() : request.GuidID.ToString();

                // Çıkış Hareketi
                var outParams = new Dictionary<string, object>
                {
                    { "KasaHareketleriID", request.CaseTransactionID },
                    { "SubeID", request.BranchID.HasValue && request.BranchID != -1 ? (object)request.BranchID : _branchId },
                    { "KasaID", request.FromCaseID },
                    { "IslemTarihi", request.TransactionDate },
                    { "Aciklama", request.Description ?? string.Empty },
                    { "BelgeNo", request.DocumentNo ?? string.Empty },
                    { "KayitYapanKullanici", _UserName },
                    { "RaporKodu", request.ReportCode.HasValue ? (object)request.ReportCode : DBNull.Value },
                    { "Tutar", request.Amount },
                    { "Dovizli", request.IsForeignCurrency },
                    { "DovizTutar", request.ForeignAmount },
                    { "DovizKod", request.CurrencyCode },
                    { "Kur", 0 },
                    { "HareketTipi", 'C' },
                    { "Plasiyer", request.Salesman ?? string.Empty },
                    { "IslemTipi", "Kasa Transferi" },
                    { "UstID", DBNull.Value },
                    { "GuidID", guid },
                    { "Tip", "KT" },
                    { "RefNo", DBNull.Value }
                };

                // The outgoing movement, HareketTipi 'C', is written first, and a failed result
                // throws before the incoming one is written. SubeID falls back to the user's
                // branch claim when BranchID is null or -1.
                var outResult = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_KasaHareketiKaydet", outParams);

                if (!outResult.IsSuccess)
                {
                    throw new GlobalException("Çıkış hareketi kaydı başarısız: " + outResult.ErrorMessage);
                }

                // Giriş Hareketi
                var inParams = new Dictionary<string, object>(outParams)
                {
                    ["KasaID"] = request.ToCaseID,
                    ["HareketTipi"] = 'G'
                };

                // The copied dictionary keeps the same guid, amount, date, branch and document
                // number, so the two rows differ only in KasaID and HareketTipi ('G' here).
                var inResult = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_KasaHareketiKaydet", inParams);

                if (!inResult.IsSuccess)
                {
                    throw new GlobalException("Giriş hareketi kaydı başarısız: " + inResult.ErrorMessage);
                }

                // Each movement ID is the first value its procedure call returned, converted to
                // int.
                var response = new CreateCaseTransferMovementsResponse
                {
                    FromCaseTransferMovementsId = Convert.ToInt32(outResult.Data.FirstOrDefault()),
                    ToCaseTransferMovementsId = Convert.ToInt32(inResult.Data.FirstOrDefault()),
                    IsSuccess = true,
                    Message = "Kasa transferi başarıyla kaydedildi",
                    GuidId = guid.ToString()
                };

                return Response<CreateCaseTransferMovementsResponse>.SuccessResult(response);
            }, cancellationToken: cancellationToken);
        }
        catch (Exception ex)
        {
            // This catches the GlobalException thrown for a failed procedure result as well as any
            // other error, and returns Fail with the exception message instead of rethrowing.
            return Response<CreateCaseTransferMovementsResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
