/*
 * Empty MediatR request; the handler takes the user's identity from claims.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using MediatR;

namespace ZensaRo.Application.Features.Authority.GetPermissionList;

public class GetPermissionListRequest : IRequest<Response<GetPermissionListResponse>>
{
}
