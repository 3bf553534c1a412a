namespace ZensaRo.Application.Models.Invoice.Dtos;

/// <summary>
/// Pairs a nullable CustomerId with a ClosedCredit amount.
/// </summary>
public class CustomerAgingInvoiceLockOperationData3Dto
{
    public int? CustomerId { get; set; }

    public decimal? ClosedCredit { get; set; }
}
