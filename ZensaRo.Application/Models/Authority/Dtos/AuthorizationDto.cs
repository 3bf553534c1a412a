/*
 * One permission row of p_YetkiGetir with English names: user, company, branch code, module and
 * the grant flag.
 */
namespace ZensaRo.Application.Models.Authority.Dtos;

public class AuthorizationDto
{
    public int ID { get; set; }
    public string? Username { get; set; }
    public string? Company { get; set; }
    public string? BranchCode { get; set; }
    public string? Module { get; set; }
    public bool HasAuthorization { get; set; }
    public string? Description { get; set; }
}
