/*
 * An immutable positional record that groups an invoice number, ids, two counter strings and an
 * optional issue date.
 */
namespace ZensaRo.Application.Features.EDocumentIntegration.Invoices;

internal sealed record DbSendPersistenceContext(
    string InvoiceNo,
    int FaturaId,
    string PreviousGibBelgeNo,
    string CounterSeri,
    string CounterYear,
    DateTime? IssueDate
);
