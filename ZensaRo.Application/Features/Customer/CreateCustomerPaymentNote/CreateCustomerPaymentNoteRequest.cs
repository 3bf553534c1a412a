/*
 * MediatR request carrying a customer payment note to save. Every field is optional in C#, and the
 * handler passes the fields on as they come, except that a null PaymentNote becomes an empty
 * string.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.CreateCustomerPaymentNote
{
    public class CreateCustomerPaymentNoteRequest : IRequest<Models.Response<CreateCustomerPaymentNoteResponse>>
    {
        [SwaggerSchema("ID", Nullable = true)]
        public int? ID { get; set; }

        [SwaggerSchema("CariID", Nullable = false)]
        public int? CustomerID { get; set; }

        [SwaggerSchema("OdemeTutari", Nullable = false)]
        public decimal? PaymentAmount { get; set; }

        [SwaggerSchema("OdemeTarihi", Nullable = false)]
        public DateTime? PaymentDate { get; set; }

        [SwaggerSchema("OdemeNotu", Nullable = true)]
        public string? PaymentNote { get; set; }

        [SwaggerSchema("IslemTarihi", Nullable = false)]
        public DateTime? TransactionDate { get; set; }

        [SwaggerSchema("KayitTarihi", Nullable = false)]
        public DateTime? CreatedDate { get; set; }

        /// <summary>
        /// The handler records the creator from the caller's claims, not from this property.
        /// </summary>
        [SwaggerSchema("KayitEdenKullanici", Nullable = false)]
        public string CreatedBy { get; set; } = string.Empty;
    }
}
