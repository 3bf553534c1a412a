/*
 * Defines the per-user sales result: a list of rows, each pairing a recording user with the summed
 * amount the handler computed for that user.
 */
using System.Collections.Generic;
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
    public class SalesByUserResponse
    {
        /// <summary>
        /// Starts empty, so the property is never null. The handler replaces it with its query
        /// result, ordered by user name descending.
        /// </summary>
        public List<SalesByUserItemDto> Data { get; set; } = new();
    }

    public class SalesByUserItemDto
    {
        /// <summary>
        /// Holds the grouping key, so it is null for the single group of rows that have no
        /// recording user.
        /// </summary>
        public string? RecordedByUser { get; set; }

        /// <summary>
        /// Although nullable, it is always filled by the handler, because its sum treats each null
        /// amount as 0.
        /// </summary>
        public decimal? Amount { get; set; }
    }
}
