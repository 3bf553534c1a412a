/*
 * Carries the one group name whose exemption codes are listed. Required and the required modifier
 * both make GroupCode mandatory, the latter when the object is built.
 */
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Stock.GetExemptionCode;

public class GetExemptionCodeRequest : IRequest<Response<GetExemptionCodeResponse>>
{
    [Required]
    [SwaggerSchema("Grubu (zorunlu) - ( İhraç Kayıtlı, İhraç Kayıtlı Satış Kodu, İstisna Kodu, Kap Cinsi, ÖİV Kodu, Ötv İstisna Kodu, ÖTV Kodu, Özel Matrah Kodu , Taşıma Şekli , Teslim Şartı , Tevkifat Kodu ) ", Nullable = false)]
    public required string GroupCode { get; set; }
}
