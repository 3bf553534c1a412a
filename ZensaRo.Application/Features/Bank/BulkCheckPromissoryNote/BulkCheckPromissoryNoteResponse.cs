/*
 * Result body for bulk note creation. The handler fills it only on success, with IsSuccess true
 * and a fixed confirmation Message; failures go through Response.Fail and carry no instance of it.
 */
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Models.Customer.Entity;
using Microsoft.CodeAnalysis;
using Newtonsoft.Json.Linq;
using System.Text.Json.Serialization;

namespace ZensaRo.Application.Features.Bank.BulkCheckPromissoryNote;

public class BulkCheckPromissoryNoteResponse 
{
    public bool IsSuccess { get; set; }
    /// <summary>
    /// Nullable, but the handler always sets it when it builds this object.
    /// </summary>
    public string? Message { get; set; }
}
