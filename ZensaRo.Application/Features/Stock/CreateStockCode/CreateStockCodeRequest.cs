/*
 * MediatR request for a new stock code, carrying one integer Type that is required both by the C#
 * required modifier and by the data annotation, and that Swagger shows as non-null.
 */
using ZensaRo.Application.Models;
using MediatR;
using Microsoft.AspNetCore.Http;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Stock.CreateStockCode;

public class CreateStockCodeRequest : IRequest<Response<CreateStockCodeResponse>>
{
    [Required]
    [SwaggerSchema("TIP (zorunlu)", Nullable = false)]
    public required int Type { get; set; }

}
