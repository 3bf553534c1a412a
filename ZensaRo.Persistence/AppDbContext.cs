/*
 * Maps the application's tables and views to SQL Server through one EF Core context, and publishes
 * domain events after every save that writes rows. AppDbContext exposes a DbSet for each table or
 * view and builds its model from the configuration classes in this assembly. It marks most lookup
 * and reporting types keyless, which makes them read-only. Its SaveChangesAsync commits first and
 * then hands the context to PublisherExtensions.DispatchDomainEvents, which sends the tracked
 * entities' events through MediatR one by one.
 */
using System.Reflection;
using ZensaRo.Domain.Abstractions;
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Entities.Bank;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Entities.General;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Entities.Restaurant;
using ZensaRo.Domain.Entities.Settings;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models.Stock.Entity;
using vw_StoklarListesi = ZensaRo.Domain.Entities.Stock.vw_StoklarListesi;
using Sayaclar = ZensaRo.Application.Models.Invoice.Entity.Sayaclar;
using Belgeler = ZensaRo.Application.Models.General.Entity.Belgeler;
using FaturaKdv = ZensaRo.Application.Models.PrintAndDesignSettings.Entity.FaturaKdv;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Persistence;

/// <summary>
/// The publisher is a required constructor argument next to the options and is used only after a
/// save has written rows.
/// </summary>
public class AppDbContext(DbContextOptions<AppDbContext> options, IPublisher publisher) : DbContext(options)
{
    /// <summary>
    /// The null! initializers only silence nullable warnings, because EF Core assigns every DbSet
    /// property when the context is constructed.
    /// </summary>
    public DbSet<Account> Accounts { get; set; } = null!;
    public DbSet<AccountRole> AccountRoles { get; set; } = null!;
    public DbSet<Role> Roles { get; set; } = null!;
    

    /// <summary>
    /// These sets, with the Account sets, CariOdemeNotlari, CariTaksitler, Fatura and
    /// RestaurantMasalar, are the only ones missing from the HasNoKey list, so they are the only
    /// sets SaveChangesAsync can write, provided their keys are configured.
    /// </summary>
    public DbSet<Bankalar> Bankalar { get; set; }
    public DbSet<BankaHesaplar> BankaHesaplar { get; set; }
    public DbSet<BankaHareketleri> BankaHareketleri { get; set; }
    public DbSet<Cariler> Cariler { get; set; }
    public DbSet<CariBankaHesaplari> CariBankaHesaplari { get; set; }
    
    public DbSet<KasaHareketleri> KasaHareketleri { get; set; }
    public DbSet<Kasalar> Kasalar { get; set; }
    public DbSet<CariOdemeNotlari> CariOdemeNotlari { get; set; }
    public DbSet<CariSiraliKayitNo> CariSiraliKayitNo { get; set; }
    public DbSet<CariBakiye> CariBakiye { get; set; }
    public DbSet<CariHareketAciklama> CariHareketAciklama { get; set; }
    public DbSet<CariHareketleri> CariHareketleri { get; set; }
    public DbSet<CariTaksitler> CariTaksitler { get; set; }
    /// <summary>
    /// Every set prefixed vw_ is marked keyless below, so all of them are query-only.
    /// </summary>
    public DbSet<vw_CariHareketleri> vw_CariHareketleri { get; set; }
    public DbSet<vw_CariHareketListesi> vw_CariHareketListesi { get; set; }
    public DbSet<Stoklar> Stoklar { get; set; }

