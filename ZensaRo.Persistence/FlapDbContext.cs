/*
 * A second EF Core context over the Lisans, Kullanici, KullaniciToken, Sirket, Parametreler,
 * Yetkilendirme and vw_Sirketler sets, modelled by convention alone because it has no
 * OnModelCreating.
 */
using ZensaRo.Domain.Abstractions;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Entities.General;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Persistence;

public class FlapDbContext(DbContextOptions<FlapDbContext> options, IPublisher publisher) : DbContext(options)
{
    public virtual DbSet<Lisans> Lisans { get; set; } = null!;
    public virtual DbSet<Kullanici> Kullanici { get; set; } = null!;
    public virtual DbSet<KullaniciToken> KullaniciToken { get; set; } = null!;
    public virtual DbSet<Sirket> Sirket { get; set; } = null!;
    public virtual DbSet<Parametreler> Parametreler { get; set; } = null!;
    public virtual DbSet<Yetkilendirme> Yetkilendirme { get; set; } = null!;
    public DbSet<vw_Sirketler> vw_Sirketler { get; set; }

    /// <summary>
    /// Uses the same rule as AppDbContext: the shared extension publishes events only after a save
    /// writes at least one row.
    /// </summary>
    public override async Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
    {
        var result = await base.SaveChangesAsync(cancellationToken);

        if (result > 0)
            await publisher.DispatchDomainEvents(this);

        return result;
    }
}
