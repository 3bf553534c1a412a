/*
 * Returns one warehouse, looked up by its code, as a WarehousesDto inside the shared Response
 * envelope. Handle first checks the caller's Depo permission flag from UserPermissionService. It
 * then asks IStockRepository for the record and copies its columns, field by field, into the DTO.
 * Every failure ends in the single catch and comes back as a Fail response, including the
 * permission and not-found exceptions that Handle throws itself.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Stock.GetWarehousesWithCode;

public class GetWarehousesWithCodeRequestHandler
    : IRequestHandler<GetWarehousesWithCodeRequest, Response<GetWarehousesWithCodeResponse>>
{
    private readonly IStockRepository _stockRepository;
    private readonly UserPermissionService _permission;

    public GetWarehousesWithCodeRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        IStockRepository stockRepository,
        UserPermissionService permission)
    {
        _stockRepository = stockRepository;
        _permission = permission;
    }

    public async Task<Response<GetWarehousesWithCodeResponse>> Handle(GetWarehousesWithCodeRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Throwing here skips the repository call entirely, and the catch below turns the
            // ForbiddenException into a Fail response like any other error.
            if (!_permission.UserPermissions.Depo)
            {
                throw new ForbiddenException();
            }
            // A null result means no warehouse matched the code, and it is the only not-found
            // signal this handler checks.
            var warehouse = await _stockRepository.GetByWarehouseModelWarehouseCodeAsync(request.WarehouseCode);
            if (warehouse is null)
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere Kayıt bulunamadı.");
            }
            // Each DTO property is copied unchanged from one entity property, so a property added
            // to WarehousesDto stays at its default unless it is also assigned here.
            var result = new GetWarehousesWithCodeResponse()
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
            return Response<GetWarehousesWithCodeResponse>.SuccessResult(result);
        }
        catch (Exception ex)
        {
            // The message is a fixed prefix followed by ex.Message, so a missing warehouse yields
            // the prefix plus the text given at the throw.
            return Response<GetWarehousesWithCodeResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
