/*
 * Carries a source user, a target user, a company and a branch in a MediatR request answered by a
 * wrapped CopyUserAuthorizationResponse.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using MediatR;

namespace ZensaRo.Application.Features.Authority.CopyUserAuthorization;

public record CopyUserAuthorizationRequest(
    string SourceUser,
    string TargetUser,
    string Company,
    string Branch) : IRequest<Response<CopyUserAuthorizationResponse>>;
