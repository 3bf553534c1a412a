/*
 * Describes a MediatR query keyed by user, company and branch that is answered with a
 * GetUserAuthorizationResponse.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Authority.GetUserAuthorization
{
    public record GetUserAuthorizationRequest(
        string User,
        string Company,
        string Branch
    ) : IRequest<Response<GetUserAuthorizationResponse>>;
}
