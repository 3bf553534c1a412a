/*
 * MediatR request for one stock count line. It carries a date, a stock, the counted unit and
 * quantity, the base unit and quantity, and a warehouse. Every field is nullable, but the handler
 * reads Date.Value, so a request without a date ends in the handler's error path. WarehouseID
 * stays -1 when the client omits it, while an explicit null arrives as null. CreatedByUser is
 * never sent to the procedure, because the handler uses the logged-in user's name instead.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System;

namespace ZensaRo.Application.Features.Stock.CreateStockTaking;

public class CreateStockCensusRequest : IRequest<Response<CreateStockCensusResponse>>
{
    //ID
    [SwaggerSchema("ID", Nullable = true)]
    public int? ID { get; set; }
    //Tarih
    [SwaggerSchema("Tarih", Nullable = true)]
    public DateTime? Date { get; set; }
    //StokID
    [SwaggerSchema("Stok ID", Nullable = true)]
    public int? StockID { get; set; }
    //Birim
    [SwaggerSchema("Birim", Nullable = true)]
    public string? Unit { get; set; }
    //Miktar
    [SwaggerSchema("Miktar", Nullable = true)]
    public decimal? Quantity { get; set; }
    //TemelBirim
    [SwaggerSchema("Temel Birim", Nullable = true)]
    public string? BaseUnit { get; set; }
    //TemelMiktar
    [SwaggerSchema("Temel Miktar", Nullable = true)]
    public decimal? BaseQuantity { get; set; }
    //DepoID
    [SwaggerSchema("Depo ID", Nullable = true)]
    public int? WarehouseID { get; set; }=-1;
    //KayitYapanKullanici
    [SwaggerSchema("Kayıt Yapan Kullanıcı", Nullable = true)]
    public string? CreatedByUser { get; set; }
}
