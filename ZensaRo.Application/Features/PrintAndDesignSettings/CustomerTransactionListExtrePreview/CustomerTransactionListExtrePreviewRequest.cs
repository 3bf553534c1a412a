/*
 * Defines the MediatR request for the customer statement preview. Its handler replies with a
 * Response that wraps CustomerTransactionListExtrePreviewResponse. The Swagger annotations mark
 * the customer and both dates as optional filters in the generated API schema.
 */
using AutoMapper;
using Dapper;
using DevExpress.XtraReports.UI;
using FluentValidation;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities;
using MediatR;
using Microsoft.CodeAnalysis.Operations;
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;
using DevExpress.XtraPrinting;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Security.Cryptography;
using Swashbuckle.AspNetCore.Annotations;



namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtrePreview
{
    public class CustomerTransactionListExtrePreviewRequest : IRequest<Response<CustomerTransactionListExtrePreviewResponse>>
    {
        /// <summary>
        /// A single nullable customer ID. Null means no customer filter is given.
        /// </summary>
        [SwaggerSchema("CariID Listesine göre filtre verir.", Nullable = true)]
        public int? CustomerIDs { get; set; }

        /// <summary>
        /// Defaults to DateTime.Now, taken when the object is built, and includes the current time
        /// of day. A client that sends an explicit null overrides this default.
        /// </summary>
        [SwaggerSchema("IslemTarihi1 Listesine göre filtre verir.", Nullable = true)]
        public DateTime? StartDate1 { get; set; } = DateTime.Now;

        /// <summary>
        /// Also defaults to DateTime.Now. If both dates are omitted, they hold nearly the same
        /// instant, so the range spans almost no time.
        /// </summary>
        [SwaggerSchema("IslemTarihi2 Listesine göre filtre verir.", Nullable = true)]
        public DateTime? StartDate2 { get; set; } = DateTime.Now;
    }
}
