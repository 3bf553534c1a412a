/*
 * The report user list response. Data starts as an empty list, so it is not null unless a caller
 * sets it to null.
 */
namespace ZensaRo.Application.Features.RestaurantReport.UserListForReport;

public class UserListForReportResponse
{
    public List<UserListForReportItemDto> Data { get; set; } = new();
}

public class UserListForReportItemDto
{
    public int Id { get; set; }
    public string KullaniciAdi { get; set; } = null!;
    public string? Adi { get; set; }
}
