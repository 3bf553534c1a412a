/*
 * MediatR request that names, by its integer ID, the user to delete.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.User.DeleteUser;

public record DeleteUserRequest(int Id):IRequest<Response<DeleteUserResponse>>;
