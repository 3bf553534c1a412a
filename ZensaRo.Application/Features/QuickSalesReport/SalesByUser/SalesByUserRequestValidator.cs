/*
 * Validates a per-user sales request. Both date strings must be non-blank. A time is checked only
 * when it has text, and it must then parse as a TimeSpan. Date formats are not checked here; the
 * handler checks them when it parses.
 */
using System;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters;
using AutoMapper.Configuration;
using System.Linq.Expressions;
using System.Runtime.InteropServices.JavaScript;
using System.Runtime.Versioning;
using System.Configuration.Assemblies;
using System.Numerics;
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Persistence;
using static System.Net.Mime.MediaTypeNames;


namespace ZensaRo.Application.Features.QuickSalesReport.SalesByUser
{
    public class SalesByUserRequestValidator : AbstractValidator<SalesByUserRequest>
    {
        public SalesByUserRequestValidator()
        {
            // NotEmpty fails on null, empty or whitespace-only text, but it accepts any non-blank
            // string, including one that is not a date.
            RuleFor(x => x.StartDate)
                .NotEmpty()
                .WithMessage("StartDate is required (e.g. 01.01.2026).");

            RuleFor(x => x.EndDate)
                .NotEmpty()
                .WithMessage("EndDate is required (e.g. 01.01.2026).");

            // Leaving StartTime out is valid. The When guard keeps blank values away from the Must
            // rule, which would otherwise reject them.
            When(x => !string.IsNullOrWhiteSpace(x.StartTime), () =>
            {
                RuleFor(x => x.StartTime)
                    .Must(BeValidTime)
                    .WithMessage("Start time must be valid (e.g. 00:00:00).");
            });

            When(x => !string.IsNullOrWhiteSpace(x.EndTime), () =>
            {
                RuleFor(x => x.EndTime)
                    .Must(BeValidTime)
                    .WithMessage("End time must be valid (e.g. 23:59:59).");
            });
        }

        /// <summary>
        /// The value is trimmed and then parsed under the current culture, which differs from the
        /// handler's invariant-culture parse. Input with a day part, such as "1.02:00", is also
        /// accepted.
        /// </summary>
        private static bool BeValidTime(string time)
        {
            return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
