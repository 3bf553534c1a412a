/*
 * Result of a password change; the handler sets Updated to true on success.
 */
namespace ZensaRo.Application.Features.Admin.ChangeAdminPassword
{
    public class ChangeAdminPasswordResponse
    {
        public bool Updated { get; set; }
    }
}
