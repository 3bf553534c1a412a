/*
 * Shapes one page of the address list: the rows plus TotalCount, TotalPages and the page number
 * and size the handler actually used, which can differ from the request after clamping. Each row
 * holds nullable code, name, address, location and tax identity strings.
 */
namespace ZensaRo.Application.Features.PreAccounting.CustomerAddressList;

public class CustomerAddressListResponse
{
    public List<CustomerAddressListItemDto> Data { get; set; } = new();
    public int TotalPages { get; set; }
    public int TotalCount { get; set; }
    public int PageNumber { get; set; }
    public int PageSize { get; set; }
}

public class CustomerAddressListItemDto
{
    public string? CustomerCode { get; set; }
    public string? CustomerName { get; set; }
    public string? Address { get; set; }
    public string? City { get; set; }
    public string? District { get; set; }
    public string? Country { get; set; }
    public string? TaxOffice { get; set; }
    public string? TaxNumber { get; set; }
    public string? NationalId { get; set; }
    public string? PostalCode { get; set; }
}
