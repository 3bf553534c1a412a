/*
 * Defines the MediatR request that carries one customer-list design layout to be saved, answered
 * with a Response wrapping CreateCustomerListDesignSettingsResponse. The handler sends its fields
 * to a stored procedure. An Id of 0 or below goes as null, and a positive Id is passed through
 * unchanged.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CreateCustomerListDesignSettings;

/// <summary>
/// String properties start as empty strings, so a field the client omits arrives empty rather than
/// null. The handler turns only real nulls into DBNull, and for the content it also does this for
/// blank text.
/// </summary>
public class CreateCustomerListDesignSettingsRequest : IRequest<Models.Response<CreateCustomerListDesignSettingsResponse>>
{
    /// <summary>
    /// Dizayn kayıt ID bilgisi
    /// </summary>
    [SwaggerSchema("Dizayn kayıt ID bilgisi", Nullable = false)]
    public int Id { get; set; }

    /// <summary>
    /// Dizayn içeriği
    /// </summary>
    [SwaggerSchema("Dizayn içeriği", Nullable = false)]
    public string DesignContent { get; set; } = string.Empty;
    
    /// <summary>
    /// Varsayılan dizayn bilgisi
    /// </summary>
    [SwaggerSchema("Varsayılan dizayn bilgisi", Nullable = false)]
    public bool IsDefault { get; set; }
    
    /// <summary>
    /// Dizayn adı
    /// </summary>
    [SwaggerSchema("Dizayn adı", Nullable = false)]
    public string DesignName { get; set; } = string.Empty;
    
    /// <summary>
    /// Dizayn kodu
    /// </summary>
    [SwaggerSchema("Dizayn kodu", Nullable = false)]
    public string DesignCode { get; set; } = string.Empty;
    
    /// <summary>
    /// Görünüm tipi
    /// </summary>
    [SwaggerSchema("Görünüm tipi", Nullable = false)]
    public string ViewType { get; set; } = string.Empty;
    
    /// <summary>
    /// Yazıcı adı
    /// </summary>
    [SwaggerSchema("Yazıcı adı", Nullable = false)]
    public string PrinterName { get; set; } = string.Empty;
    
    /// <summary>
    /// Kopya sayısı
    /// </summary>
    [SwaggerSchema("Kopya sayısı", Nullable = false)]
    public int CopyCount { get; set; }
    
    /// <summary>
    /// Kaydı oluşturan kullanıcı
    /// </summary>
    [SwaggerSchema("Kaydı oluşturan kullanıcı", Nullable = false)]
    public string CreatedByUser { get; set; } = string.Empty;
}
