/*
 * Saves a record with two stored-procedure calls that must run in this order. First
 * p_PlasiyerKontrol is queried with the request's ID and code. Any returned row means a matching
 * record exists, and the save is skipped. Otherwise p_PlasiyerlerKaydet receives the full
 * parameter set, with the current user's name from the claims as KayitYapanKullanici, and its
 * scalar result becomes the returned SalesmanId. All exceptions, including the permission and
 * conflict ones, end in the catch and come back as Fail responses.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Salesman.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using Swashbuckle.AspNetCore.Annotations;
using System.Text;

namespace ZensaRo.Application.Features.Salesman.CreateSalesman;

public class CreateSalesmanRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission, IBankRepository bankRepository)
        : IRequestHandler<CreateSalesmanRequest, Response<CreateSalesmanResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor = contextAccessor;
    private readonly UserPermissionService _permission = permission;

    public async Task<Response<CreateSalesmanResponse>> Handle(CreateSalesmanRequest request, CancellationToken cancellationToken)
    {
        try
        {

            if (!_permission.UserPermissions.Plasiyer)
            {
                throw new ForbiddenException();
            }
            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _ID = _contextAccessor.HttpContext.User.GetUserIdValue();
            var FullName = _contextAccessor.HttpContext.User.GetFullName();
            var _StoreId = _contextAccessor.HttpContext.User.GetBranchId();

            var Parameters = new Dictionary<string, object>
            {
                { "ID", request.ID},
                { "PlasiyerKod", request.SalesmanCode},
            };

            var result = await _storedProcedureRepository.ExecuteQueryAsync<PlasiyerKontrol>("p_PlasiyerKontrol", Parameters);

            // This test is the reverse of the one in the control lookup handler: there an empty
            // result fails, here a non-empty one does.
            if (result != null && result.Data != null && result.Data.Any())
            {
                throw new CaseAlreadyExistException("Göndermiş olduğunuz filtrelere göre kayıt bulunmaktadır.");
            }

            var parameters = new Dictionary<string, object>
            {
                { "ID", request.ID != null ? request.ID :  DBNull.Value},
                { "PlasiyerKod", request.SalesmanCode},
                { "PlasiyerIsim", request.SalesmanName},
                { "GrupKoduID", (request.GroupCodeID == null) ? "" : Convert.ToString(request.GroupCodeID)},
                { "KayitYapanKullanici", _UserName},
                { "KomisyonOrani", request.CommissionRate},
                { "KomisyonSekli", request.CommissionType },
                { "Resim", Encoding.UTF8.GetBytes("")},
            };

            var resultdata = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_PlasiyerlerKaydet", parameters);

            if (resultdata.IsSuccess)
            {
                // The scalar comes back as a decimal and Convert.ToInt32 rounds it to an int, so
                // 28.0 becomes 28. The int then widens into the long? SalesmanId.
                int _Id = Convert.ToInt32(resultdata.Data.FirstOrDefault());

                return Response<CreateSalesmanResponse>.SuccessResult(
               new CreateSalesmanResponse
               {
                   SalesmanId = _Id,
                   IsSuccess = resultdata.IsSuccess,
                   Message = "Kayıt Başarı İle kaydedildi"
               });
            }
            else
            {
                return Response<CreateSalesmanResponse>.Fail(
                 [resultdata.ErrorMessage]);
            }


        }

        catch (Exception ex)
        {
            return Response<CreateSalesmanResponse>.Fail(
                [$"Beklenmedik bir hata oluştu: {ex.Message}"]);
        }
    }
}
