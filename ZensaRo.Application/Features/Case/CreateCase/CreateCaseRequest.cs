/*
 * Carries the fields for creating a cash register record through MediatR to
 * CreateCaseRequestHandler. The handler copies each property into a parameter of the p_KasaKaydet
 * stored procedure. The initialisers and the handler's null checks supply the defaults.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Entity;
using MediatR;
using System;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace ZensaRo.Application.Features.Case.CreateCase
{
    public class CreateCaseRequest : IRequest<Response<CreateCaseResponse>>
    {
        [Required] // Zorunlu alan
        [SwaggerSchema(Nullable = false, Description = "Kasa Kodu (zorunlu)")]
        public required string CashRegisterCode { get; set; }
        [Required] // Zorunlu alan
        [SwaggerSchema(Nullable = false, Description = "Kasa Adı (zorunlu)")]
        public required string CashRegisterName { get; set; }
        [SwaggerSchema(Nullable = true, Description = "Kasa Id (zorunlu)")]
        public int? CaseId { get; set; } = -1;
        [SwaggerSchema(Nullable = true, Description = "Aktif Mi")]
        public bool? Active { get; set; } = true;
        [SwaggerSchema(Nullable = true, Description = "Başlangıç tarihi (isteğe bağlı). Boş bırakılırsa bugünün tarihi atanır.", Format = "date-time")]
        public DateTime? StartDate { get; set; } 
        [SwaggerSchema(Nullable = true, Description = "Açılış bakiyesi (isteğe bağlı). Varsayılan: 0")]
        public decimal OpeningBalance { get; set; } 

        [SwaggerSchema(Nullable = true, Description = "Dövizli açılış bakiyesi (isteğe bağlı). Varsayılan: 0")]
        public decimal OpeningBalanceInCurrency { get; set; } 

        [SwaggerSchema(Nullable = true, Description = "Kur bilgisi (isteğe bağlı). Varsayılan: 0")]
        public decimal ExchangeRate { get; set; } 

        [SwaggerSchema(Nullable = true, Description = "Dövizli mi? (isteğe bağlı). Varsayılan: false")]
        public bool IsForeignCurrency { get; set; } 

        [SwaggerSchema(Nullable = true, Description = "Döviz ID (isteğe bağlı)")]
        public int? CurrencyID { get; set; }

        [SwaggerSchema(Nullable = true, Description = "Yetkili kullanıcı (isteğe bağlı)")]
        public string AuthorizedUser { get; set; } = string.Empty;
        /// <summary>
        /// Excluded from Newtonsoft.Json serialization. When it is null or empty, the handler uses
        /// the user name from the caller's claims for KayitYapanKullanici.
        /// </summary>
        [JsonIgnore]
        [SwaggerSchema(ReadOnly = true, Description = "Kaydı yapan kullanıcı (sunucu tarafından atanır)")]
        public string RecordedByUser { get; set; }
    }
}