    public DbSet<StBakiye> StBakiye { get; set; }
    public DbSet<StBakiyeSeri> StBakiyeSeri { get; set; }
    public DbSet<Dovizler> Dovizler { get; set; }
    public DbSet<GrupKodlari> GrupKodlari { get; set; }
    public DbSet<vw_Ilceler> vw_Ilceler { get; set; }
    public DbSet<Depolar> Depolar { get; set; }
    public DbSet<StokBirim> StokBirim { get; set; }
    public DbSet<OlcuBirimleri> OlcuBirimleri { get; set; }
    public DbSet<CariDetay> CariDetay { get; set; }
    public DbSet<vw_StokHareketListesi> vw_StokHareketListesi { get; set; }
    public DbSet<vw_Stoklar> vw_Stoklar { get; set; }
    public DbSet<StokFiyatlar> StokFiyatlar { get; set; }
    public DbSet<StokHareketleri> StokHareketleri { get; set; }
    public DbSet<StokSayim> StokSayim { get; set; }
    public DbSet<StokSayimIDs> StokSayimIDs { get; set; }
    public DbSet<SayilmayanStoklarListesi> SayilmayanStoklarListesi { get; set; }
    public DbSet<vw_Sirketler> vw_Sirketler { get; set; }
    public DbSet<OzelParametreler> OzelParametreler { get; set; }
    public virtual DbSet<Parametreler> Parametreler { get; set; }
    public virtual DbSet<Belgeler> Belgeler { get; set; }
    public DbSet<Fatura> Fatura { get; set; } = null!;
    public DbSet<Sayaclar> Sayaclar { get; set; }
    /// <summary>
    /// The property name differs from its entity type vw_r_DepoBakiyeSayim, so LINQ queries use
    /// this name while the model configuration uses the type.
    /// </summary>
    public DbSet<vw_r_DepoBakiyeSayim> vw_r_DepoBakiye { get; set; }
    public DbSet<StBakiyesi> StBakiyesi { get; set; }
    public DbSet<FaturaIadeBilgileri> FaturaIadeBilgileri { get; set; }
    public DbSet<vw_StoklarListesi> vw_StoklarListesi { get; set; }
    public DbSet<FaturaEkKesintiler> FaturaEkKesintiler { get; set; }
    public DbSet<BankaSubeler> BankaSubeler { get; set; }
    public DbSet<CariRiskDto> CariRiskDto { get; set; }
    public DbSet<SonStokFiyat> SonStokFiyat { get; set; }
    public DbSet<FaturaKdv> FaturaKdv { get; set; }
    public DbSet<vw_Irsaliye> vw_Irsaliye { get; set; }
    public DbSet<RouteListesi> RouteListesi { get; set; }
    public DbSet<CekSenetIslemler> CekSenetIslemler { get; set; }
    public DbSet<CekSenet> CekSenet { get; set; }
    public DbSet<LisansYetki> LisansYetki { get; set; }
    public DbSet<IstisnaKodlari> IstisnaKodlari { get; set; }
    public DbSet<DonusVeri> DonusVeri { get; set; }
    public DbSet<FaturaTeslimCariDto> FaturaTeslimCariDto { get; set; }
    /// <summary>
    /// The BulkInvoice sets carry a Dto suffix that their types lack, and both types are keyless
    /// result shapes.
    /// </summary>
    public DbSet<BulkInvoice> BulkInvoiceDto { get; set; }
    public DbSet<BulkInvoiceDetail> BulkInvoiceDetailDto { get; set; }
    public DbSet<vw_Fatura> vw_Fatura { get; set; }
    public DbSet<StokHareketleriExtre> StokHareketleriExtre { get; set; }
    /// <summary>
    /// Rows and one-value results of the customer transaction list queries.
    /// </summary>
    public DbSet<CariHareketleriV2> CustomerList { get; set; }
    public DbSet<CustomerListCounter> CustomerListCounter { get; set; }
    public DbSet<TlBakiyeSonucu> TlBakiyeSonucu { get; set; }
    public DbSet<DovizBakiyeSonucu> DovizBakiyeSonucu { get; set; }
    /// <summary>
    /// Sets the restaurant, cheque/note and case reports read; Currencies is Dovizler under English
    /// names (configured in CurrencyDtoEntityConfiguration).
    /// </summary>
    public DbSet<Adisyonlar> Adisyonlar { get; set; }
    public DbSet<AdisyonOdemeleri> AdisyonOdemeleri { get; set; }
    public DbSet<AdisyonDetay> AdisyonDetay { get; set; }
    public DbSet<Cekler> Cekler { get; set; }
    public DbSet<CurrencyDto> Currencies { get; set; }
    
