/*
 * Validates the stock-count difference request with FluentValidation. The validator registers no
 * rules, so every request object passes validation.
 */
using MediatR;
using ZensaRo.Application.Models;
using Microsoft.AspNetCore.Http;
using FluentValidation;
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Services;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Extensions;
using ZensaRo.Domain.Repositories;
using ZensaRo.Domain.Common;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Domain.Entities.Stock;


namespace ZensaRo.Application.Features.Stock.EnterTheCountDifferenceIntoTheStockTransaction;
    public class EnterTheCountDifferenceIntoTheStockTransactionRequestValidator : AbstractValidator<EnterTheCountDifferenceIntoTheStockTransactionRequest>
{
    /// <summary>
    /// Adds no RuleFor calls, so validation results for this request never contain errors.
    /// </summary>
    public EnterTheCountDifferenceIntoTheStockTransactionRequestValidator()
    {

       
      
    }
}
