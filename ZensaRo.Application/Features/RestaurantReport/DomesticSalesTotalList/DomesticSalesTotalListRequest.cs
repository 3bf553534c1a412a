/*
 * Holds the domestic sales total filter as four raw strings. Dates default to empty strings, and
 * optional times stay null when omitted.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.DomesticSalesTotalList
{
    public class DomesticSalesTotalListRequest : IRequest<Response<DomesticSalesTotalListResponse>>
    {
        public string StartDate { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        public string? StartTime { get; set; }
        public string? EndTime { get; set; }
    }
}
