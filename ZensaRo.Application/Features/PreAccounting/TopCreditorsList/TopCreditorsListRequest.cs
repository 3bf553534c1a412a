/*
 * Defines the validation rules for a creditor-list request and the shape of its paged response.
 * Each response row carries a customer's identity together with debit, credit and balance amounts,
 * and all of these values are nullable.
 */
using ZensaRo.Application.Models;
using MediatR;
using FluentValidation;

namespace ZensaRo.Application.Features.PreAccounting.TopCreditorsList;

public class TopCreditorsListRequest : IRequest<Response<TopCreditorsListResponse>>
{
    public int Page { get; set; }
    public int PageSize { get; set; }
    public string? Search { get; set; }
}

public class TopCreditorsListRequestValidator : AbstractValidator<TopCreditorsListRequest>
{
    public TopCreditorsListRequestValidator()
    {
        // Page may be zero, and PageSize must be between 1 and 1000 inclusive.
        RuleFor(x => x.Page).GreaterThanOrEqualTo(0);
        RuleFor(x => x.PageSize).GreaterThan(0).LessThanOrEqualTo(1000);
    }
}

public class TopCreditorsListResponse
{
    public List<CustomerBalanceListItemDto> Data { get; set; } = new();
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}

public class CustomerBalanceListItemDto
{
    public int? CustomerId { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerCode { get; set; }
    public decimal? Debit { get; set; }
    public decimal? Credit { get; set; }
    public decimal? Balance { get; set; }
}
