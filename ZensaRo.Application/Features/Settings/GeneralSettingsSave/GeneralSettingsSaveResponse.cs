/*
 * Save result; IsSuccess is nullable, so it stays null unless a value is set.
 */
namespace ZensaRo.Application.Features.Settings.GeneralSettingsSave;

public class GeneralSettingsSaveResponse
{
    public bool? IsSuccess { get; set; }
}
