/*
 * Defines three pieces for the customer transaction list preview: an unloadable assembly load
 * context, an empty request validator, and the PDF response shape. The load context resolves
 * nothing itself, so any assembly meant to live in it must be loaded into it explicitly. The
 * validator declares no rules, so every request passes validation.
 */
using Dapper;
using DevExpress.XtraReports.UI;
using FluentValidation;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities;
using MediatR;
using Microsoft.CodeAnalysis.Operations;
using System;
using System.Reflection;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;
using DevExpress.XtraPrinting;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Security.Cryptography;
namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListPreview
{
    /// <summary>
    /// Being collectible lets the runtime unload this context and its assemblies once nothing
    /// references them any more.
    /// </summary>
    public class CollectibleAssemblyLoadContext : AssemblyLoadContext
    {
        public CollectibleAssemblyLoadContext() : base(isCollectible: true)
        {
        }

        /// <summary>
        /// Returning null sends resolution back to the default context, so dependencies are shared
        /// with the application rather than loaded again here.
        /// </summary>
        protected override Assembly Load(AssemblyName assemblyName)
        {
            return null;
        }

    }


    public class CustomerTransactionListPreviewRequestValidator : AbstractValidator<CustomerTransactionListPreviewRequest>
    {
        /// <summary>
        /// No rules are added, so FluentValidation reports every request as valid.
        /// </summary>
        public CustomerTransactionListPreviewRequestValidator()
        {

        }
    }

    public class CustomerTransactionListPreviewResponse
    {
        /// <summary>
        /// The finished PDF document, held whole in memory as a byte array.
        /// </summary>
        public Byte[] PdfBytes { get; set; }
        public string FileName { get; set; }
    }
}
