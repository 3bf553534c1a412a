/*
 * Returns the delete outcome as a nullable success flag and a message.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.DeleteDesignSettings
{
    public class DeleteDesignSettingsResponse
    {
        public bool? IsSuccess { get; set; }
        public string Message { get; set; }
    }
}
