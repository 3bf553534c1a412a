/*
 * Lists saved layouts with design code IDYuruyenBakiyeliHareketRaporu for the current user. It
 * follows the same path as the statement handler but sends a different design code. Handle takes
 * the user name from the HTTP context's claims, calls p_DizaynListesi with it and the code, and
 * projects each Dizaynlar row into a DesignListDto. The list goes back inside a success response.
 * A null HttpContext or any other exception is caught and becomes a failed response.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListDesignSettings
{
    using global::ZensaRo.Application.Features.PrintAndDesignSettings;
    using global::ZensaRo.Application.Models;
    using global::ZensaRo.Application.Models.PrintAndDesignSettings;
    using global::ZensaRo.Application.Models.PrintAndDesignSettings.Dtos;
    using global::ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
    using global::ZensaRo.Application.Services;
    using global::ZensaRo.Domain.Common;
    using global::ZensaRo.Domain.Interfaces;
    using Microsoft.AspNetCore.Http;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    public class CustomerTransactionListDesignSettingsRequestHandler : MediatR.IRequestHandler<CustomerTransactionListDesignSettingsRequest, Response<CustomerTransactionListDesignSettingsResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;

        public CustomerTransactionListDesignSettingsRequestHandler(IStoredProcedureRepository storedProcedureRepository, global::ZensaRo.Application.Services.UserPermissionService permission, IHttpContextAccessor contextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
        }

        public async System.Threading.Tasks.Task<Response<CustomerTransactionListDesignSettingsResponse>> Handle(CustomerTransactionListDesignSettingsRequest request, System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                // Only the user name is kept; it is sent as @Kullanici, so the procedure receives
                // the caller's identity.
                var kullanici = _contextAccessor.HttpContext.User.GetUserName();
                _contextAccessor.HttpContext.User.GetUserIdValue();
                _contextAccessor.HttpContext.User.GetFullName();
                _contextAccessor.HttpContext.User.GetBranchId();
                // The fixed @DizaynKodu value selects the plain-list layouts; changing it would
                // return another report's designs.
                var parameters = new System.Collections.Generic.Dictionary<string, object>
                {
                    { "@DizaynKodu", "IDYuruyenBakiyeliHareketRaporu" },
                    { "@Kullanici", kullanici }
                };

                // An empty result set produces an empty list. A null Data throws inside Select and
                // is reported through the catch branch.
                var sonuc = await _storedProcedureRepository.ExecuteQueryAsync<Dizaynlar>("p_DizaynListesi", parameters);
                // The mapping is field-for-field with no filtering, so deleted or hidden rows
                // reach the caller with their flags intact.
                var data = sonuc.Data.Select(x => new DesignListDto
                {
                    Id = x.ID,
                    DesignName = x.DizaynIsmi,
                    DesignContent = x.Dizayn,
                    IsDefault = x.Varsayilan,
                    IsVisible = x.Gorunum,
                    PrinterName = x.Yazici,
                    CopyCount = x.KopyaSayisi,
                    CreatedDate = x.KayitTarihi,
                    CreatedByUser = x.KayitYapanKullanici,
                    UpdatedDate = x.DuzenlemeTarihi,
                    UpdatedByUser = x.DuzenlemeYapanKullanici,
                    IsDeleted = x.Silindi,
                    DesignCode = x.DizaynKodu
                }).ToList();

                // ToList never returns null, so a successful response always carries a list,
                // possibly empty.
                return Response<CustomerTransactionListDesignSettingsResponse>.SuccessResult(new CustomerTransactionListDesignSettingsResponse
                {
                    Data = data
                });
            }
            catch (Exception ex)
            {
                // The caller gets one error string: a fixed Turkish prefix plus the exception's
                // message.
                return Response<CustomerTransactionListDesignSettingsResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
            }
        }
    }
}
