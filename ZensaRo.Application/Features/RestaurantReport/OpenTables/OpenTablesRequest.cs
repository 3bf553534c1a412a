/*
 * Request for an open-tables report; dates default to empty strings, while the optional times stay
 * null when not sent.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.OpenTables
{
    public class OpenTablesRequest : IRequest<Response<OpenTablesResponse>>
    {
        public string StartDate { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        public string StartTime { get; set; }
        public string EndTime { get; set; }

    }
}
