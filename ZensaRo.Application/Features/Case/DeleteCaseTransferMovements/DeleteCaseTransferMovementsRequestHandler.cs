/*
 * Deletes both movement rows of a cash transfer by their shared GuidID, the value
 * CreateCaseTransferHandler returns. It requires the Kasa and KasaTransferiSil flags, then calls
 * p_KasaTransferHareketiSil inside a ReadCommitted transaction with the GuidID and the caller's
 * user name. Permission, repository and other exceptions are all caught and returned as Fail
 * responses.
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

namespace ZensaRo.Application.Features.Case.DeleteCaseTransferMovements
{
    public class DeleteCaseTransferMovementsRequestHandler : IRequestHandler<DeleteCaseTransferMovementsRequest, Response<DeleteCaseTransferMovementsResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly UserPermissionService _permission;

        public DeleteCaseTransferMovementsRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<Response<DeleteCaseTransferMovementsResponse>> Handle(DeleteCaseTransferMovementsRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both flags are required; the ForbiddenException is turned into a Fail response
                // by the catch below.
                if (!_permission.UserPermissions.Kasa)
                {
                    throw new ForbiddenException();
                } if (!_permission.UserPermissions.KasaTransferiSil)
                {
                    throw new ForbiddenException();
                }
                var _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _UserID = _contextAccessor.HttpContext.User.GetUserIdValue();
                var _FullUserName = _contextAccessor.HttpContext.User.GetFullName();
                string _branchId = _contextAccessor.HttpContext.User.GetBranchId();

                var response = await _storedProcedureRepository.ExecuteInTransactionAsync(async tran =>
                {
                    // GuidID identifies the transfer pair as a whole, so one call addresses both
                    // the 'C' and 'G' rows. SilenKullanici comes from claims.
                    var parameters = new Dictionary<string, object>
                    {
                        { "GuidID", request.GuidID },
                         { "SilenKullanici", _UserName }

                    };
                    var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_KasaTransferHareketiSil", parameters);
                    if (result.IsSuccess)
                    {
                        // Echoes the GuidID with a fixed success message; IsSuccess here is always
                        // true.
                        return Response<DeleteCaseTransferMovementsResponse>.SuccessResult(new DeleteCaseTransferMovementsResponse()
                        {
                            GuidID = request.GuidID,
                            IsSuccess = result.IsSuccess,
                            Message = "Kayıt Başarı İle Silindi"
                        });
                    }
                    else
                    {
                        return Response<DeleteCaseTransferMovementsResponse>.Fail(new string[] { result.ErrorMessage });
                    }
                }, TransactionIsolationLevel.ReadCommitted, cancellationToken);
                return response;
            }
            catch (Exception ex)
            {
                // Any exception becomes a Fail response with the "Beklenmedik bir hata oluştu: "
                // prefix.
                return Response<DeleteCaseTransferMovementsResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }
        }
    }
    /// <summary>
    /// Payload filled only on success, keyed by the transfer's GuidID.
    /// </summary>
    public class DeleteCaseTransferMovementsResponse
    {
        public string GuidID { get; set; }
        public string Message { get; set; }
        public bool? IsSuccess { get; set; }
    }
}
