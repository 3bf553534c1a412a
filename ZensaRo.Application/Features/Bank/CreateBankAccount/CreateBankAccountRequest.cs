/*
 * Carries the bank account fields that the save handler turns into p_BankaHesapKaydet parameters.
 * Its Required annotations take part in ASP.NET Core model validation, and its SwaggerSchema
 * attributes describe each field in the generated API documentation and mark it as nullable.
 */
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.CreateBankAccount
{
    /// <summary>
    /// As a MediatR request, it is answered by a Response that wraps CreateBankAccountResponse. Two
    /// properties have defaults that reach the database when the client omits them. BranchId starts
    /// at -1 and is sent as SubeID. Type starts at "Hesap", is sent as Tip and is also part of the
    /// duplicate lookup. Id has no default, so an omitted Id arrives as null. The handler raises
    /// its duplicate error for Id null, 0 or -1 and sends a null Id as NULL. AccountName, AccountType,
    /// CurrencyType, OpeningDate and LockDescription also go to the procedure as NULL when they are
    /// left null.
    /// </summary>
    public class CreateBankAccountRequest : MediatR.IRequest<Models.Response<CreateBankAccountResponse>>
    {
        /// <summary>
        /// Banka Hesap ID'si (zorunlu).
        /// ID 0 ise veri tabanına KAYIT
        /// ID 1 den büyük ise Veri Tabanında güncelleme 
        /// </summary>
        [Required]
        [SwaggerSchema("Banka Hesap ID'si (zorunlu)",Nullable =true)]
        public long? Id { get; set; }

        /// <summary>
        /// Banka ID'si (zorunlu).
        /// </summary>
        [Required]
        [SwaggerSchema("Banka ID'si (zorunlu)", Nullable = true)]
        public long BankId { get; set; }
        /// <summary>
        /// Şube ID'si (zorunlu).
        /// </summary>
        [SwaggerSchema("Banka Şube ID'si (zorunlu)", Nullable = true)]
        public long? BranchId { get; set; } = -1;
        /// <summary>
        /// Banka Hesap Tipi (zorunlu)
        /// </summary>
        [Required]
        [SwaggerSchema("Kayıt Tipi (zorunlu)", Nullable = true)]
        public string Type { get; set; } = "Hesap"; //--Banka ,Hesap, Kasa,Kredi
        
        
        /// <summary>
        /// Banka Hesap Kodu (zorunlu).
        /// </summary>
        [Required]
        [SwaggerSchema("Banka Hesap Kodu (zorunlu)", Nullable = true)]
        public string AccountCode { get; set; }
        /// <summary>
        /// Banka Hesap Numara (zorunlu).
        /// </summary>
        [Required]
        [SwaggerSchema("Banka Hesap Numarası (zorunlu)", Nullable = true)]
        public string AccountNumber { get; set; }
        
        /// <summary>
        /// Banka IBAN No (zorunlu).
        /// </summary>
        [Required]
        [SwaggerSchema("IBAN Numarası (zorunlu)", Nullable = true)]
        public string IBAN { get; set; }
        /// <summary>
        /// Banka Hesap Adı (zorunlu).
        /// </summary>
        [Required]
        [SwaggerSchema("Banka Hesap Adı (zorunlu)", Nullable = true)]
        public string AccountName { get; set; }
        
        /// <summary>
        /// Banka Hesap Tipi (zorunlu)
        /// </summary>
        [Required]
        [SwaggerSchema("Banka Hesap Tipi (zorunlu)", Nullable = true)]
        public string AccountType { get; set; }
        //--Vadesiz, Vadeli ,Kumbra, Kredi,
        /// <summary>
        /// Döviz Tipi (zorunlu)
        /// </summary>
        [Required]
        [SwaggerSchema("Döviz Tipi (zorunlu)", Nullable = true)]
        public string CurrencyType { get; set; } //--TL,USD,EUR


        /// <summary>
        /// Hesap açılış tarihi (zorunlu)
        /// </summary>
        [Required]
        [SwaggerSchema("Hesap Açılış Tarihi (zorunlu)", Nullable = true)]
        public DateTime? OpeningDate { get; set; }

        /// <summary>
        /// Hesap Kilidi. Bu Alan True Olarak geldi ise hesap kilitlenir ve hiçbir işlem yapılamaz. (zorunlu) 
        /// </summary>
        [Required]
        [SwaggerSchema("Hesap Kilit Durumu (zorunlu)", Nullable = true)]
        
        public bool IsLocked { get; set; }


        /// <summary>
        /// Kilit Nedeni. (zorunlu)
        /// </summary>
        [Required]
        [SwaggerSchema("Hesap Kilit Açıklması (zorunlu)", Nullable = true)]
        public string LockDescription { get; set; }

        /// <summary>
        /// Kullanıcı adi otomatik alınacaktır.(zorunlu)
        /// </summary>
        [SwaggerSchema("Kaydı Yapan Kullanıcı (zorunlu)", Nullable = true)]
        public string CreatedByUser { get; set; }
    }
}
