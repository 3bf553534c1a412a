/*
 * Deletes one record by ID through the stored procedure p_PlasiyerlerSil after checking the
 * Plasiyer permission. The procedure's success flag decides the outcome. On success the handler
 * returns a response that echoes the requested ID. Otherwise it returns a Fail response carrying
 * the repository's error message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Salesman.CreateSalesman;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Salesman.DeleteSalesman;

public class DeleteSalesmanRequestHandler(IStoredProcedureRepository storedProcedureRepository, IBankRepository bankRepository, UserPermissionService permission, IHttpContextAccessor contextAccessor)
        : IRequestHandler<DeleteSalesmanRequest, Response<DeleteSalesmanResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;
    private readonly UserPermissionService _permission = permission;
    private readonly IHttpContextAccessor _contextAccessor = contextAccessor;

    public async Task<Response<DeleteSalesmanResponse>> Handle(DeleteSalesmanRequest request, CancellationToken cancellationToken)
    {
        // This check runs before the try, so a ForbiddenException leaves the handler instead of
        // becoming a Fail response as it does in the create and list handlers.
        if (!_permission.UserPermissions.Plasiyer)
        {
            throw new ForbiddenException();
        }

        // These claim reads also sit outside the try. They dereference HttpContext, so they need a
        // current request context.
        var _UserName = _contextAccessor.HttpContext.User.GetUserName();
        var _ID = _contextAccessor.HttpContext.User.GetUserIdValue();
        var FullName = _contextAccessor.HttpContext.User.GetFullName();
        var _StoreId = _contextAccessor.HttpContext.User.GetBranchId();

        try
        {
            var Parameters = new Dictionary<string, object>
            {
                { "ID", request.ID}
            };

            var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_PlasiyerlerSil", Parameters);

            if (result.IsSuccess)
            {
                // SalesmanId is taken from the request, not read back from the procedure.
                return Response<DeleteSalesmanResponse>.SuccessResult(
               new DeleteSalesmanResponse
               {
                   SalesmanId = request.ID,
                   IsSuccess = result.IsSuccess,
                   Message = "Kayıt Başarı İle Silindi"
               });
            }
            else
            {
                return Response<DeleteSalesmanResponse>.Fail(
              [result.ErrorMessage]);
            }

        }
        catch (Exception ex)
        {
            // Exceptions thrown by the repository call come back as a Fail response with their
            // message appended to a fixed prefix.
            return Response<DeleteSalesmanResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
        }
    }
}
