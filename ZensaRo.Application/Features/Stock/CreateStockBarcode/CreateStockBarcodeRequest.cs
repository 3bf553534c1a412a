/*
 * MediatR request for a stock barcode. It carries the stock ID as a string, plus the barcode and
 * its type. The handler passes all three unchanged to the barcode procedure. Each one is marked
 * required both for C# initializers and in the Swagger schema.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.CreateStockBarcode;

public class CreateStockBarcodeRequest : IRequest<Response<CreateStockBarcodeResponse>>
{
    //StokID
    [Required]
    [SwaggerSchema("ID", Nullable = false)]
    public required string ID { get; set; }="-1";
    //Barkod
    [Required]
    [SwaggerSchema("Barkod (zorunlu)", Nullable = false)]
    public required string Barcode { get; set; }
    //BarkodTipi
    [Required]
    [SwaggerSchema("BarkodTipi (zorunlu)", Nullable = false)]
    public required string BarcodeType { get; set; }

}
