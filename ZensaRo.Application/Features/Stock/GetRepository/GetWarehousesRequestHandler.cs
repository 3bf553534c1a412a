/*
 * Answers a warehouse list request. It checks the caller's Depo permission, runs the
 * p_DepolarGetir stored procedure with the active flag and the user filter, and maps each returned
 * Depolar row onto a WarehousesDto, field by field. It wraps the resulting list in
 * GetWarehousesResponse. All exceptions are caught, including the permission failure, so Handle
 * reports problems through a failed Response carrying the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetRepository
{
    public class GetWarehousesRequestHandler : IRequestHandler<GetWarehousesRequest, Response<GetWarehousesResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;
        public GetWarehousesRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission
        )
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }
        public async Task<Response<GetWarehousesResponse>> Handle(GetWarehousesRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The ForbiddenException is caught by the catch below. A caller without the
                // permission therefore gets the generic failure message, not a separate forbidden
                // result.
                if (!_permission.UserPermissions.Depo) { throw new ForbiddenException(); }
                // A null, empty or whitespace-only User is sent as null rather than as text. For
                // example, User = "  " reaches the procedure as null.
                var parameters = new Dictionary<string, object>
                {
                    { "Aktif", request.Active },
                    { "Kullanici", string.IsNullOrWhiteSpace(request.User) ? null : request.User }
                };
                var result = await _storedProcedureRepository.ExecuteQueryAsync<Depolar>("p_DepolarGetir", parameters);
                // Each column of the procedure result is copied one to one onto a DTO property.
                // ToList materialises the projection so the response holds a concrete list.
                var returnResult = result.Data.Select(x => new WarehousesDto
                {
                    WarehouseID = x.DepoID,
                    BranchID = x.SubeID,
                    IsActive = x.Aktif,
                    WarehouseCode = x.DepoKod,
                    WarehouseName = x.DepoIsim,
                    WarehouseSupervisor = x.DepoSorumlusu,
                    WarehousePhone = x.DepoTelefon,
                    PriceType = x.DepoFiyatTipi,
                    IsLocked = x.Kilitli,
                    WarnIfNegativeStock = x.EksiBakiyeUyarisiVerilsin,
                    StopIfNegativeStock = x.EksiBakiyedeIslemiDurdur,
                    CreatedBy = x.KayitYapanKullanici,
                    CreatedAt = x.KayitTarihi,
                    UpdatedAt = x.DuzenlemeTarihi,
                    UpdatedBy = x.DuzenlemeYapanKullanici,
                    IsDeleted = x.Silindi,
                    DeletedBy = x.SilenKullanici,
                    DeletedAt = x.SilinenTarih,
                    AuthorizedUser = x.YetkiliKullanici
                }).ToList();
                return Response<GetWarehousesResponse>.SuccessResult(new GetWarehousesResponse
                {
                    Data = returnResult
                });
            }
            catch (Exception ex)
            {
                // Any failure ends here with the exception message appended, including one from
                // the procedure call or from reading result.Data.
                return Response<GetWarehousesResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
            }
        }
    }
}
