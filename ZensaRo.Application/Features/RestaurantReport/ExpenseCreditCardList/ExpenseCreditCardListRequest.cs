/*
 * Carries the card expense report filter as raw strings. The dates default to empty strings, and
 * the optional times stay null when omitted.
 */
using ZensaRo.Application.Models;
using MediatR;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.RestaurantReport.ExpenseCreditCardList
{
    public class ExpenseCreditCardListRequest : IRequest<Response<ExpenseCreditCardListResponse>>
    {
        public string StartDate { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        public string? StartTime { get; set; }
        public string? EndTime { get; set; }
    }
}
