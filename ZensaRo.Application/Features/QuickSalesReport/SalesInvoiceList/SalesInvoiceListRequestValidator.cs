/*
 * Validates an invoice-list request before it is handled. The two date strings must be present.
 * Each time string is checked only when it has text, and then it must parse as a TimeSpan. Every
 * failing rule adds its own message, so one request can report several errors at once.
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


namespace ZensaRo.Application.Features.QuickSalesReport.SalesInvoiceList
{
    public class SalesInvoiceListRequestValidator : AbstractValidator<SalesInvoiceListRequest>
    {
        public SalesInvoiceListRequestValidator()
        {
            // Only emptiness is checked: NotEmpty rejects null, empty and whitespace-only strings,
            // but a non-date such as "abc" still passes.
            RuleFor(x => x.StartDate)
                .NotEmpty()
                .WithMessage("StartDate is required (e.g. 01.01.2026).");

            RuleFor(x => x.EndDate)
                .NotEmpty()
                .WithMessage("EndDate is required (e.g. 01.01.2026).");

            // Because of the When guard, a missing or blank StartTime raises no error; Must only
            // runs once some text is present.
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
        /// The value is trimmed first, so " 08:30 " passes. TimeSpan.TryParse uses the current
        /// culture here and also accepts a day part, as in "1.02:00".
        /// </summary>
        private static bool BeValidTime(string time)
        {
            return !string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), out _);
        }
    }
}
