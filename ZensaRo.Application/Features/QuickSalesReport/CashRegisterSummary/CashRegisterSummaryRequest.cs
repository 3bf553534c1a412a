/*
 * MediatR query for the cash register summary report, answered with a Response wrapping
 * CashRegisterSummaryResponse. Dates and times arrive as strings and are not parsed here. The user
 * name and user ID lists are optional filters, and three flags choose which sections to include.
 */
using System.Collections.Generic;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.QuickSalesReport.CashRegisterSummary;

/// <summary>
/// Query for getting Cash Register Summary report data (cash + bank combined).
/// </summary>
public class CashRegisterSummaryRequest : IRequest<Response<CashRegisterSummaryResponse>>
{
    /// <summary>Start date in DD.MM.YYYY format.</summary>
    public string StartDate { get; set; } = string.Empty;

    /// <summary>End date in DD.MM.YYYY format.</summary>
    public string EndDate { get; set; } = string.Empty;

    /// <summary>Start time in HH:MM:SS format (optional).</summary>
    public string? StartTime { get; set; }

    /// <summary>End time in HH:MM:SS format (optional).</summary>
    public string? EndTime { get; set; }

    /// <summary>Optional list of user names to filter by.</summary>
    public List<string>? UserNames { get; set; }

    /// <summary>Optional list of user IDs to filter by.</summary>
    public List<int>? UserIds { get; set; }

    /// <summary>
    /// All three section flags default to true, so a request that leaves them out asks for every
    /// section.
    /// </summary>
    public bool ShowCashDetails { get; set; } = true;
    public bool ShowCashTotals { get; set; } = true;
    public bool ShowBankTotals { get; set; } = true;
}
