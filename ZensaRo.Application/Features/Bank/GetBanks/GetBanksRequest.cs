/*
 * Parameterless request for the full bank list, sent through MediatR.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBanks;

public class GetBanksRequest : IRequest<Response<GetBanksResponse>>
{
}
