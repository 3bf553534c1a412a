/*
 * Request for one page of a customer's transactions; CariID is required, and the page defaults to
 * number 1 with size 10.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransaction;

public class GetCustomerTransactionRequest : IRequest<Models.Response<GetCustomerTransactionResponse>>
{
    [Required]
    [SwaggerSchema("CariID (zorunlu)", Nullable = false)]
    public required int CariID { get; set; }

    /// <summary>
    /// The handler reads PageNumber.Value and PageSize.Value, so an explicit null throws there and
    /// comes back as a Fail response.
    /// </summary>
    [SwaggerSchema("Sayfa Numarası", Nullable = true)]
    public int? PageNumber { get; set; } = 1;
    [SwaggerSchema("Sayfa Boyutu", Nullable = true)]
    public int? PageSize { get; set; } = 10;
}
