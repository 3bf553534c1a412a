/*
 * Carries the input for the per-user sales report. It is sent through MediatR and answered with a
 * Response that wraps SalesByUserResponse.
 */
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Persistence;
using static System.Net.Mime.MediaTypeNames;
using Microsoft.EntityFrameworkCore;
using FluentValidation;
using MediatR;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters;
using AutoMapper.Configuration;
using System.Linq.Expressions;
using System.Runtime.InteropServices.JavaScript;
using System.Runtime.Versioning;
using System.Configuration.Assemblies;
using System.Numerics;

namespace ZensaRo.Application.Features.QuickSalesReport.SalesByUser
{
    public class SalesByUserRequest : IRequest<Models.Response<SalesByUserResponse>>
    {
        /// <summary>
        /// Dates arrive as raw strings, and the handler parses them against its fixed format list.
        /// The empty default avoids null, but the validator rejects empty values.
        /// </summary>
        public string StartDate { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        /// <summary>
        /// Times are optional. When they are null or blank, the handler uses midnight for the start
        /// and 23:59:59 for the end.
        /// </summary>
        public string? StartTime { get; set; }
        public string? EndTime { get; set; }
    }
}
