/*
 * Lists the saved report layouts with design code IDYuruyenBakiyeliHareketRaporuExtre for the
 * signed-in user. Handle reads the user name from the current HTTP context's claims and sends it,
 * with the fixed design code, to the stored procedure p_DizaynListesi. It then maps each returned
 * Dizaynlar row into a DesignListDto and wraps the list in a success response. Any exception,
 * including a null HttpContext, ends in a failed response rather than propagating.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtreDesignSettings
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

    public class CustomerTransactionListExtreDesignSettingsRequestHandler : MediatR.IRequestHandler<CustomerTransactionListExtreDesignSettingsRequest, Response<CustomerTransactionListExtreDesignSettingsResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;

        public CustomerTransactionListExtreDesignSettingsRequestHandler(IStoredProcedureRepository storedProcedureRepository, global::ZensaRo.Application.Services.UserPermissionService permission, IHttpContextAccessor contextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
        }

        public async System.Threading.Tasks.Task<Response<CustomerTransactionListExtreDesignSettingsResponse>> Handle(CustomerTransactionListExtreDesignSettingsRequest request, System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                // The user name becomes the @Kullanici parameter; it is the only claim value
                // passed on to the procedure.
                var kullanici = _contextAccessor.HttpContext.User.GetUserName();
                _contextAccessor.HttpContext.User.GetUserIdValue();
                _contextAccessor.HttpContext.User.GetFullName();
                _contextAccessor.HttpContext.User.GetBranchId();
                // Keys carry the @ prefix as SQL parameter names. The design code is a fixed
                // string, and it alone separates this handler from the plain-list one, which sends
                // IDYuruyenBakiyeliHareketRaporu.
                var parameters = new System.Collections.Generic.Dictionary<string, object>
                {
                    { "@DizaynKodu", "IDYuruyenBakiyeliHareketRaporuExtre" },
                    { "@Kullanici", kullanici }
                };

                // An empty result set yields an empty list below, but a null Data makes Select
                // throw, which lands in the catch branch.
                var sonuc = await _storedProcedureRepository.ExecuteQueryAsync<Dizaynlar>("p_DizaynListesi", parameters);
                // Every column is copied one-to-one and no rows are filtered. IsDeleted and
                // IsVisible values pass through unchanged, and ToList materialises the sequence
                // before it is returned.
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

                // Data is always a list here, never null, because ToList always returns an
                // instance.
                return Response<CustomerTransactionListExtreDesignSettingsResponse>.SuccessResult(new CustomerTransactionListExtreDesignSettingsResponse
                {
                    Data = data
                });
            }
            catch (Exception ex)
            {
                // Every exception becomes a single-entry error list: a fixed Turkish prefix
                // followed by ex.Message.
                return Response<CustomerTransactionListExtreDesignSettingsResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
            }
        }
    }
}
