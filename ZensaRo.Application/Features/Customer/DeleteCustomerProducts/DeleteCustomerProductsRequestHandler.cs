/*
 * Deletes a customer-products record by running p_CariUrunleriSil with only the request ID. It is
 * gated by the same CariKartSil permission as the customer delete. Unlike that handler, it sends
 * no user name to the procedure. A successful database result yields a payload that echoes the ID,
 * an unsuccessful one returns the repository's error message, and any exception becomes a Fail
 * with a generic prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Customer.DeleteCustomerProducts;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerProducts;

public class DeleteCustomerProductsRequestHandler : IRequestHandler<DeleteCustomerProductsRequest, Response<DeleteCustomerProductsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public DeleteCustomerProductsRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<DeleteCustomerProductsResponse>> Handle(DeleteCustomerProductsRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The ForbiddenException is caught below, so callers get a failed Response whose
            // message starts with the generic error text.
            if (!_permission.UserPermissions.CariKartSil)
                throw new ForbiddenException();


            var parameters = new Dictionary<string, object>
            {
                { "ID", request.ID }
            };

            var dbResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_CariUrunleriSil", parameters);
            if (dbResult.IsSuccess)
            {
                return Response<DeleteCustomerProductsResponse>.SuccessResult(new DeleteCustomerProductsResponse
                {
                    CustomerProductsID = request.ID,
                    IsSuccess = dbResult.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }

            return Response<DeleteCustomerProductsResponse>.Fail(dbResult.ErrorMessage);
        }
        catch (Exception ex)
        {
            return Response<DeleteCustomerProductsResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
