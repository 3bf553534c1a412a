/*
 * Holds the invoice report's single sum; the handler always sets Total and counts null amounts as
 * zero.
 */
namespace ZensaRo.Application.Features.RestaurantReport.DomesticSalesInvoiceTotal
{
    /// <summary>
    /// Yurt İçi Satış Fatura Toplamı: filtreye uyan kayıtların GenelToplam toplamı (tek sayı).
    /// </summary>
    public class DomesticSalesInvoiceTotalResponse
    {
        public decimal? Total { get; set; }
    }
}
