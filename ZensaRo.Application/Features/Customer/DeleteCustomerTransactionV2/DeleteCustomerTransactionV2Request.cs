/*
 * MediatR request for deleting a customer transaction together with records linked to it. The
 * handler acts on ConnectionType only for the exact strings TaksitIade and CariBorcSıfırlama,
 * where the latter is spelled with the dotless ı.
 */
using System.ComponentModel.DataAnnotations;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.Customer.DeleteCustomerTransactionV2;

public class DeleteCustomerTransactionV2Request : IRequest<Response<DeleteCustomerTransactionV2Response>>
{
    [Required]
    [SwaggerSchema("ID", Nullable = false)]
    public int ID { get; set; }

    [Required]
    [SwaggerSchema("CustomerId", Nullable = false)]
    public int CustomerId { get; set; }

    [SwaggerSchema("ConnectionType (örn: CariBorcSıfırlama ,TaksitIade , FaturaTaksit, CariTaksit)", Nullable = true)]
    public string? ConnectionType { get; set; }

    /// <summary>
    /// Read by the handler only when ConnectionType is TaksitIade; each ID is updated in list
    /// order.
    /// </summary>
    [SwaggerSchema("RelatedIds - Takside bağlı hareketlerin ID listesi", Nullable = true)]
    public List<int>? RelatedIds { get; set; }

    [SwaggerSchema("RefNo (İlgili referans numarası)", Nullable = true)]
    public string? ReferenceNo { get; set; }

    [SwaggerSchema("Silen Kullanıcı ", Nullable = true)]
    public string? DeleteUser { get; set; }
}
