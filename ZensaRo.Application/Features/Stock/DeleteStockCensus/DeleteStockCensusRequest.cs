/*
 * Defines the request, handler, empty validator and response for deleting a stock-count record
 * through MediatR. The handler requires the stock flag and the stock-count flag. It then calls
 * p_StokSayimSil with the record id and the caller's user name from the HTTP context. A successful
 * call returns the id under StockCensusID with a fixed message, while a failed call or any
 * exception becomes a failed Response.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.Stock.DeleteStockCensus;

public class DeleteStockCensusRequest : IRequest<Response<DeleteStockCensusResponse>>
{
    /// <summary>
    /// The required modifier means StockTakingID must be set when the request object is
    /// constructed. The response returns this value as StockCensusID.
    /// </summary>
    [Required]
    [SwaggerSchema("Id (zorunlu)", Nullable = false)]
    public required int StockTakingID { get; set; }

    /// <summary>
    /// The handler ignores this and sends the caller's user name as the user instead.
    /// </summary>
    [SwaggerSchema("Silen Kullanıcı", Nullable = true)]
    public string? DeleteUser { get; set; }
}

public class DeleteStockCensusRequestHandler : IRequestHandler<DeleteStockCensusRequest, Response<DeleteStockCensusResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    IHttpContextAccessor _contextAccessor;

    private readonly UserPermissionService _permission;


    public DeleteStockCensusRequestHandler(IStoredProcedureRepository storedProcedureRepository,
    IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        this._storedProcedureRepository = storedProcedureRepository;
        this._contextAccessor = contextAccessor;
        this._permission = permission;
    }

    public async Task<Response<DeleteStockCensusResponse>> Handle(DeleteStockCensusRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Stok)
                throw new ForbiddenException();
            // This handler checks the stock-count flag rather than the stock-card delete flag used
            // by the other delete handlers.
            if (!_permission.UserPermissions.StokStokSayim)
                throw new ForbiddenException();


            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _userId = _contextAccessor.HttpContext.User.GetUserIdValue();
            var _fullname = _contextAccessor.HttpContext.User.GetFullName();
            var _branchId = _contextAccessor.HttpContext.User.GetBranchId();


            // Unlike the stock and price deletes, these parameter names carry the @ prefix, and
            // the user goes under @Kullanici.
            var parameters = new Dictionary<string, object?>
            {
                { "@ID", request.StockTakingID },
                { "@Kullanici", _UserName },
            };

            // Success is taken from result.IsSuccess alone, without checking whether a matching
            // record existed.
            var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_StokSayimSil", parameters);
            if (result.IsSuccess)
            {
                return Response<DeleteStockCensusResponse>.SuccessResult(new DeleteStockCensusResponse()
                {
                    StockCensusID = request.StockTakingID,
                    IsSuccess = result.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }
            else
            {
                return Response<DeleteStockCensusResponse>.Fail(result.ErrorMessage);
            }



        }
        catch (System.Exception ex)
        {
            // ForbiddenException and any other exception end up here as a failed Response with the
            // message appended.
            return Response<DeleteStockCensusResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

public class DeleteStockCensusRequestValidator : AbstractValidator<DeleteStockCensusRequest>
{
    public DeleteStockCensusRequestValidator()
    {
    }
}

public class DeleteStockCensusResponse
{

    public int StockCensusID { get; set; }
    public string? Message { get; set; }
    public bool? IsSuccess { get; set; }

}
