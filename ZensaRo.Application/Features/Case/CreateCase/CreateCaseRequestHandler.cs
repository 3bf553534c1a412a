/*
 * Creates a cash register. It first requires the Kasa and KasaTanimlamaKaydet permission flags. It
 * then rejects the request if p_KasaGetirKod reports an id above 0 for the given ID and code. Next
 * it reads the caller's claims, and inside a ReadCommitted transaction it may repeat the lookup
 * before calling p_KasaKaydet. Every exception raised in Handle is caught and returned as a Fail
 * response with a fixed Turkish prefix, so permission and duplicate errors reach the caller as
 * messages.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using AutoMapper;
using System.Collections.Generic;
using System;
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Case.CreateCase
{
    public class CreateCaseRequestHandler : IRequestHandler<CreateCaseRequest, Response<CreateCaseResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        /// <summary>
        /// Supplies the current user's permission flags, which are read at the start of Handle.
        /// </summary>
        private readonly UserPermissionService _permission;

        public CreateCaseRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<Response<CreateCaseResponse>> Handle(CreateCaseRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both flags must be true. The ForbiddenException is caught by the catch block
                // below, so the caller receives a Fail response rather than a thrown exception.
                if (!_permission.UserPermissions.Kasa)
                {
                    throw new ForbiddenException();
                }  if (!_permission.UserPermissions.KasaTanimlamaKaydet)
                {
                    throw new ForbiddenException();
                }
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                 { "ID", request.CaseId },
                  { "KasaKod", request.CashRegisterCode }
                };

                // Runs the duplicate check before the transaction. A null result, null Data, an
                // empty sequence or a first value of 0 or less lets creation continue. For
                // example, Data = [12] throws AlreadyExistException, while Data = [0] proceeds.
                var kasaIDResult = await _storedProcedureRepository.ExecuteQueryAsync<int>("p_KasaGetirKod", parameters);

                if (kasaIDResult != null && kasaIDResult.Data != null && kasaIDResult.Data.Any() && kasaIDResult.Data.FirstOrDefault() > 0)
                {
                    throw new AlreadyExistException(request.CashRegisterCode + " Kasa Daha Önce Kayıtlıdır!!!");
                }
                var _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _UserID = _contextAccessor.HttpContext.User.GetUserIdValue();
                var _FullUserName = _contextAccessor.HttpContext.User.GetFullName();
                // The branch id becomes SubeID, and the user name is the fallback for
                // KayitYapanKullanici.
                string _branchId = _contextAccessor.HttpContext.User.GetBranchId();

                // The value returned by the delegate becomes the handler's response. Exceptions
                // thrown inside the delegate end up in the outer catch.
                var response = await _storedProcedureRepository.ExecuteInTransactionAsync(async tran =>
                {
                    Dictionary<string, object> _params = new Dictionary<string, object>
                {
                 { "ID", request.CaseId },
                  { "KasaKod", request.CashRegisterCode }
                };

                    
                    // Only a caller-supplied CaseId (not the -1 default) triggers this second
                    // lookup through ExecuteScalarAsync. A first value above 0 throws
                    // CaseAlreadyExistException.
                    if (request.CaseId != -1)
                    {
                        var kasaIDResultKayit = await _storedProcedureRepository.ExecuteScalarAsync<int>("p_KasaGetirKod", _params);
                        if ((kasaIDResultKayit.Data.FirstOrDefault() > 0))
                        {
                            throw new CaseAlreadyExistException("Kasa Kayıt İşlemi Başarısız! \nBu kasa kodu ve Göndermiş Olduğunuz KasaId ye ait bir Kayıt Bulunamamaktadır.");
                        }
                    }
                    Dictionary<string, object> caseParameters = new Dictionary<string, object>
    {
        { "KasaID", request.CaseId },
        { "SubeID", _branchId },
        { "Aktif", request.Active ?? true },
        { "KasaKod", request.CashRegisterCode },
        { "KasaIsim", request.CashRegisterName },
        { "BaslangicTarihi", request.StartDate ?? (request.StartDate = DateTime.Now) },
        { "DevirTutari", request.OpeningBalance  },
        { "DevirTutariDovizli", request.OpeningBalanceInCurrency },
        { "Kur", request.ExchangeRate },
        { "Dovizli", request.IsForeignCurrency },
        { "DovizID", request.CurrencyID   == null ? DBNull.Value : request.CurrencyID},
        { "YetkiliKullanici", request.AuthorizedUser },
        { "KayitYapanKullanici", string.IsNullOrEmpty(request.RecordedByUser) ? _UserName : request.RecordedByUser}
                    };

                    // Stored Procedure'ü yürüt
                    var result = await _storedProcedureRepository.ExecuteScalarAsync<int>("p_KasaKaydet", caseParameters);

                    // The success payload carries only the code from the request.
                    if (result.IsSuccess)
                    {
                        var kasaId = result.Data.FirstOrDefault();
                        return Response<CreateCaseResponse>.SuccessResult(new CreateCaseResponse()
                        {
                            CaseCode = request.CashRegisterCode
                        });
                    }
                    else
                    {
                        // Passes the repository's own error text through as the failure message.
                        return Response<CreateCaseResponse>.Fail(new string[] { result.ErrorMessage });
                    }
                }, TransactionIsolationLevel.ReadCommitted, cancellationToken);
                return response;
            }
            catch (Exception ex)
            {
                // Converts any exception into a Fail response whose message is "Beklenmedik bir
                // hata oluştu: " followed by ex.Message.
                return Response<CreateCaseResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }
        }
    }
    /// <summary>
    /// Response payload holding the code of the created cash register.
    /// </summary>
    public class CreateCaseResponse
    {
        public string CaseCode { get; set; }
    }
}
