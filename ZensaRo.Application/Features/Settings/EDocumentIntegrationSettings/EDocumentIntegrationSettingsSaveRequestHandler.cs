/*
 * Saves e-document integrator settings by turning one request into name/value pairs and writing
 * each pair through p_ParametreKaydetKullanici under the "E-Donusum" module for a resolved user.
 * Handle resolves the user first. It then builds a dictionary of normalized text values, plus E/H
 * flags for only those booleans that were supplied, and calls the procedure once per entry,
 * awaiting each call in turn. A failed call or any exception ends the loop and becomes a Fail
 * response, and this code does not undo entries saved before the failure.
 */
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models;
using MediatR;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Settings.EDocumentIntegrationSettings
{
    public class EDocumentIntegrationSettingsSaveRequestHandler
        : IRequestHandler<EDocumentIntegrationSettingsSaveRequest, Response<EDocumentIntegrationSettingsSaveResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _httpContextAccessor;

        public EDocumentIntegrationSettingsSaveRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            IHttpContextAccessor httpContextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _httpContextAccessor = httpContextAccessor;
        }

        public async Task<Response<EDocumentIntegrationSettingsSaveResponse>> Handle(
            EDocumentIntegrationSettingsSaveRequest request,
            CancellationToken cancellationToken)
        {
            try
            {
                // Throws ArgumentException when no user can be found, which the catch below turns
                // into a Fail response.
                var kullanici = ResolveUserName(request.Kullanici, _httpContextAccessor);
                // Unlike the other text fields, this one skips NormalizeInput; for example " abc "
                // becomes "ABC".
                var entegrator = request.EF_Entegrator.Trim().ToUpperInvariant();
                // The same user value fills both the API and portal user names, just as
                // EF_Password fills both passwords.
                var integratorUser = NormalizeInput(request.EF_User);
                var parameters = new Dictionary<string, string>
                {
                    ["Entegrator"] = entegrator,
                    ["FirmaKodu"] = NormalizeInput(request.EF_FirmaKodu),
                    ["ApiKullaniciAdi"] = integratorUser,
                    ["ApiSifre"] = NormalizeInput(request.EF_Password),
                    ["PortalKullaniciAdi"] = integratorUser,
                    ["PortalSifre"] = NormalizeInput(request.EF_Password),
                    ["VarsayilanEFaturaSeri"] = NormalizeInput(request.DefaultEInvoiceSeries),
                    ["VarsayilanEArsivSeri"] = NormalizeInput(request.DefaultEArchiveSeries),
                    ["VarsayilanEIrsaliyeSeri"] = NormalizeInput(request.DefaultEDispatchSeries),
                    ["TaslakFiltrelemeBelgeGrubu1"] = NormalizeInput(request.TaslakFiltrelemeBelgeGrubu1),
                    ["TaslakFiltrelemeBelgeGrubu2"] = NormalizeInput(request.TaslakFiltrelemeBelgeGrubu2)
                };

                // A null flag adds no entry, so this request leaves that stored parameter
                // untouched.
                AddOptionalFlag(parameters, "IrsaliyeBilgileriniGonderme", request.IrsaliyeBilgileriniGonderme);
                AddOptionalFlag(parameters, "StokKodEkle", request.StokKodEkle);
                AddOptionalFlag(parameters, "StokAciklamaEkle", request.StokAciklamaEkle);
                AddOptionalFlag(parameters, "BarkodEkle", request.BarkodEkle);
                AddOptionalFlag(parameters, "SeriNoEkle", request.SeriNoEkle);
                AddOptionalFlag(parameters, "CariBakiyeEkle", request.CariBakiyeEkle);
                // FaturaVadeTarihiEkle is used when set; VadeTarihEkle is consulted only when it
                // is null.
                AddOptionalFlag(parameters, "FaturaVadeTarihiEkle", request.FaturaVadeTarihiEkle ?? request.VadeTarihEkle);
                AddOptionalFlag(parameters, "ZalnovelFaturaKes", request.ZalnovelFaturaKes);

                foreach (var parameter in parameters)
                {
                    var result = await _storedProcedureRepository.ExecuteNonQueryAsync(
                        "p_ParametreKaydetKullanici",
                        new
                        {
                            ParametreAdi = parameter.Key,
                            Deger = parameter.Value,
                            Modul = "E-Donusum",
                            Kullanici = kullanici
                        });

                    // Throwing stops the remaining writes; the catch carries the procedure's error
                    // message into the Fail response.
                    if (!result.IsSuccess)
                        throw new InvalidOperationException($"p_ParametreKaydetKullanici basarisiz: {result.ErrorMessage}");
                }

                return Response<EDocumentIntegrationSettingsSaveResponse>.SuccessResult(new EDocumentIntegrationSettingsSaveResponse
                {
                    IsSuccess = true
                });
            }
            catch (Exception ex)
            {
                // Every exception, including a missing user or a failed procedure call, ends up
                // here as a failed result rather than propagating.
                return Response<EDocumentIntegrationSettingsSaveResponse>.Fail($"Beklenmedik bir hata olustu: {ex.Message}");
            }
        }

        /// <summary>
        /// For example, true stores "E", false stores "H", and null leaves the dictionary
        /// unchanged.
        /// </summary>
        private static void AddOptionalFlag(Dictionary<string, string> entries, string key, bool? value)
        {
            if (!value.HasValue)
                return;

            entries[key] = value.Value ? "E" : "H";
        }

        /// <summary>
        /// Null, empty or whitespace input gives an empty string, and so does the literal "string"
        /// in any case (for example " String "); any other value comes back trimmed.
        /// </summary>
        private static string NormalizeInput(string? value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            var normalized = value.Trim();
            return string.Equals(normalized, "string", StringComparison.OrdinalIgnoreCase)
                ? string.Empty
                : normalized;
        }

        /// <summary>
        /// Lookup order: a non-blank request user (trimmed), then the "username" claim, then
        /// ClaimTypes.Name, then Identity.Name.
        /// </summary>
        private static string ResolveUserName(string? requestUser, IHttpContextAccessor contextAccessor)
        {
            if (!string.IsNullOrWhiteSpace(requestUser))
                return requestUser.Trim();

            var user = contextAccessor.HttpContext?.User;
            var username =
                user?.FindFirst("username")?.Value ??
                user?.FindFirst(ClaimTypes.Name)?.Value ??
                user?.Identity?.Name;

            // If the "username" claim exists but is whitespace, the ?? chain still picks it, so
            // the later sources are never tried and the method throws.
            if (!string.IsNullOrWhiteSpace(username))
                return username;

            throw new ArgumentException("Kullanici bilgisi bulunamadi. Istekte 'kullanici' gonderiniz.");
        }
    }
}
