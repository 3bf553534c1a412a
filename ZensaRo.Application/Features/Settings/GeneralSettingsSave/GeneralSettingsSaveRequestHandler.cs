/*
 * Handles a MediatR request that saves the general settings. It first checks a permission flag,
 * then reads the user name from the current HTTP context and passes it with the settings DTO to
 * the repository. After that it writes the EF_Settings values into both appsettings.json and
 * appsettings.Development.json. Every outcome, including thrown exceptions, comes back as a
 * Response instead of propagating.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Helper;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Settings;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Settings.GeneralSettingsSave;

public class GeneralSettingsSaveRequestHandler
    : IRequestHandler<GeneralSettingsSaveRequest, Response<GeneralSettingsSaveResponse>>
{
    private readonly UserPermissionService _permission;
    private readonly IGeneralRepository _generalRepository;
    private readonly IHttpContextAccessor _contextAccessor;

    public GeneralSettingsSaveRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        UserPermissionService permission,
        IGeneralRepository generalRepository,
        IHttpContextAccessor contextAccessor,
        IMapper mapper)
    {
        _permission = permission;
        _generalRepository = generalRepository;
        _contextAccessor = contextAccessor;
    }

    public async Task<Response<GeneralSettingsSaveResponse>> Handle(
        GeneralSettingsSaveRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            // The permission check runs before anything is saved. The ForbiddenException is thrown
            // inside the try, so the catch below turns it into a failed Response.
            if (!_permission.UserPermissions.AyarlarGenelAyarlar)
            {
                throw new ForbiddenException();
            }

            var user = _contextAccessor.HttpContext.User;
            string userName = user.GetUserName();
            user.GetUserIdValue();
            user.GetFullName();
            user.GetBranchId();

            AllSettingsDto allSettings = request.allSettingsDto;
            // If the repository reports false, the handler returns before any config file is
            // touched, so the database and file settings are not left out of step in that case.
            if (!await _generalRepository.ProcessedAllSettings(allSettings, userName))
            {
                return Response<GeneralSettingsSaveResponse>.Fail(
                    new[] { "Genel ayarlar kaydedilemedi." });
            }

            // Only the integrator is upper-cased and only it and the user are trimmed; for example
            // " abc " becomes "ABC". A null value here throws, and the catch reports it.
            string entegrator = request.EF_Entegrator.Trim().ToUpperInvariant();
            string efUser = request.EF_User.Trim();

            // Each call writes one key separately, so an exception partway through leaves the
            // earlier keys written and the later ones unchanged. The password is stored exactly as
            // given.
            AppSettingsHelper.SaveAppSetting("EF_Settings:EF_Entegrator", entegrator, "appsettings.json");
            AppSettingsHelper.SaveAppSetting("EF_Settings:EF_ServisAdresi", request.EF_ServisAdresi, "appsettings.json");
            AppSettingsHelper.SaveAppSetting("EF_Settings:EF_FirmaKodu", request.EF_FirmaKodu, "appsettings.json");
            AppSettingsHelper.SaveAppSetting("EF_Settings:EF_User", efUser, "appsettings.json");
            AppSettingsHelper.SaveAppSetting("EF_Settings:EF_Password", request.EF_Password, "appsettings.json");

            // These repeat the same five values in the Development file, after the main file has
            // been written.
            AppSettingsHelper.SaveDevAppSetting("EF_Settings:EF_Entegrator", entegrator, "appsettings.Development.json");
            AppSettingsHelper.SaveDevAppSetting("EF_Settings:EF_ServisAdresi", request.EF_ServisAdresi, "appsettings.Development.json");
            AppSettingsHelper.SaveDevAppSetting("EF_Settings:EF_FirmaKodu", request.EF_FirmaKodu, "appsettings.Development.json");
            AppSettingsHelper.SaveDevAppSetting("EF_Settings:EF_User", efUser, "appsettings.Development.json");
            AppSettingsHelper.SaveDevAppSetting("EF_Settings:EF_Password", request.EF_Password, "appsettings.Development.json");

            return Response<GeneralSettingsSaveResponse>.SuccessResult(
                new GeneralSettingsSaveResponse
                {
                    IsSuccess = true
                });
        }
        catch (Exception ex)
        {
            // The exception message is appended to the fixed text, so the caller sees the
            // underlying cause.
            return Response<GeneralSettingsSaveResponse>.Fail(
                new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
