/*
 * Defines the request, handler, empty validator and response for deleting a stock price entry by
 * id through MediatR. The handler needs the stock flag and the stock-card delete flag, then calls
 * p_StokFiyatSil with only the id. No user identity is read or passed. Success echoes the id with
 * a fixed message, and procedure failures or any exception become failed Responses.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.Stock.DeleteStockPrice;

public class DeleteStockPriceRequest : IRequest<Response<DeleteStockPriceResponse>>
{
    /// <summary>
    /// Although described as a stock id, this value is sent to p_StokFiyatSil as the only
    /// parameter, ID.
    /// </summary>
    [Required]
    [SwaggerSchema("Stok Id (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}

public class DeleteStockPriceRequestHandler : IRequestHandler<DeleteStockPriceRequest, Response<DeleteStockPriceResponse>>
{

    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;


    /// <summary>
    /// No HTTP context accessor is injected, because this delete sends no user name to its
    /// procedure.
    /// </summary>
    public DeleteStockPriceRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        this._storedProcedureRepository = storedProcedureRepository;
        this._permission = permission;
    }

    public async Task<Response<DeleteStockPriceResponse>> Handle(DeleteStockPriceRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Stok)
                throw new ForbiddenException();
            if (!_permission.UserPermissions.StokStokKartiSil)
                throw new ForbiddenException();


            // A single unprefixed ID parameter; no user name is passed for this delete.
            var parameters = new Dictionary<string, object?>
            {
                { "ID", request.ID },
            };

            // The outcome depends only on result.IsSuccess, so an id that matches no price entry
            // still succeeds if the call itself does.
            var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_StokFiyatSil", parameters);
            if (result.IsSuccess)
            {
                return Response<DeleteStockPriceResponse>.SuccessResult(new DeleteStockPriceResponse()
                {
                    StockId = request.ID,
                    IsSuccess = result.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }
            else
            {
                return Response<DeleteStockPriceResponse>.Fail(result.ErrorMessage);
            }



        }
        catch (System.Exception ex)
        {
            // Permission failures thrown above are caught here as well and returned as a failed
            // Response.
            return Response<DeleteStockPriceResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

public class DeleteStockPriceRequestValidator : AbstractValidator<DeleteStockPriceRequest>
{
    public DeleteStockPriceRequestValidator()
    {
    }
}

public class DeleteStockPriceResponse
{

    /// <summary>
    /// Holds the requested id echoed back.
    /// </summary>
    public int StockId { get; set; }
    public string? Message { get; set; }
    public bool? IsSuccess { get; set; }

}
