/*
 * Carries the input for the stock-name sales report: start and end date strings plus optional
 * times. It is sent through MediatR and answered with a Response that wraps
 * SalesByStockNameResponse.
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

namespace ZensaRo.Application.Features.QuickSalesReport.SalesByStockName
{
    public class SalesByStockNameRequest : IRequest<Models.Response<SalesByStockNameResponse>>
    {
        /// <summary>
        /// The dates have the same shape as in SalesByUserRequest and default to empty strings, so
        /// they are never null when a caller leaves them unset.
        /// </summary>
        public string StartDate { get; set; } = string.Empty;
        public string EndDate { get; set; } = string.Empty;
        /// <summary>
        /// Both times stay null when not supplied. Unlike the two dates, their nullable type marks
        /// them as optional.
        /// </summary>
        public string? StartTime { get; set; }
        public string? EndTime { get; set; }
    }
}
