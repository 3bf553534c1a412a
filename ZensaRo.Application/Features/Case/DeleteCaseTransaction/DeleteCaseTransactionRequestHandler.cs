/*
 * Deletes a single cash movement. It requires the Kasa and KasaHareketiSil flags, then calls
 * p_KasaHareketiSil inside a ReadCommitted transaction with the ID and the caller's user name.
 * Unlike case deletion, no existence check runs first, so a missing ID is reported only through
 * the procedure's result. All exceptions are caught and returned as Fail responses.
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

namespace ZensaRo.Application.Features.Case.DeleteCaseTransaction
{
    public class DeleteCaseTransactionRequestHandler : IRequestHandler<DeleteCaseTransactionRequest, Response<DeleteCaseTransactionResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly UserPermissionService _permission;

        public DeleteCaseTransactionRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<Response<DeleteCaseTransactionResponse>> Handle(DeleteCaseTransactionRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both flags are required; the ForbiddenException is converted to a Fail response
                // by the catch below.
                if (!_permission.UserPermissions.Kasa)
                {
                    throw new ForbiddenException();
                } if (!_permission.UserPermissions.KasaHareketiSil)
                {
                    throw new ForbiddenException();
                }
                var _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _UserID = _contextAccessor.HttpContext.User.GetUserIdValue();
                var _FullUserName = _contextAccessor.HttpContext.User.GetFullName();
                string _branchId = _contextAccessor.HttpContext.User.GetBranchId();

                var response = await _storedProcedureRepository.ExecuteInTransactionAsync(async tran =>
                {
                    // The user name goes under the key Kullanici, unlike the SilenKullanici key
                    // used by the other delete handlers.
                    var parameters = new Dictionary<string, object>
                    {
                        { "ID", request.ID },
                         { "Kullanici", _UserName }

                    };
                    var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_KasaHareketiSil", parameters);
                    if (result.IsSuccess)
                    {
                        // The movement ID is returned in the CaseId property, with a fixed success
                        // message.
                        return Response<DeleteCaseTransactionResponse>.SuccessResult(new DeleteCaseTransactionResponse()
                        {
                            CaseId = request.ID,
                            IsSuccess = result.IsSuccess,
                            Message = "Kayıt Başarı İle Silindi"
                        });
                    }
                    else
                    {
                        // Passes the repository's error text through as the failure message.
                        return Response<DeleteCaseTransactionResponse>.Fail(new string[] { result.ErrorMessage });
                    }
                }, TransactionIsolationLevel.ReadCommitted, cancellationToken);
                return response;
            }
            catch (Exception ex)
            {
                // Any exception becomes a Fail response with the "Beklenmedik bir hata oluştu: "
                // prefix.
                return Response<DeleteCaseTransactionResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }
        }
    }
    /// <summary>
    /// Payload filled only on success; CaseId holds the deleted movement's ID.
    /// </summary>
    public class DeleteCaseTransactionResponse
    {
        public int CaseId { get; set; }
        public string Message { get; set; }
        public bool? IsSuccess { get; set; }
    }
}
