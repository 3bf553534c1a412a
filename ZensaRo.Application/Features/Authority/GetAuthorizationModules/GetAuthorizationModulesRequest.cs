/*
 * Parameterless MediatR request whose handler answers with a wrapped list of module name strings.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using MediatR;

namespace ZensaRo.Application.Features.Authority.GetAuthorizationModules;

public record GetAuthorizationModulesRequest : IRequest<Response<List<string>>>;
