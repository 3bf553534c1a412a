namespace ZensaRo.Application.Models.Invoice.Dtos;

/// <summary>
/// Pairs a nullable CustomerId with a Credit amount.
/// </summary>
public class CustomerAgingInvoiceLockOperationData2Dto
{
    public int? CustomerId { get; set; }

    public decimal? Credit { get; set; }
}
