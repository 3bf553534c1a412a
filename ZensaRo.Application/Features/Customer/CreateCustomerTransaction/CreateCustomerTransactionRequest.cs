/*
 * MediatR request that describes one debit or credit movement of an amount from a source customer
 * to a target customer. The C# required keyword forces callers to set the marked members in the
 * object initializer. The [Required] attributes apply to data-annotation validation, and the
 * SwaggerSchema attributes supply the API documentation text.
 */
using System;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.CreateCustomerTransaction
{
    public class CreateCustomerTransactionRequest : IRequest<Models.Response<CreateCustomerTransactionResponse>>
    {
        /// <summary>
        /// The documentation calls ID optional, but it is a non-nullable int, so it is 0 when not
        /// set.
        /// </summary>
        [SwaggerSchema("ID (opsiyonel)", Nullable = true)]
        public int ID { get; set; }

        [Required]
        [SwaggerSchema("Kaynak Cari ID (zorunlu)", Nullable = false)]
        public required  int SourceCustomerId { get; set; }

        [Required]
        [SwaggerSchema("Hedef Cari ID (zorunlu)", Nullable = false)]
        public required int TargetCustomerId { get; set; }

        /// <summary>
        /// DebitCredit holds a single character that marks the movement direction, such as B or A.
        /// </summary>
        [Required]
        [SwaggerSchema("B/A (zorunlu)", Nullable = false)]
        public required char DebitCredit { get; set; }

        [Required]
        [SwaggerSchema("Tutar (zorunlu)", Nullable = false)]
        public required decimal Amount { get; set; }

        [Required]
        [SwaggerSchema("Tarih ve saat (zorunlu)", Format = "date-time", Nullable = false)]
        public required DateTime Date { get; set; }

        [Required]
        [SwaggerSchema("Kullanıcı adı (zorunlu)", Nullable = false)]
        public required string Username { get; set; }

        [SwaggerSchema("Açıklama (opsiyonel)", Nullable = true)]
        public string? Description { get; set; }

        /// <summary>
        /// BranchId is nullable but defaults to -1 when it is not set. The -1 default is replaced
        /// only if the caller assigns another value, including null.
        /// </summary>
        [SwaggerSchema("Şube ID ", Nullable = false)]
        public int? BranchId { get; set; } = -1;

        [SwaggerSchema("Referans numarası (opsiyonel)", Nullable = true)]
        public string? ReferenceNo { get; set; }
    }
}
