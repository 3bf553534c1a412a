/*
 * Repository contracts for accounts, their roles, roles and the system database users; each adds
 * nothing to the generic repository.
 */
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Domain.Repositories;

public interface IAccountRepository : IGenericRepository<Account>
{
}

public interface IAccountRoleRepository : IGenericRepository<AccountRole>
{
}

public interface IRoleRepository : IGenericRepository<Role>
{
}

public interface IKullaniciRepository : IGenericRepository<Kullanici>
{
}
