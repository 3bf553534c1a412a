/*
 * Defines the request, handler, empty validator and response for saving a warehouse through
 * MediatR. The handler checks permission flags from UserPermissionService and reads the caller's
 * user name and branch from the HTTP context's user. When the request id is -1, it rejects a
 * warehouse code that already exists, using IStockRepository. It then passes the request fields to
 * the stored procedure p_DepoKaydet and returns the scalar that the procedure yields as the
 * warehouse id.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;

namespace ZensaRo.Application.Features.Stock.CreateWarehouses;

public class CreateWarehousesRequest : IRequest<Response<CreateWarehousesResponse>>
{
    [SwaggerSchema("Depo ID")]
    public int ID { get; set; } = -1;

    [SwaggerSchema("Şube ID")]
    public int? BranchID { get; set; }

    [SwaggerSchema("Depo Kodu")]
    public int WarehouseCode { get; set; }

    [SwaggerSchema("Depo İsmi")]
    public string? WarehouseName { get; set; }

    [SwaggerSchema("Depo Telefon")]
    public string? WarehousePhone { get; set; }

    [SwaggerSchema("Depo Sorumlusu")]
    public string? WarehouseResponsible { get; set; }

    [SwaggerSchema("Depo Adres")]
    public string? WarehouseAddress { get; set; }

    [SwaggerSchema("Aktif mi?")]
    public bool? IsActive { get; set; } = true;

    [SwaggerSchema("Kilitli mi?")]
    public bool? IsLocked { get; set; } = false;

    [SwaggerSchema("Eksi bakiye uyarısı verilsin mi?")]
    public bool? ShowNegativeBalanceWarning { get; set; } = false;

    [SwaggerSchema("Eksi bakiyede işlemi durdurulsun mu?")]
    public bool? StopTransactionOnNegativeBalance { get; set; } = false;

    [SwaggerSchema("Depo Fiyat Tipi (SF1, SF2, SF3, AF1, AF2, AF3)")]
    public string? WarehousePriceType { get; set; }

    [SwaggerSchema("Kayıt Yapan Kullanıcı")]
    public string? CreatedByUser { get; set; }

    [SwaggerSchema("Yetkili Kullanıcı")]
    public string? AuthorizedUser { get; set; }
}

public class CreateWarehousesRequestHandler : IRequestHandler<CreateWarehousesRequest, Response<CreateWarehousesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IStockRepository _stockRepository;
    private readonly UserPermissionService _permission;
    private readonly IHttpContextAccessor _contextAccessor;

    public CreateWarehousesRequestHandler(IStoredProcedureRepository storedProcedureRepository, IStockRepository stockRepository,UserPermissionService permission,IHttpContextAccessor contextAccessor)
    {
        this._storedProcedureRepository = storedProcedureRepository;
        this._stockRepository = stockRepository;
        this._permission = permission;
        this._contextAccessor = contextAccessor;
    }

    public async Task<Response<CreateWarehousesResponse>> Handle(CreateWarehousesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both the general stock flag and the warehouse flag must be set. If either is
            // missing, a ForbiddenException is thrown, and the catch at the end of the method
            // turns it into a failed response.
            if (!_permission.UserPermissions.Stok)
                throw new ForbiddenException();
            if (!_permission.UserPermissions.Depo)
                throw new ForbiddenException();

            // Of these claim values, the user name and branch id feed the parameters below: the
            // name becomes the recording user, and the branch is the fallback when the request
            // names none.
            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _userId = _contextAccessor.HttpContext.User.GetUserIdValue();
            var _fullname = _contextAccessor.HttpContext.User.GetFullName();
            var _branchId = _contextAccessor.HttpContext.User.GetBranchId();

            if (!_permission.UserPermissions.Depo)
                throw new ForbiddenException();


            // An id of -1, which is the request's default, marks a new warehouse, and only then is
            // the code looked up. Any existing record with the same WarehouseCode raises
            // WarehousesAlreadyExistException. Any other id skips this check and goes straight to
            // the procedure.
            if (request.ID == -1)
            {
                var entityStock = await _stockRepository.GetByWarehouseModelWarehouseCodeAsync(Convert.ToInt32(request.WarehouseCode));
                if (entityStock != null)
                {
                    throw new WarehousesAlreadyExistException("Göndermiş olduğunuz filtrelere göre kayıt bulunmaktadır.");

                }
            }




            // A BranchID of null or -1 falls back to the caller's branch, so BranchID 5 sends 5
            // while -1 sends the branch from the claims. Null strings and null flags are sent as
            // DBNull.Value. The recording user is always the caller's name, and AuthorizedUser is
            // replaced by that name when it is null or empty.
            var parameters = new Dictionary<string, object?>
            {
                { "@ID", request.ID },
                { "@SubeID", ((request.BranchID == null || request.BranchID == -1) ?  _branchId : request.BranchID) },
                { "@Aktif", request.IsActive == null ? (object)DBNull.Value : (object)(request.IsActive) },
                { "@DepoKod", request.WarehouseCode },
                { "@DepoIsim", request.WarehouseName == null ? (object)DBNull.Value : (object)(request.WarehouseName) },
                { "@DepoTelefon", request.WarehousePhone == null ? (object)DBNull.Value : (object)(request.WarehousePhone) },
                { "@DepoSorumlusu", request.WarehouseResponsible == null ? (object)DBNull.Value : (object)(request.WarehouseResponsible) },
                { "@DepoAdres", request.WarehouseAddress == null ? (object)DBNull.Value : (object)(request.WarehouseAddress) },
                { "@Kilitli", request.IsLocked.HasValue?(object)(request.IsLocked):DBNull.Value },
                { "@EksiBAkiyeUyarisiVerilsin", request.ShowNegativeBalanceWarning.HasValue?(object)(request.ShowNegativeBalanceWarning):DBNull.Value },
                { "@EksiBakiyedeIslemiDurdur", request.StopTransactionOnNegativeBalance.HasValue?(object)(request.StopTransactionOnNegativeBalance):DBNull.Value },
                { "@DepoFiyatTipi", request.WarehousePriceType == null ? (object)DBNull.Value : (object)(request.WarehousePriceType) },
                { "@KayitYapanKullanici", _UserName },
                { "@YetkiliKullanici", string.IsNullOrEmpty(request.AuthorizedUser)? _UserName : request.AuthorizedUser },
            };




            // The procedure's single result is read as a decimal, and on success Data carries it.
            var result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_DepoKaydet", parameters);
            if (result.IsSuccess)
            {
               // FirstOrDefault gives the default value when Data is empty, which makes
               // WarehouseId 0. Convert.ToInt32 rounds a fractional decimal to the nearest
               // integer; for example, 12.0 becomes 12.
               int newId= Convert.ToInt32( result.Data.FirstOrDefault());

                return Response<CreateWarehousesResponse>.SuccessResult(new CreateWarehousesResponse()
                {
                    WarehouseId = newId

                });
            }
            else
            {
                // A failed procedure call is reported through its ErrorMessage without throwing.
                return Response<CreateWarehousesResponse>.Fail(result.ErrorMessage);
            }
        }
        catch (System.Exception ex)
        {
            // Every exception is caught here, including the forbidden and duplicate-code ones
            // thrown above. Each comes back as a failed Response with the exception message
            // appended to a fixed prefix.
            return Response<CreateWarehousesResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

/// <summary>
/// No rules are declared, so any request passes this validator.
/// </summary>
public class CreateWarehousesRequestValidator : AbstractValidator<CreateWarehousesRequest>
{
    public CreateWarehousesRequestValidator()
    {
    }
}

/// <summary>
/// Holds the id that p_DepoKaydet returned, converted to int.
/// </summary>
public class CreateWarehousesResponse
{
    public int WarehouseId { get; set; }
}
