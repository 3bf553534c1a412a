/*
 * Parameterless MediatR request answered with a Response of GetRegisteredUserResponse.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.User.GetRegisteredUser;

public class GetRegisteredUserRequest : IRequest<Response<GetRegisteredUserResponse>>
{
}
