/*
 * Result of the user list: Data keeps the handler's sort order and is empty, not null, when no
 * user matches.
 */
namespace ZensaRo.Application.Features.QuickSalesReport.UserListForReport;

public class UserListForReportResponse
{
    public List<UserListForReportItemDto> Data { get; set; } = new();
}

public class UserListForReportItemDto
{
    public int Id { get; set; }
    public string? KullaniciAdi { get; set; }
    public string? Adi { get; set; }
}
