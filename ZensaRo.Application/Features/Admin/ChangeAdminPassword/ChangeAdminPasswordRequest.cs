/*
 * MediatR request that carries the new password for the user named "admin"; the handler and
 * validator in this feature consume it.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Admin.ChangeAdminPassword
{
    public record ChangeAdminPasswordRequest(
        [property: SwaggerSchema("Yeni admin parolası")]
        string NewPassword
    ) : IRequest<Application.Models.Response<ChangeAdminPasswordResponse>>;
}
