/*
 * Asks for one user's details by Id and gets back a Response of UserDetailDto.
 */
using MediatR;
using ZensaRo.Application.Features.User.Dtos;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.User.GetUser;

public record GetUserRequest(int Id) : IRequest<Response<UserDetailDto>>;
