/*
 * Reduced user view for lists: identity, contact details and active flag, without description,
 * extension, company code, registration time or photo.
 */
namespace ZensaRo.Application.Features.User.Dtos;

public class UserListItemDto
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Surname { get; set; }
    public string? Username { get; set; }
    public string? Department { get; set; }
    public string? Phone { get; set; }
    public string? Email { get; set; }
    public bool? IsActive { get; set; }
}
