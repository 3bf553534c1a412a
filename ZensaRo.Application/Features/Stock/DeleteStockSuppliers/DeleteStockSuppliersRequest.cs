/*
 * Defines the request, handler, empty validator and response for deleting a stock-supplier link
 * through MediatR. The handler needs the stock flag and the stock-card delete flag, then calls
 * p_StokTedarikciSil with only the link id. No user identity is sent. A successful call echoes the
 * id under StockSuppliersID with a fixed message, and procedure failures or any exception become
 * failed Responses.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.Stock.DeleteStockSuppliers;

public class DeleteStockSuppliersRequest : IRequest<Response<DeleteStockSuppliersResponse>>
{
    /// <summary>
    /// The property keeps its Turkish name, StokTedarikciID, in the API schema, while the response
    /// renames it StockSuppliersID.
    /// </summary>
    [Required]
    [SwaggerSchema("StokTedarikciID (zorunlu)", Nullable = false)]
    public required int StokTedarikciID { get; set; }
}

public class DeleteStockSuppliersRequestHandler : IRequestHandler<DeleteStockSuppliersRequest, Response<DeleteStockSuppliersResponse>>
{

    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;


    public DeleteStockSuppliersRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        this._storedProcedureRepository = storedProcedureRepository;
        this._permission = permission;

    }

    public async Task<Response<DeleteStockSuppliersResponse>> Handle(DeleteStockSuppliersRequest request, CancellationToken cancellationToken)
    {
        try
        {

            if (!_permission.UserPermissions.Stok)
                throw new ForbiddenException();
            if (!_permission.UserPermissions.StokStokKartiSil)
                throw new ForbiddenException();

            // The link id is sent under the unprefixed name ID, with no user parameter.
            var parameters = new Dictionary<string, object?>
            {
                { "ID", request.StokTedarikciID },
            };

            // Only result.IsSuccess decides the outcome, so the response does not report whether a
            // matching row was removed.
            var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_StokTedarikciSil", parameters);
            if (result.IsSuccess)
            {
                return Response<DeleteStockSuppliersResponse>.SuccessResult(new DeleteStockSuppliersResponse()
                {
                    StockSuppliersID = request.StokTedarikciID,
                    IsSuccess = result.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }
            else
            {
                return Response<DeleteStockSuppliersResponse>.Fail(result.ErrorMessage);
            }



        }
        catch (System.Exception ex)
        {
            // Forbidden and unexpected exceptions alike are returned as a failed Response, with
            // the exception message appended to a fixed prefix.
            return Response<DeleteStockSuppliersResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

public class DeleteStockSuppliersRequestValidator : AbstractValidator<DeleteStockSuppliersRequest>
{
    public DeleteStockSuppliersRequestValidator()
    {
    }
}

public class DeleteStockSuppliersResponse
{

    public int StockSuppliersID { get; set; }
    /// <summary>
    /// Declared non-nullable, unlike Message in the other delete responses, yet it is left unset
    /// unless the call succeeds.
    /// </summary>
    public string Message { get; set; }
    public bool? IsSuccess { get; set; }

}
