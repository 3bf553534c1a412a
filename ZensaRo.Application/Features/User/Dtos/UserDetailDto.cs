/*
 * Full user view with English property names. Besides the list item fields it adds description,
 * extension, company code, registration time and photo bytes, and every property except Id is
 * nullable.
 */
namespace ZensaRo.Application.Features.User.Dtos;

public class UserDetailDto
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Surname { get; set; }
    public string? Username { get; set; }
    public string? Department { get; set; }
    public string? Phone { get; set; }
    public string? Email { get; set; }
    public string? Description { get; set; }
    public string? Extension { get; set; }
    public string? CompanyCode { get; set; }
    public bool? IsActive { get; set; }
    public DateTime? RegisteredAt { get; set; }
    public byte[]? Photo { get; set; }
}
