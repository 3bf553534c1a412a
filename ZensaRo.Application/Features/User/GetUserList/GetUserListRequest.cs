/*
 * Parameterless request for the user list, answered with a Response of UserListItemDto items.
 */
using MediatR;
using ZensaRo.Application.Features.User.Dtos;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.User.GetUserList;

public record GetUserListRequest : IRequest<Response<List<UserListItemDto>>>;
