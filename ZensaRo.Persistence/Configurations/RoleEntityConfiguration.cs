/*
 * Maps the Role entity to the role table with RoleId as the key, storing RoleId in column id and
 * Name in column name.
 */
using ZensaRo.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ZensaRo.Persistence.Configurations;

public class RoleEntityConfiguration:IEntityTypeConfiguration<Role>
{
    public void Configure(EntityTypeBuilder<Role> builder)
    {
        builder.ToTable("role");
        builder.HasKey(p => p.RoleId);

        builder.Property(p=>p.RoleId).HasColumnName("id");
        builder.Property(p=>p.Name).HasColumnName("name");

    }
}
