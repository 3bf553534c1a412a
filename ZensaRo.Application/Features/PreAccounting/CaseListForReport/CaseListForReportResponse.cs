/*
 * Carries the mapped cash-desk list, which is empty by default.
 */
using ZensaRo.Application.Models.Case.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.PreAccounting.CaseListForReport
{
    public class CaseListForReportResponse
    {
        public List<CaseDto> Data { get; set; } = [];
    }
}
