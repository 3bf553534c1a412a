/*
 * Carries one saved print design for listing: name, code, stored content, default and visibility
 * flags, target printer, copy count and audit fields. IsDeleted is an int? while the other flags
 * are bool?.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Dtos;

public class DesignListDto
{
    public int? Id { get; set; }
    public string? DesignName { get; set; }
    public string? DesignContent { get; set; }
    public bool? IsDefault { get; set; }
    public bool? IsVisible { get; set; }
    public string? PrinterName { get; set; }
    public int? CopyCount { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string? CreatedByUser { get; set; }
    public DateTime? UpdatedDate { get; set; }
    public string? UpdatedByUser { get; set; }
    public int? IsDeleted { get; set; }
    public string? DesignCode { get; set; }
}
