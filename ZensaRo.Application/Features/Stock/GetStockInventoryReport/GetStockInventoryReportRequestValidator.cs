/*
 * Registers a FluentValidation validator for the inventory report request that declares no rules,
 * so every request passes it.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.GetStockInventoryReport;

/// <summary>
/// Stok Envanter Raporu isteği için FluentValidation doğrulayıcısı
/// </summary>
public class GetStockInventoryReportRequestValidator : AbstractValidator<GetStockInventoryReportRequest>
{
    public GetStockInventoryReportRequestValidator()
    {
    }
}
