/*
 * Carries the save result: the id from the procedure, a success flag and a message.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CreateCustomerListDesignSettings;

public class CreateCustomerListDesignSettingsResponse
{
    public long? DesignId { get; set; }
    public bool? IsSuccess { get; set; }
    public string Message { get; set; } = null;
}
