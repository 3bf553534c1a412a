/*
 * A user account of the account table; its domain events are kept out of the model.
 */
using ZensaRo.Domain.Abstractions;

namespace ZensaRo.Domain.Entities;

public class Account : Entity
{
    public int AccountId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public string Password { get; set; }
}
