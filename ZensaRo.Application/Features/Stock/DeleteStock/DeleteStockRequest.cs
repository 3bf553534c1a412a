/*
 * Defines the request, handler, empty validator and response for deleting a stock record by id
 * through MediatR. The handler needs the stock flag and the stock-card delete flag. It then calls
 * p_StokSil with the id and the caller's user name from the HTTP context, and on success echoes
 * the id with a fixed message. Procedure failures and exceptions, including ForbiddenException,
 * come back as failed Responses.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.Stock.DeleteStock;

public class DeleteStockRequest : IRequest<Response<DeleteStockResponse>>
{
    [Required]
    [SwaggerSchema("Stok Id (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
    /// <summary>
    /// Not passed on by the handler. The procedure always receives the user name taken from the
    /// caller's claims.
    /// </summary>
    [SwaggerSchema("Silen Kullanıcı", Nullable = true)]
    public string? DeleteUser { get; set; }
}

public class DeleteStockRequestHandler : IRequestHandler<DeleteStockRequest, Response<DeleteStockResponse>>
{

    private readonly IStoredProcedureRepository _storedProcedureRepository;
    IHttpContextAccessor _contextAccessor;

    private readonly UserPermissionService _permission;


    public DeleteStockRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        this._storedProcedureRepository = storedProcedureRepository;
        this._contextAccessor = contextAccessor;
        this._permission = permission;

    }

    public async Task<Response<DeleteStockResponse>> Handle(DeleteStockRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Stok)
                throw new ForbiddenException();
            if (!_permission.UserPermissions.StokStokKartiSil)
                throw new ForbiddenException();


            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _userId = _contextAccessor.HttpContext.User.GetUserIdValue();
            var _fullname = _contextAccessor.HttpContext.User.GetFullName();
            var _branchId = _contextAccessor.HttpContext.User.GetBranchId();


            // Parameter names carry no @ prefix here, and the deleting user is the claim value,
            // not request.DeleteUser.
            var parameters = new Dictionary<string, object?>
            {
                { "ID", request.ID },
                { "SilenKullanici", _UserName },
            };

            // Only the procedure's IsSuccess is examined, so deleting an id that matches nothing
            // still reports success if the call itself succeeds.
            var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_StokSil", parameters);
            if (result.IsSuccess)
            {
                return Response<DeleteStockResponse>.SuccessResult(new DeleteStockResponse()
                {
                    StockId = request.ID,
                    IsSuccess = result.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }
            else
            {
                return Response<DeleteStockResponse>.Fail(result.ErrorMessage);
            }



        }
        catch (System.Exception ex)
        {
            // Any exception, permission failures included, is turned into a failed Response whose
            // message has the exception text appended.
            return Response<DeleteStockResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }


    }
}

public class DeleteStockRequestValidator : AbstractValidator<DeleteStockRequest>
{
    public DeleteStockRequestValidator()
    {
    }
}

/// <summary>
/// Echoes the requested id; Message and IsSuccess are filled only on success.
/// </summary>
public class DeleteStockResponse
{

    public int StockId { get; set; }
    public string? Message { get; set; }
    public bool? IsSuccess { get; set; }

}
