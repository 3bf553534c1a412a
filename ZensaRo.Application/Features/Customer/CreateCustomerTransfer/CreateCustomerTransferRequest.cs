/*
 * MediatR request for a transfer between two customer accounts. Id -1 marks a new transfer. When
 * RefNo is set, the handler uses it to find the existing movement rows to update. When SubeId,
 * Kullanici or Aciklama are missing, the handler fills them from the caller's claims or with an
 * empty string.
 */
using System;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Customer.CreateCustomerTransfer
{
    public class CreateCustomerTransferRequest : IRequest<Models.Response<CreateCustomerTransferResponse>>
    {
        /// <summary>
        /// A value of -1 marks a new transfer, and the handler echoes this Id back in its response.
        /// </summary>
        [SwaggerSchema("ID (-1 yeni kayıt için)", Nullable = false)]
        public int Id { get; set; } = -1;

        /// <summary>
        /// When SubeId is null, the handler uses the branch claim instead, or 0 if that claim is
        /// missing or not a number.
        /// </summary>
        [SwaggerSchema("SubeID", Nullable = false)]
        public int? SubeId { get; set; }

        [Required]
        [SwaggerSchema("KaynakCari", Nullable = false)]
        public int KaynakCari { get; set; }

        [Required]
        [SwaggerSchema("HedekCari", Nullable = false)]
        public int HedekCari { get; set; }

        [Required]
        [SwaggerSchema("BA (B veya A)", Nullable = false)]
        public char BA { get; set; }

        [Required]
        [SwaggerSchema("Tutar", Nullable = false)]
        public decimal Tutar { get; set; }

        [Required]
        [SwaggerSchema("Tarih", Nullable = false)]
        public DateTime Tarih { get; set; }

        [SwaggerSchema("Kullanici", Nullable = true)]
        public string Kullanici { get; set; }

        [SwaggerSchema("Aciklama", Nullable = true)]
        public string Aciklama { get; set; }

        /// <summary>
        /// An empty RefNo makes the handler generate a new GUID string. A non-empty RefNo looks up
        /// existing movements.
        /// </summary>
        [SwaggerSchema("RefNo (GUID)", Nullable = true)]
        public string RefNo { get; set; }

        /// <summary>
        /// The handler finds movement ids through the RefNo lookup, so these two ids are sent to
        /// the procedure only by that route.
        /// </summary>
        [SwaggerSchema("CariHareketleriID (güncelleme için)", Nullable = true)]
        public int? CariHareketleriId { get; set; }

        [SwaggerSchema("CariHareketleriID1 (güncelleme için)", Nullable = true)]
        public int? CariHareketleriId1 { get; set; }
    }
}
