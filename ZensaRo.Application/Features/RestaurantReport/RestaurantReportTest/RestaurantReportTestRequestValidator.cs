/*
 * Has no rules, so every test request passes validation.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.RestaurantReport.RestaurantReportTest;

public class RestaurantReportTestRequestValidator : AbstractValidator<RestaurantReportTestRequest>
{
}
