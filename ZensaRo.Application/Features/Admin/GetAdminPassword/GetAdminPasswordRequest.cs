/*
 * Parameterless MediatR request asking for the stored password of the user "admin".
 */
using MediatR;

namespace ZensaRo.Application.Features.Admin.GetAdminPassword
{
    public record GetAdminPasswordRequest : IRequest<Application.Models.Response<GetAdminPasswordResponse>>;
}
