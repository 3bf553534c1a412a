/*
 * Maps Account to the account table with snake_case column names, keyed on AccountId stored in
 * column id. DomainEvents is left out of the model, so it has no column and is never saved or
 * loaded.
 */
using ZensaRo.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ZensaRo.Persistence.Configurations
{
    public class AccountEntityConfiguration : IEntityTypeConfiguration<Account>
    {
        public void Configure(EntityTypeBuilder<Account> builder)
        {
            builder.ToTable("account");

            builder.Ignore(p => p.DomainEvents);

            builder.HasKey(p => p.AccountId);
            builder.Property(p => p.AccountId).HasColumnName("id");
            builder.Property(p => p.FirstName).HasColumnName("first_name");
            builder.Property(p => p.LastName).HasColumnName("last_name");
            builder.Property(p => p.Email).HasColumnName("email");
            builder.Property(p => p.Password).HasColumnName("password");
        }
    }
}
