/*
 * Links an account to a role (account_roles table, composite key).
 */
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Domain.Entities;

public class AccountRole : IEntity
{
    public int AccountId { get; set; }
    public int RoleId { get; set; }
}