    public DbSet<RestaurantAdisyonUst> RestaurantAdisyonUst { get; set; }
    public DbSet<RestaurantMasalar> RestaurantMasalar { get; set; }
    public DbSet<RestaurantAdisyonKalem> RestaurantAdisyonKalem { get; set; }
    public DbSet<RestaurantAdisyonKasa> RestaurantAdisyonKasa { get; set; }
    public DbSet<RestaurantUrunListesi> RestaurantUrunListesi { get; set; }
    
    /// <summary>
    /// Events go out only after the base save has committed, unless the caller opened its own
    /// transaction. A handler that throws therefore cannot undo the write, and its exception
    /// reaches the caller after the data is stored.
    /// </summary>
    public override async Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
    {
        var result = await base.SaveChangesAsync(cancellationToken);

        // A save that writes nothing returns 0 and skips dispatch, so an entity that raised events
        // without changing any column keeps them unpublished. A single written row anywhere sends
        // the events of every tracked entity.
        if (result > 0)
            await publisher.DispatchDomainEvents(this);

        return result;
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Every IEntityTypeConfiguration class in this assembly is found by reflection, so adding
        // such a class configures an entity with no change here.
        modelBuilder.ApplyConfigurationsFromAssembly(Assembly.GetExecutingAssembly());

        // Keyless types are never tracked, so they can be queried but never saved, and their
        // instances never reach DispatchDomainEvents.
        modelBuilder.Entity<CariSiraliKayitNo>().HasNoKey();
        modelBuilder.Entity<vw_Ilceler>().HasNoKey();
        modelBuilder.Entity<CariBakiye>().HasNoKey();
        modelBuilder.Entity<CariHareketAciklama>().HasNoKey();
        modelBuilder.Entity<CariHareketleri>().HasNoKey();
        modelBuilder.Entity<vw_CariHareketleri>().HasNoKey();
        modelBuilder.Entity<Dovizler>().HasNoKey();
        modelBuilder.Entity<GrupKodlari>().HasNoKey();
        modelBuilder.Entity<CariDetay>().HasNoKey();
        modelBuilder.Entity<vw_CariHareketListesi>().HasNoKey();
        modelBuilder.Entity<StBakiye>().HasNoKey();
        modelBuilder.Entity<StBakiyeSeri>().HasNoKey();
        modelBuilder.Entity<Stoklar>().HasNoKey();
        modelBuilder.Entity<Depolar>().HasNoKey();
        modelBuilder.Entity<StokBirim>().HasNoKey();
        modelBuilder.Entity<OlcuBirimleri>().HasNoKey();
        modelBuilder.Entity<vw_StokHareketListesi>().HasNoKey();
        modelBuilder.Entity<vw_Stoklar>().HasNoKey();
        modelBuilder.Entity<StokFiyatlar>().HasNoKey();
        modelBuilder.Entity<StokHareketleri>().HasNoKey();
        modelBuilder.Entity<StokSayim>().HasNoKey();
        modelBuilder.Entity<SayilmayanStoklarListesi>().HasNoKey();
        modelBuilder.Entity<StokSayimIDs>().HasNoKey();
        modelBuilder.Entity<vw_Sirketler>().HasNoKey();
        modelBuilder.Entity<OzelParametreler>().HasNoKey();
        modelBuilder.Entity<Parametreler>().HasNoKey();
        modelBuilder.Entity<Sayaclar>().HasNoKey();
        modelBuilder.Entity<Belgeler>().HasNoKey();
        modelBuilder.Entity<vw_r_DepoBakiyeSayim>().HasNoKey();
        modelBuilder.Entity<StBakiyesi>().HasNoKey();
        modelBuilder.Entity<FaturaIadeBilgileri>().HasNoKey();
        modelBuilder.Entity<vw_StoklarListesi>().HasNoKey();
        modelBuilder.Entity<FaturaEkKesintiler>().HasNoKey();
        modelBuilder.Entity<BankaSubeler>().HasNoKey();
        modelBuilder.Entity<CariRiskDto>().HasNoKey();
        modelBuilder.Entity<SonStokFiyat>().HasNoKey();
        modelBuilder.Entity<FaturaKdv>().HasNoKey();
        modelBuilder.Entity<vw_Irsaliye>().HasNoKey();
        modelBuilder.Entity<RouteListesi>().HasNoKey();
        modelBuilder.Entity<CekSenetIslemler>().HasNoKey();
        modelBuilder.Entity<CekSenet>().HasNoKey();
        modelBuilder.Entity<LisansYetki>().HasNoKey();
        modelBuilder.Entity<IstisnaKodlari>().HasNoKey();
        modelBuilder.Entity<DonusVeri>().HasNoKey();
        modelBuilder.Entity<FaturaTeslimCariDto>().HasNoKey();
        modelBuilder.Entity<BulkInvoice>().HasNoKey();
        modelBuilder.Entity<BulkInvoiceDetail>().HasNoKey();
        modelBuilder.Entity<vw_Fatura>().HasNoKey();
        modelBuilder.Entity<StokHareketleriExtre>().HasNoKey();
        modelBuilder.Entity<CariHareketleriV2>().HasNoKey();
        modelBuilder.Entity<CustomerListCounter>().HasNoKey();
        modelBuilder.Entity<TlBakiyeSonucu>().HasNoKey();
        modelBuilder.Entity<DovizBakiyeSonucu>().HasNoKey();
        modelBuilder.Entity<Adisyonlar>().HasNoKey();
        modelBuilder.Entity<AdisyonOdemeleri>().HasNoKey();
        modelBuilder.Entity<AdisyonDetay>().HasNoKey();
        modelBuilder.Entity<Cekler>().HasNoKey();
        modelBuilder.Entity<RestaurantAdisyonUst>().HasNoKey();
        modelBuilder.Entity<RestaurantAdisyonKalem>().HasNoKey();
        modelBuilder.Entity<RestaurantAdisyonKasa>().HasNoKey();
        modelBuilder.Entity<RestaurantUrunListesi>().HasNoKey();

        base.OnModelCreating(modelBuilder);
    }

    
}

/// <summary>
/// Both contexts share this extension, which takes the base DbContext and works on any context
/// whose entities derive from Domain.Abstractions.Entity.
/// </summary>
public static class PublisherExtensions
{
    public static async Task DispatchDomainEvents(this IPublisher publisher, DbContext context)
    {
        // This runs after the save, when added and modified entries are Unchanged and deleted ones
        // are detached, so events from entities deleted in that save are not found. The second
        // ToList fixes the list, so a handler that changes the tracker cannot disturb the loop.
        // Example: tracked entities with 2 and 1 events yield 3 events, grouped by entity.
        var entities = context.ChangeTracker
            .Entries<Domain.Abstractions.Entity>()
            .Where(e => e.Entity.DomainEvents.Any())
            .Select(e => e.Entity)
            .ToList();
        var events = entities
            .SelectMany(e => e.DomainEvents)
            .ToList();

        // Cleared before publishing, so a later save on this context, including one made by a
        // handler, does not publish the same events again.
        entities.ForEach(e => e.ClearDomainEvents());

        // Each event is awaited before the next one. If a handler throws, the remaining events are
        // not published and the exception propagates to the SaveChangesAsync caller.
        foreach (var @event in events)
            await publisher.Publish(@event);
    }
}
