/*
 * A MediatR request that carries one warehouse-to-warehouse stock transfer: header and dates,
 * discount and tax totals, customer and delivery details, notes, two loosely typed tables and a
 * typed list of stock lines. Every property is a plain auto-property, so no total, date or flag is
 * checked or derived here, and any consistency between them is left to the handler. The
 * SwaggerSchema attributes only supply the per-field descriptions shown in the generated API
 * schema.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Entity;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.Stock.WarehouseTransferProcessing
{
    /// <summary>
    /// Implementing IRequest&lt;Response&lt;WarehouseTransferProcessingResponse&gt;&gt; ties this
    /// type to the one handler MediatR resolves for it, and fixes the wrapped result type that
    /// IMediator.Send returns to the caller.
    /// </summary>
    public class WarehouseTransferProcessingRequest: IRequest<Response<WarehouseTransferProcessingResponse>>
    {
        /// <summary>
        /// Nullable so that an absent ID stays null rather than turning into 0, letting the handler
        /// tell "not sent" apart from a real value.
        /// </summary>
        [SwaggerSchema("FaturaID")]
        public int? InvoiceID { get; set; }

        [SwaggerSchema("ŞubeID")]
        public int? BranchID { get; set; }

        [SwaggerSchema("FaturaTuru (ör: DT)")]
        public string InvoiceTypeCode { get; set; }

        [SwaggerSchema("FaturaTipi")]
        public string InvoiceKind { get; set; }

        [SwaggerSchema("FaturaNo")]
        public string InvoiceNumber { get; set; }

        [SwaggerSchema("FaturaTarihi")]
        public DateTime? InvoiceDate { get; set; }
        
        [SwaggerSchema("FaturaSaati")]
        public string InvoiceTime { get; set; }

        /// <summary>
        /// DueDay and DueDate are independent; setting one does not compute or check the other.
        /// </summary>
        [SwaggerSchema("VadeGunu")]
        public int? DueDay { get; set; }

        [SwaggerSchema("VadeTarihi")]
        public DateTime? DueDate { get; set; }

        [SwaggerSchema("AK")]
        public string AK { get; set; }

        [SwaggerSchema("GrupKodu1ID")]
        public int? GroupCode1ID {get; set;}

        [SwaggerSchema("GrupKodu2ID")]
        public int? GroupCode2ID { get; set; }

        /// <summary>
        /// These bool? flags have three states (true, false, null), so a handler testing them must
        /// choose how null behaves instead of assuming false.
        /// </summary>
        [SwaggerSchema("Muhasebelestirilmis")]
        public bool? PostedToAccounting { get; set; }

        [SwaggerSchema("FaturasiKesilmis")]
        public bool? InvoiceIssued { get; set; }

        [SwaggerSchema("FaturasiIptal")]
        public bool? InvoiceCancelled { get; set; }

        [SwaggerSchema("CariHareketineIslensin")]
        public bool? ProcessCustomerTransaction { get; set; }

        [SwaggerSchema("StokHareketineIslensin")]
        public bool? ProcessStockTransaction { get; set; }

        /// <summary>
        /// The amount and the rate are stored side by side with no link between them, so a request
        /// may carry one, both, or values that disagree.
        /// </summary>
        [SwaggerSchema("IskontoTutari")]
        public decimal? DiscountAmount { get; set; }

        [SwaggerSchema("IskontoOrani")]
        public decimal? DiscountRate { get; set; }
        
        /// <summary>
        /// The foreign-currency flag, currency ID and rate travel separately; nothing here requires
        /// a rate when the flag is true.
        /// </summary>
        [SwaggerSchema("Dovizli")]
        public bool? IsForeignCurrency { get; set; }

        [SwaggerSchema("DovizVarsayilanID")]
        public string DefaultCurrencyID { get; set; }

        [SwaggerSchema("DovizVarsayilanKur")]
        public decimal? DefaultCurrencyRate { get; set; }

        /// <summary>
        /// These totals are taken as sent by the caller and never recomputed here, so any check
        /// that they add up has to happen in the handler.
        /// </summary>
        [SwaggerSchema("Toplam")]
        public decimal? Total { get; set; }

        [SwaggerSchema("AraToplam")]
        public decimal? SubTotal { get; set; }

        [SwaggerSchema("SatirIskontosu")]
        public decimal? LineDiscount { get; set; }

        [SwaggerSchema("HesaplananKdv")]
        public decimal? CalculatedVAT { get; set; }

        [SwaggerSchema("AltIskonto")]
        public decimal? BottomDiscount { get; set; }

        [SwaggerSchema("TevkifatTutari")]
        public decimal? WithholdingAmount { get; set; }

        [SwaggerSchema("ToplamIskonto")]
        public decimal? TotalDiscount { get; set; }

        [SwaggerSchema("OdenecekKdv")]
        public decimal? PayableVAT { get; set; }

        [SwaggerSchema("GenelToplam")]
        public decimal? GrandTotal { get; set; }

        [SwaggerSchema("PlasiyerID")]
        public int? SalesRepID { get; set; }

        [SwaggerSchema("CariID")]
        public int? CustomerID { get; set; }

        [SwaggerSchema("CariIsim")]
        public string CustomerName { get; set; }

        [SwaggerSchema("CariAdres")]
        public string CustomerAddress { get; set; }

        [SwaggerSchema("CariVergiDairesi")]
        public string CustomerTaxOffice { get; set; }

        [SwaggerSchema("CariVergiNumarasi")]
        public string CustomerTaxNumber { get; set; }

        [SwaggerSchema("CariTelefon")]
        public string CustomerPhone { get; set; }

        [SwaggerSchema("CariCepTelefonu")]
        public string CustomerMobilePhone { get; set; }

        [SwaggerSchema("CariIlce")]
        public string CustomerDistrict { get; set; }

        [SwaggerSchema("CariIl")]
        public string CustomerCity { get; set; }

        [SwaggerSchema("CariUlke")]
        public string CustomerCountry { get; set; }

        [SwaggerSchema("TeslimCariID")]
        public int? DeliveryCustomerID { get; set; }

        [SwaggerSchema("TeslimCariIsim")]
        public string DeliveryCustomerName { get; set; }

        [SwaggerSchema("TeslimCariAdres")]
        public string DeliveryCustomerAddress { get; set; }

        [SwaggerSchema("TeslimCariIlce")]
        public string DeliveryCustomerDistrict { get; set; }

        [SwaggerSchema("TeslimCariIl")]
        public string DeliveryCustomerCity { get; set; }

        [SwaggerSchema("TeslimCariUlke")]
        public string DeliveryCustomerCountry { get; set; }

        [SwaggerSchema("TeslimCariTelefon")]
        public string DeliveryCustomerPhone { get; set; }

        [SwaggerSchema("TeslimCariCepTelefonu")]
        public string DeliveryCustomerMobilePhone { get; set; }

        [SwaggerSchema("Aciklama1")]
        public string Note1 { get; set; }

        [SwaggerSchema("Aciklama2")]
        public string Note2 { get; set; }

        [SwaggerSchema("Aciklama3")]
        public string Note3 { get; set; }

        [SwaggerSchema("Aciklama4")]
        public string Note4 { get; set; }

        [SwaggerSchema("Aciklama5")]
        public string Note5 { get; set; }

        [SwaggerSchema("Aciklama6")]
        public string Note6 { get; set; }

        [SwaggerSchema("KayitYapanKullanici")]
        public string CreatedByUser { get; set; }

        [SwaggerSchema("GelenIrsaliye")]
        public bool? IncomingDispatch { get; set; }

        [SwaggerSchema("Gecici")]
        public bool? Temporary { get; set; }

        [SwaggerSchema("GeciciID")]
        public int? TemporaryID { get; set; }

        /// <summary>
        /// Typed as object so that any payload shape binds; the handler must inspect its runtime
        /// type before using it as line data.
        /// </summary>
        [SwaggerSchema("dtKalemler")]
        public object? Items { get; set; }

        /// <summary>
        /// Like Items, this is untyped, and null is allowed when the caller omits it.
        /// </summary>
        [SwaggerSchema("dtFaturaKapali")]
        public object? ClosedInvoice { get; set; }


        /// <summary>
        /// Starts as an empty list, so when the payload leaves this property out, the handler can
        /// loop over it without a null check and simply finds no lines.
        /// </summary>
        public List<StockTransactionList> stockTransactionLists { get; set; } = new List<StockTransactionList>();
    }
}
