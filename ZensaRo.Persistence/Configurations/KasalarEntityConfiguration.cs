/*
 * Maps Kasalar to the Kasalar table with KasaID as its key. All other properties fall back to EF
 * Core's default mapping by property name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ZensaRo.Domain.Entities.Case;

namespace ZensaRo.Persistence.Configurations
{
    public class KasalarEntityConfiguration : IEntityTypeConfiguration<Kasalar>
    {
        public void Configure(EntityTypeBuilder<Kasalar> builder)
        {
            builder.ToTable("Kasalar");
            builder.HasKey(x => x.KasaID);
            builder.Property(x => x.KasaID).HasColumnName("KasaID");
        }
    }
}
