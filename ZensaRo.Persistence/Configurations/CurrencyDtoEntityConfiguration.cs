/*
 * Reads the Dovizler currencies under their English names (the Currencies set).
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ZensaRo.Domain.Entities.Settings;

namespace ZensaRo.Persistence.Configurations;

/// <summary>
/// EF Core reads CurrencyDto from the Dovizler view, and each listed property takes the column
/// named beside it. By convention, any other property would read a column of its own name.
/// </summary>
public class CurrencyDtoEntityConfiguration : IEntityTypeConfiguration<CurrencyDto>
{
    public void Configure(EntityTypeBuilder<CurrencyDto> builder)
    {
        // Keyless types are never tracked, so these rows can be queried but not saved through
        // SaveChanges. ToView also keeps migrations from creating the object.
        builder.HasNoKey().ToView("Dovizler");
        builder.Property(p => p.CurrencyID).HasColumnName("DovizID");
        builder.Property(p => p.CurrencyCode).HasColumnName("DovizKod");
        builder.Property(p => p.CurrencyName).HasColumnName("DovizIsim");
        builder.Property(p => p.Order).HasColumnName("Sira");
        builder.Property(p => p.IsSelected).HasColumnName("Sec");
        builder.Property(p => p.IsDeleted).HasColumnName("Silindi");
        builder.Property(p => p.BuyRate).HasColumnName("Alis");
        builder.Property(p => p.SellRate).HasColumnName("Satis");
    }
}
