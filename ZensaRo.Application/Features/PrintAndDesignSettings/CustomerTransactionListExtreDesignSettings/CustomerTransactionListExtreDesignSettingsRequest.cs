/*
 * Defines the field-less MediatR request for running-balance statement layouts; the handler takes
 * the user from the HTTP context instead.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtreDesignSettings
{
    using ZensaRo.Application.Models;
    public class CustomerTransactionListExtreDesignSettingsRequest : MediatR.IRequest<Response<CustomerTransactionListExtreDesignSettingsResponse>>
    {
        public CustomerTransactionListExtreDesignSettingsRequest()
        {
        }
    }
}
