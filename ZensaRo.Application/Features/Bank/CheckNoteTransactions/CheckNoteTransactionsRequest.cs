using Swashbuckle.AspNetCore.Annotations;
using System;

namespace ZensaRo.Application.Features.Bank.CheckNoteTransactions
{
    /// <summary>
    /// Çek arama işlemi için kullanılan filtre parametreleri.
    /// </summary>
    [SwaggerSchema("Çek arama işlemi için kullanılan filtre parametreleri.")]
    public class CheckNoteTransactionsRequest : MediatR.IRequest<Models.Response<CheckNoteTransactionsResponse>>
    {
        /// <summary>
        /// Evrak Durumu ( Portföy, Ciro, İade, Kasa , Banka ) 
        /// </summary>
        [SwaggerSchema("Evrak Durumu ( Portföy, Ciro, İade, Kasa , Banka ) ")]
        public string DocumentStatus { get; set; }
        /// <summary>
        /// İşlem Türü (Müşteri Çeki,Müşteri Senedi,Kendi Çekim,Kendi Senedim) 
        /// </summary>
        [SwaggerSchema("İşlem Türü (Müşteri Çeki,Müşteri Senedi,Kendi Çekim,Kendi Senedim) ")]
        public string TransactionType { get; set; }
        /// <summary>
        /// ID
        /// </summary>
        [SwaggerSchema("ID")]
        public long? ID { get; set; }
        /// <summary>
        /// CariID
        /// </summary>
        [SwaggerSchema("CariID")]
        public long? CustomerId { get; set; }
        /// <summary>
        /// Cek Senet ID
        /// </summary>
        [SwaggerSchema("Cek Senet ID")]
        public long? CheckNoteID { get; set; }
        /// <summary>
        /// IslemTarihi
        /// </summary>
        [SwaggerSchema("IslemTarihi")]
        public DateTime? Date { get; set; }
        /// <summary>
        /// Vade Tarihi
        /// </summary>
        [SwaggerSchema("Vade Tarihi")]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// BordroNo
        /// </summary>
        [SwaggerSchema("BordroNo")]
        public string PayrollNumber { get; set; }
        /// <summary>
        /// Aciklama
        /// </summary>
        [SwaggerSchema("Aciklama")]
        public string Description { get; set; }
        /// <summary>
        /// Kasa ID
        /// </summary>
        [SwaggerSchema("Kasa ID")]
        public long? CaseID { get; set; }
        /// <summary>
        /// Hesap ID
        /// </summary>
        [SwaggerSchema("Hesap ID")]
        public long? BankID { get; set; }
    }
}
