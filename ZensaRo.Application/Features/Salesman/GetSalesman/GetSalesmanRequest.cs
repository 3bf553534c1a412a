/*
 * An empty MediatR request that asks for the whole p_Plasiyerler list.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.Salesman.GetSalesman;

public class GetSalesmanRequest : IRequest<Response<GetSalesmanResponse>>
{
}
