/*
 * Defines the filter for searching cheques and notes as a MediatR request, with every criterion
 * optional. Record dates, due dates and amounts come as lower and upper bound pairs. Paging uses a
 * page size and a page number. The operation and cheque types default to comma-separated lists of
 * every value their schema text names.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using Swashbuckle.AspNetCore.Annotations;
using MediatR;
using Microsoft.AspNetCore.Http;
using System;
using FluentValidation;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.CheckBillList
{
    [SwaggerSchema("Çek arama işlemi için kullanılan filtre parametreleri.")]
    public class CheckBillListRequest: IRequest<ZensaRo.Application.Models.Response<CheckBillListResponse>>
    {
  
        /// <summary>
        /// Start of the record-date range, paired with RecordDate2. DataType.Date marks the value
        /// as a date for metadata only and does not check it.
        /// </summary>
        [SwaggerSchema("Kayıt başlangıç tarihi")]
        [DataType(DataType.Date)]
        public DateTime? RecordDate1 { get; set; }

   
        [SwaggerSchema("Kayıt bitiş tarihi")]
        [DataType(DataType.Date)]
        public DateTime? RecordDate2 { get; set; }

 
        [SwaggerSchema("Bordro numarası")]
        public string? PayrollNumber { get; set; }

 
        [SwaggerSchema("Cari kodu")]
        public string? CustomerCode { get; set; }

      
        [SwaggerSchema("Cari adı")]
        public string? CustomerName { get; set; }

   
        /// <summary>
        /// Start of the due-date range, paired with DueDate2; both may be null.
        /// </summary>
        [SwaggerSchema("Vade başlangıç tarihi")]
        [DataType(DataType.Date)]
        public DateTime? DueDate1 { get; set; }

    
        [SwaggerSchema("Vade bitiş tarihi")]
        [DataType(DataType.Date)]
        public DateTime? DueDate2 { get; set; }

     
        /// <summary>
        /// Lower bound of the amount range, with Amount2 as the upper bound; either may be null.
        /// </summary>
        [SwaggerSchema("Tutar aralığı - alt sınır")]
        public decimal? Amount1 { get; set; }

      
        [SwaggerSchema("Tutar aralığı - üst sınır")]
        public decimal? Amount2 { get; set; }

    
        /// <summary>
        /// Page size, 10 unless given; Page defaults to 0.
        /// </summary>
        [SwaggerSchema("Gösterim (kaç kayıt gösterileceği)")]
        public int? Display { get; set; } = 10;

    
        [SwaggerSchema("Sayfa numarası")]
        public int? Page { get; set; } = 0;

   
        [SwaggerSchema("Asıl borçlu kişi veya kurum")]
        public string? MainDebtor { get; set; }

      
        [SwaggerSchema("Ciro eden kişi veya kurum")]
        public string? EndorsingPerson { get; set; }

  
        [SwaggerSchema("Hesap numarası")]
        public string? AccountNumber { get; set; }

        [SwaggerSchema("IBAN numarası")]
        public string? IbanNumber { get; set; }

    
        [SwaggerSchema("Banka adı")]
        public string? Bank { get; set; }

   
        [SwaggerSchema("Şube adı")]
        public string? Branch { get; set; }

     
        [SwaggerSchema("İlçe bilgisi")]
        public string? District { get; set; }

     
        [SwaggerSchema("İl bilgisi")]
        public string? City { get; set; }

  
        [SwaggerSchema("Seri bilgisi")]
        public string? Series { get; set; }

      
        [SwaggerSchema("Takip numarası")]
        public string? TrackingNumber { get; set; }

  
        [SwaggerSchema("Açıklama 1")]
        public string? Description1 { get; set; }

       
        [SwaggerSchema("Açıklama 2")]
        public string? Description2 { get; set; }

        /// <summary>
        /// The default joins all four types with commas and no spaces, while the schema text lists
        /// them with spaces.
        /// </summary>
        [SwaggerSchema("İşlem türü ( Müşteri Çeki, Müşteri Senedi, Kendi Çekim, Kendi Senedim ) ")]
        public string OperationType { get; set; } = "Müşteri Çeki,Müşteri Senedi,Kendi Çekim,Kendi Senedim";

        /// <summary>
        /// Defaults to all six cheque states in one comma-separated string.
        /// </summary>
        [SwaggerSchema("Çek tipi (Portföy, Ciro, Kasa, Banka, İade, Taksit Senedi ) ")]
        public string ChequeType { get; set; } = "Portföy,Ciro,Kasa,Banka,İade,Taksit Senedi";

        /// <summary>
        /// Defaults to -1 when no endorsee is given.
        /// </summary>
        [SwaggerSchema("Ciro edilen Id")]
        public int? EndorsedTo { get; set; } = -1;




    }
}
