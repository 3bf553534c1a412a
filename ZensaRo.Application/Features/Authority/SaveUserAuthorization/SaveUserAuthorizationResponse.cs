/*
 * Reports how many database rows the save wrote, as returned by SaveChangesAsync.
 */
namespace ZensaRo.Application.Features.Authority.SaveUserAuthorization
{
    public class SaveUserAuthorizationResponse
    {
        public int Saved { get; set; }
    }
}
