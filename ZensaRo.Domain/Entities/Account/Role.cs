/*
 * A role of the role table.
 */
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Domain.Entities;

public class Role : IEntity
{
    public int RoleId { get; set; }
    public string Name { get; set; }
}
