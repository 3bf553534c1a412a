using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using ZensaRo.Application.Models.Authority.Entity;
using MediatR;

namespace ZensaRo.Application.Features.Authority.GetModuleLicence;

public class GetModuleLicenceRequest : IRequest<Response<GetModuleLicenceResponse>>
{
}
