/*
 * Defines the shape of the invoice-list result: a wrapper holding a list of flat rows, one per
 * invoice, with every field optional.
 */
using System;
using System.Collections.Generic;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Runtime;
using System.Runtime.CompilerServices;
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
    public class SalesInvoiceListResponse
    {
        /// <summary>
        /// Starts as an empty list, so the property is never null even when no rows are added.
        /// </summary>
        public List<SalesInvoiceListItemDto> Data { get; set; } = new();
    }

    /// <summary>
    /// Every member is nullable, so a row can carry any subset of values, and consumers must handle
    /// null for each field, including the numeric ones.
    /// </summary>
    public class SalesInvoiceListItemDto
    {
        public int? FaturaID { get; set; }

        public string? FaturaNo { get; set; }

        public DateTime? FaturaTarihi { get; set; }

        /// <summary>
        /// FaturaSaati is plain text, kept apart from the DateTime FaturaTarihi, so this type
        /// enforces no time format on it.
        /// </summary>
        public string? FaturaSaati { get; set; }

        public DateTime? KayitTarihi { get; set; }

        /// <summary>
        /// decimal holds base-10 amounts exactly, without binary floating-point rounding.
        /// </summary>
        public decimal? GenelToplam { get; set; }

        public string? PlasiyerIsim { get; set; }

        public string? KayitYapanKullanici { get; set; }

        public string? OdemeDurumu { get; set; }
    }
}
