/*
 * Defines the field-less MediatR request for plain transaction-list layouts; the handler
 * identifies the user from the HTTP context instead.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListDesignSettings
{
    using ZensaRo.Application.Models;
    public class CustomerTransactionListDesignSettingsRequest : MediatR.IRequest<Response<CustomerTransactionListDesignSettingsResponse>>
    {
        public CustomerTransactionListDesignSettingsRequest()
        {
        }
    }
}
