/*
 * Reports how many source authorization rows were copied, whether updated or newly added.
 */
namespace ZensaRo.Application.Features.Authority.CopyUserAuthorization
{
    public class CopyUserAuthorizationResponse
    {
        public int Copied { get; set; }
    }
}
