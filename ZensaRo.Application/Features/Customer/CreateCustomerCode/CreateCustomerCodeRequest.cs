/*
 * MediatR request for a new customer code. TYPE is sent as the procedure's TIP parameter and
 * defaults to "-1".
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.CreateCustomerCode
{
    public class CreateCustomerCodeRequest : IRequest<Models.Response<CreateCustomerCodeResponse>>
    {
        [SwaggerSchema("TIP", Nullable = true)] public string? TYPE { get; set; } = "-1";
    }
}
