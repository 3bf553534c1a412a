/*
 * Deletes a cash register. It requires the Kasa and KasaTanimlamaSil flags and confirms through
 * p_KasaGetir that the ID exists. It then calls p_KasaSil with the ID and the claim user name.
 * These calls run directly on the repository, not inside ExecuteInTransactionAsync. All
 * exceptions, including the permission and not-found errors, are caught and returned as Fail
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

namespace ZensaRo.Application.Features.Case.CreateCase
{
    public class DeleteCaseRequestHandler : IRequestHandler<DeleteCaseRequest, Response<DeleteCaseResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly UserPermissionService _permission;

        public DeleteCaseRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<Response<DeleteCaseResponse>> Handle(DeleteCaseRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both flags are required; the resulting ForbiddenException is turned into a Fail
                // response by the catch below.
                if (!_permission.UserPermissions.Kasa)
                {
                    throw new ForbiddenException();
                } if (!_permission.UserPermissions.KasaTanimlamaSil)
                {
                    throw new ForbiddenException();
                }
                var _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _UserID = _contextAccessor.HttpContext.User.GetUserIdValue();
                var _FullUserName = _contextAccessor.HttpContext.User.GetFullName();
                string _branchId = _contextAccessor.HttpContext.User.GetBranchId();
                Dictionary<string, object> _params = new Dictionary<string, object>
                {
                 { "ID", request.ID }
                };
                // Loads the record as Kasa entities. A null response, null Data or an empty
                // sequence all count as "not found" and throw CaseNotFoundException before
                // anything is deleted.
                var response = await _storedProcedureRepository.ExecuteQueryAsync<ZensaRo.Application.Models.Case.Entity.Kasa>("p_KasaGetir",_params);
                if (response == null || response.Data == null || response.Data.ToList().Any() ==false)
                {
                      throw new CaseNotFoundException("Kasa Kayıt Silme İşlemi Başarısız! \nBu kasa bulunamadı."); 
                }
                // SilenKullanici always comes from the caller's claims.
                var parameters = new Dictionary<string, object>
                    {
                        { "ID", request.ID },
                         { "SilenKullanici", _UserName }

                    };
                    var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_KasaSil", parameters);
                    // Success depends only on IsSuccess from ExecuteNonQueryAsync, not on a row
                    // count.
                    if (result.IsSuccess)
                    {
                        // Echoes the requested ID with a fixed Turkish success message; IsSuccess
                        // here is always true.
                        return Response<DeleteCaseResponse>.SuccessResult(new DeleteCaseResponse()
                        {
                            CaseId = request.ID,
                            IsSuccess = result.IsSuccess,
                            Message ="Kayıt Başarı İle Silindi"
                        });
                    }
                    else
                    {
                        return Response<DeleteCaseResponse>.Fail(new string[] { result.ErrorMessage });
                    }
                
            }
            catch (Exception ex)
            {
                // Any exception becomes a Fail response with the "Beklenmedik bir hata oluştu: "
                // prefix.
                return Response<DeleteCaseResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }
        }
    }
    /// <summary>
    /// Payload filled only on the success path; IsSuccess is nullable.
    /// </summary>
    public class DeleteCaseResponse
    {
        public int CaseId { get; set; }
        public string Message { get; set; }
        public bool? IsSuccess { get; set; }
    }
}
