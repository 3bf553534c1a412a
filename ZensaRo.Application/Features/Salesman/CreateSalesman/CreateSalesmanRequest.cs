/*
 * Input for saving a record: code and name, an optional group code, commission rate and type, and
 * an ID. The handler uses the ID both for the duplicate check and for the save.
 */
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Salesman.CreateSalesman;
/// <summary>
/// ID defaults to -1, so a client that leaves it out sends -1 to both procedures. Only an explicit
/// null becomes DBNull in the save call. GroupCodeID is a string even though its example is a
/// number.
/// </summary>
public class CreateSalesmanRequest : IRequest<Response<CreateSalesmanResponse>>
{
    /// <summary>
    ///PlasiyerKod'u (zorunlu)
    /// </summary>
    [Required]
    [SwaggerSchema("PlasiyerKod'u (zorunlu)", Nullable = true)]
    public string SalesmanCode { get; set; }

    /// <summary>
    /// PlasiyerIsim'u (zorunlu)
    /// </summary>
    [Required]
    [SwaggerSchema("PlasiyerIsim'u (zorunlu)", Nullable = true)]
    public string SalesmanName { get; set; }

    /// <summary>
    /// GrupKoduID
    /// </summary>
    /// <remarks>Örnek: 1</remarks>
    [SwaggerSchema("GrupKoduID", Nullable = false)]
    public string? GroupCodeID { get; set; }

    /// <summary>
    /// KomisyonOrani
    /// </summary>
    /// <remarks>Örnek: 1, readOnly: false</remarks>
    [SwaggerSchema("KomisyonOrani", ReadOnly = false)]
    public int? CommissionRate { get; set; }

    /// <summary>
    /// KomisyonSekli
    /// </summary>
    /// <remarks>Örnek: 1, readOnly: false</remarks>
    [SwaggerSchema("KomisyonSekli", ReadOnly = false)]
    public int? CommissionType { get; set; }

    /// <summary>
    /// Plasiyer ID'si (zorunlu)
    /// </summary>
    /// <remarks>Örnek: 28</remarks>
    [Required]
    [SwaggerSchema("Plasiyer ID'si (zorunlu)", Nullable = true)]
    public int? ID { get; set; } = -1;
}
