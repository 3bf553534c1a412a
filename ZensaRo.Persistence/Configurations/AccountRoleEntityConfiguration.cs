/*
 * Maps AccountRole to the account_roles table with a composite key of AccountId and RoleId, so a
 * given account can hold each role only once.
 */
using ZensaRo.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ZensaRo.Persistence.Configurations
{
    public class AccountRoleEntityConfiguration : IEntityTypeConfiguration<AccountRole>
    {
        public void Configure(EntityTypeBuilder<AccountRole> builder)
        {
            builder.ToTable("account_roles");

            builder.HasKey(p => new { p.AccountId, p.RoleId });
            builder.Property(p => p.AccountId).HasColumnName("account_id");
            builder.Property(p => p.RoleId).HasColumnName("role_id");
        }
    }
}
