/*
 * Parameterless MediatR request for the saved customer-list report designs, returning a wrapped
 * response.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListDesignSettings
{
    public class CustomerListDesignSettingsRequest : IRequest<Response<CustomerListDesignSettingsResponse>>
    {
    }
}
