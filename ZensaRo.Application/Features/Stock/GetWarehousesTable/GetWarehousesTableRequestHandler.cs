/*
 * Looks up one warehouse by the integer code in GetWarehousesTableRequest and returns it as a
 * WarehousesDto inside the Response envelope, following the same steps as the by-code handler. The
 * Depo permission flag is checked before any data access. IStockRepository then supplies the
 * record, which is mapped field by field. The permission and not-found exceptions are both thrown
 * inside the try, so the caller only ever sees them as a Fail response carrying the fixed prefix
 * and the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Stock.GetWarehousesWithCode;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetWarehousesTable;

public class GetWarehousesTableRequestHandler : IRequestHandler<GetWarehousesTableRequest, Response<GetWarehousesTableResponse>>
{
    private readonly IStockRepository _stockRepository;
    private readonly UserPermissionService _permission;

    public GetWarehousesTableRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        IStockRepository stockRepository,
        UserPermissionService permission)
    {
        _stockRepository = stockRepository;
        _permission = permission;
    }

    public async Task<Response<GetWarehousesTableResponse>> Handle(GetWarehousesTableRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // With the flag false, nothing is read from the repository and the ForbiddenException
            // goes straight to the catch.
            if (!_permission.UserPermissions.Depo)
            {
                throw new ForbiddenException();
            }
            var warehouse = await _stockRepository.GetByWarehouseModelWarehouseCodeAsync(request.WarehouseCode);
            // Null is how the repository lookup reports an unknown code.
            if (warehouse is null)
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere Kayıt bulunamadı.");
            }
            // Values are copied unchanged from entity to DTO, and a DTO property not listed here
            // stays at its default.
            var result = new GetWarehousesTableResponse()
            {
                Data = new WarehousesDto
                {
                    WarehouseID = warehouse.DepoID,
                    BranchID = warehouse.SubeID,
                    IsActive = warehouse.Aktif,
                    WarehouseCode = warehouse.DepoKod,
                    WarehouseName = warehouse.DepoIsim,
                    WarehouseSupervisor = warehouse.DepoSorumlusu,
                    WarehousePhone = warehouse.DepoTelefon,
                    PriceType = warehouse.DepoFiyatTipi,
                    IsLocked = warehouse.Kilitli,
                    WarnIfNegativeStock = warehouse.EksiBakiyeUyarisiVerilsin,
                    StopIfNegativeStock = warehouse.EksiBakiyedeIslemiDurdur,
                    CreatedBy = warehouse.KayitYapanKullanici,
                    CreatedAt = warehouse.KayitTarihi,
                    UpdatedAt = warehouse.DuzenlemeTarihi,
                    UpdatedBy = warehouse.DuzenlemeYapanKullanici,
                    IsDeleted = warehouse.Silindi,
                    DeletedBy = warehouse.SilenKullanici,
                    DeletedAt = warehouse.SilinenTarih,
                    AuthorizedUser = warehouse.YetkiliKullanici
                }
            };
            return Response<GetWarehousesTableResponse>.SuccessResult(result);
        }
        catch (Exception ex)
        {
            // Any exception, whether thrown above or by the repository, ends here.
            return Response<GetWarehousesTableResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
