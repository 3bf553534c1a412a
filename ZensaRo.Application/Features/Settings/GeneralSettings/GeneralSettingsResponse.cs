/*
 * Holds the general settings query result: the full AllSettingsDto plus the integrator connection
 * fields, none of them given a default.
 */
using ZensaRo.Domain.Entities.Settings;

namespace ZensaRo.Application.Features.Settings.GeneralSettings;

public class GeneralSettingsResponse
{
    public AllSettingsDto Data { get; set; }

    public string EF_Entegrator { get; set; }

    public string EF_ServisAdresi { get; set; }

    public string EF_FirmaKodu { get; set; }

    public string EF_User { get; set; }

    public string EF_Password { get; set; }
}
