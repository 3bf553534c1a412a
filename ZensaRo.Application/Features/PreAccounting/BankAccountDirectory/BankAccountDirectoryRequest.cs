/*
 * MediatR request with no parameters, answered with a BankAccountDirectoryResponse.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.PreAccounting.BankAccountDirectory
{
    public class BankAccountDirectoryRequest : IRequest<Response<BankAccountDirectoryResponse>>
    {
    }
}
