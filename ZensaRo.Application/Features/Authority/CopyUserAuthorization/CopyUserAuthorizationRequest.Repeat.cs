/*
 * MediatR request that names the source and target users and the company and branch whose
 * authorization rows are copied.
 */
using MediatR;

namespace ZensaRo.Application.Features.Authority.CopyUserAuthorization
{
    public record CopyUserAuthorizationRequest(
        string SourceUser,
        string TargetUser,
        string Company,
        string Branch
    ) : IRequest<Application.Models.Response<CopyUserAuthorizationResponse>>;
}
