/*
 * Parameterless MediatR request whose handler answers with a wrapped GetTestResponse.
 */
using ZensaRo.Application.Models;

using MediatR;

namespace ZensaRo.Application.Features.Test.GetTest;

public class GetTestRequest : IRequest<Response<GetTestResponse>>
{
}
