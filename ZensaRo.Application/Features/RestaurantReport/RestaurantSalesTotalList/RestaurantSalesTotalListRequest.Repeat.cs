/*
 * Carries the raw date and time strings for the sales total report. Handle parses them, and the
 * validator only requires both dates to be non-empty.
 */
using System.Security.Cryptography.X509Certificates;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.RestaurantSalesTotalList
{
    public class RestaurantSalesTotalListRequest : IRequest<Response<RestaurantSalesTotalListResponse>>
    {
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string? StartTime { get; set; }
        public string? EndTime { get; set; }

    }
}
