/*
 * Parameterless MediatR request that asks its handler for the names of the printers installed on
 * the machine.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.GetInstalledPrinters;

public class GetInstalledPrintersRequest : IRequest<Response<GetInstalledPrintersResponse>>
{
}
