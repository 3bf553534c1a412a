/*
 * MediatR request whose ID is looked up either as a bank account or as a customer, depending on
 * IsAccount, which is optional, starts as false and may also arrive null.
 */
using System.ComponentModel.DataAnnotations;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerBankAccountInformation;
public class GetCustomerBankAccountInformationRequest : IRequest<Models.Response<GetCustomerBankAccountInformationResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }

    [SwaggerSchema("Hesap Mı?", Nullable = true)]
    public bool? IsAccount { get; set; } = false;
}
