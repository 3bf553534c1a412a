/*
 * Repository for Kullanici over FlapDbContext. All of its behaviour is inherited from
 * GenericRepository<Kullanici>, and it adds only the IKullaniciRepository contract.
 */
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;
using ZensaRo.Persistence;

namespace ZensaRo.Persistence.Repositories.Flap
{
    public class KullaniciRepository :
        GenericRepository<Kullanici>,
        IKullaniciRepository
    {
        public KullaniciRepository(FlapDbContext dbContext) : base(dbContext)
        {
        }
    }
}
