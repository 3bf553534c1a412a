/*
 * Answers CustomerListDesignSettingsRequest by reading the current user's name from the HTTP
 * context claims, running the p_DizaynListesi stored procedure with the fixed design code
 * "CariListe_Yeni" and that user, and mapping each returned Dizaynlar row to a DesignListDto. The
 * DTO list is wrapped in a success response. Any exception along the way becomes a failed response
 * carrying the exception message instead of propagating.
 */
using MediatR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Domain.Interfaces;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Services;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.PrintAndDesignSettings.Dtos;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListDesignSettings
{
    public class CustomerListDesignSettingsRequestHandler : IRequestHandler<CustomerListDesignSettingsRequest, Response<CustomerListDesignSettingsResponse>>
    {

        IStoredProcedureRepository _storedProcedureRepository;
        IHttpContextAccessor _contextAccessor;
        public CustomerListDesignSettingsRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IHttpContextAccessor contextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
        }

        public async Task<Response<CustomerListDesignSettingsResponse>> Handle(CustomerListDesignSettingsRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // HttpContext is read here without a null check, so a call outside an HTTP request
                // throws and ends in the catch below.
                string _UserName = _contextAccessor.HttpContext.User.GetUserName();
                // A missing or non-numeric user id claim becomes 0.
                int _KullaniciID = int.TryParse(_contextAccessor.HttpContext.User.GetUserIdValue(), out var kullaniciId) ? kullaniciId : 0;
                string _UserFullName = _contextAccessor.HttpContext.User.GetFullName();
                string _branchId = _contextAccessor.HttpContext.User.GetBranchId();

                var reportPrms = new Dictionary<string, object>
                {
                    { "@DizaynKodu", "CariListe_Yeni" },
                    { "@Kullanici", _UserName }
                };
                // Dizayn listesini al
                var spResult = await _storedProcedureRepository.ExecuteQueryAsync<Dizaynlar>("p_DizaynListesi", reportPrms);
                var listReport = spResult.Data;

                // Produces one DTO per stored-procedure row, in the same order, copying each
                // column property onto its DTO counterpart. A null Data list makes Select throw,
                // which also ends in the catch.
                var dtos = listReport.Select(x => new DesignListDto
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
                    IsDeleted = x.Silindi, DesignCode = x.DizaynKodu
                }).ToList();

                return Response<CustomerListDesignSettingsResponse>.SuccessResult(new CustomerListDesignSettingsResponse
                {
                    Data = dtos
                });
            }
            catch (Exception ex)
            {
                // Only the top exception's message is appended to the fixed prefix; inner
                // exceptions are not included.
                return Response<CustomerListDesignSettingsResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
            }
        }
    }
}
