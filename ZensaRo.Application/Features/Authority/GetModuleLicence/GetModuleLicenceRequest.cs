/*
 * Empty MediatR request for licence permissions; its handler reads nothing from it.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using MediatR;

namespace ZensaRo.Application.Features.Authority.GetModuleLicence;

public class GetModuleLicenceRequest : IRequest<Response<GetModuleLicenceResponse>>
{
}
