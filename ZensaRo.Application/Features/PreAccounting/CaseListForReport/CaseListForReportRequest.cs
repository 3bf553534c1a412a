/*
 * MediatR request for the list of cash desks that feeds the report.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.PreAccounting.CaseListForReport
{
    public class CaseListForReportRequest : IRequest<Response<CaseListForReportResponse>>
    {
        /// <summary>
        /// Sent as the Aktif stored-procedure parameter and defaults to true.
        /// </summary>
        public bool Active { get; set; } = true;
    }
}
