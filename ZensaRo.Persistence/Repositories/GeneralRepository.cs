/*
 * Reads reference rows through raw SQL on two EF Core contexts: the company list comes from
 * _flapDbContext and every other query from _appDbContext. Each method builds SqlParameter
 * objects, passes them with fixed SQL text to FromSqlRaw on a DbSet, and collects the rows with
 * ToListAsync. No filter, empty result or error is handled specially; an empty match gives an
 * empty list. The batch document lookup removes duplicate ids and gives each one its own numbered
 * placeholder, so the IN list stays parameterised. Both context fields must be set before any
 * method runs, or the first query on a null field throws.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Entities.General;
using Belgeler = ZensaRo.Application.Models.General.Entity.Belgeler;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Persistence.Repositories
{
    public partial class GeneralRepository : GenericRepository<Sehirler>, IGeneralRepository
    {
        /// <summary>
        /// Serves every query except the company list, including the license query, whose SQL names
        /// its own database.
        /// </summary>
        private AppDbContext _appDbContext;
        /// <summary>
        /// Used only by GetByCompanyIdAsync.
        /// </summary>
        private FlapDbContext _flapDbContext;

        /// <summary>
        /// Another part of the class names the company context dB.
        /// </summary>
        private AppDbContext dB => _appDbContext;

        public GeneralRepository(AppDbContext appDbContext, FlapDbContext flapDbContext) : base(appDbContext)
        {
            _appDbContext = appDbContext;
            _flapDbContext = flapDbContext;
        }

        // İlçe
        public async Task<List<vw_Ilceler>> GetByCountyIdAsync(string IlceIsim)
        {
            // SqlParameter nesnesi oluşturun
            var param = new SqlParameter("@IlceIsim", IlceIsim);
            // SQL sorgusunu çalıştırın
            return await _appDbContext.vw_Ilceler.FromSqlRaw("Select * From vw_Ilceler Where IlceIsim = @IlceIsim", param).ToListAsync();
        }
        // Oranizeler
        public async Task<List<vw_Sirketler>> GetByCompanyIdAsync()
        {            
            // Has no WHERE clause, so every row of the view is returned.
            return await _flapDbContext.vw_Sirketler.FromSqlRaw("Select * From vw_Sirketler ").ToListAsync();
        }
        // Ozel Parametreleri
        public async Task<List<OzelParametreler>> GetSpecialParameters()
        {           
            // NOLOCK reads without waiting on row locks, so rows still being changed by open
            // transactions can appear.
            return await _appDbContext.OzelParametreler.FromSqlRaw("Select * From OzelParametreler WITH (NOLOCK) ").ToListAsync();
        }
        // Parametreler
        public async Task<List<Parametreler>> GetByParameterAsync(string ParameterName, string Module)
        {
            // The values travel as named parameters rather than being spliced into the SQL, and a
            // row must match both name and module.
            var param = new SqlParameter[]
            {
                new SqlParameter("@ParametreAdi",ParameterName),
                new SqlParameter("@Modul",Module),
            };
            
            // SQL sorgusunu çalıştırın
            return await _appDbContext.Parametreler.FromSqlRaw("Select * From Parametreler Where ParametreAdi = @ParametreAdi and Modul = @Modul ", param).ToListAsync();
        }
        // Belgeler
        public async Task<List<Belgeler>> GetByBelgelerAsync(int ID, string Module)
        {
            // A list is returned even though ID is matched, and a missing ID gives an empty list.
            var param = new SqlParameter[]
            {
                new SqlParameter("@ID", ID),
                new SqlParameter("@Modul",Module),
            };

            // SQL sorgusunu çalıştırın
            return await _appDbContext.Belgeler.FromSqlRaw("Select * From Belgeler Where ID = @ID and Modul = @Modul ", param).ToListAsync();
            
        }

        public async Task<List<Belgeler>> GetByBelgelerBatchAsync(
            IEnumerable<int> ids, string Module)
        {
            // A null sequence becomes an empty list, and duplicates are dropped so each id gets
            // one placeholder; for example {7, 3, 7} becomes [7, 3].
            var distinctIds = ids?.Distinct().ToList() ?? new List<int>();
            // Returning early avoids building "IN ()", which SQL Server rejects as a syntax error.
            if (distinctIds.Count == 0)
            {
                return new List<Belgeler>();
            }

            // @Modul can sit anywhere in the array because SqlParameter objects bind by name, not
            // by position.
            var idParams = new List<SqlParameter>
            {
                new SqlParameter("@Modul", Module)
            };

            for (int i = 0; i < distinctIds.Count; i++)
            {
                // Names follow the list index, so [7, 3] gives @id0=7 and @id1=3.
                idParams.Add(new SqlParameter($"@id{i}", distinctIds[i]));
            }

            // Must use the same indexes as the loop above; for [7, 3] it yields "@id0,@id1".
            var paramPlaceholders = string.Join(",", distinctIds.Select((_, i) => $"@id{i}"));
            // Only placeholder names are interpolated here, never the id values themselves.
            var sql = $"SELECT * FROM Belgeler WITH (NOLOCK) WHERE ID IN ({paramPlaceholders}) AND Modul = @Modul";

            return await _appDbContext.Belgeler
                .FromSqlRaw(sql, idParams.ToArray())
                .ToListAsync();
        }
        // Modül Lisans
        public async Task<List<LisansYetki>> GetByModuleLicence()
        {
            // The value is always "Y", so only rows whose Deger2 equals Y come back.
            var param = new SqlParameter[]
            {
                new SqlParameter("@Deger2","Y"),
            };

            // SQL sorgusunu çalıştırın
            return await _appDbContext.LisansYetki.FromSqlRaw("select * from FLAP..Lisans(NOLOCK) Where Deger2 = @Deger2 ", param).ToListAsync();

        }
        // Tip Parametreleri
        public async Task<List<Parametreler>> GetByAllParameterAsync()
        {
            // SQL sorgusunu çalıştırın
            return await _appDbContext.Parametreler.FromSqlRaw("Select * From Parametreler ").ToListAsync();
        }

        // Grup Kodları
        public async Task<List<GrupKodlari>> GetGroupsCodes(string Filter)
        {
            // Tur must equal Filter exactly, since no wildcard matching is done.
            var param = new SqlParameter[]
            {
                new SqlParameter("@Tur",Filter)
            };

            // SQL sorgusunu çalıştırın
            return await _appDbContext.GrupKodlari.FromSqlRaw("Select * from GrupKodlari G(NOLOCK) where Tur=@Tur ", param).ToListAsync();

        }

        /// <summary>
        /// Module is not filtered, so a name used in several modules returns one row per module.
        /// </summary>
        public async Task<List<Parametreler>> GetByParameterAsyncFilterParameterName(string ParameterName)
        {
            var param = new SqlParameter[]
            {
                new SqlParameter("@ParametreAdi",ParameterName),
            };
          
            // SQL sorgusunu çalıştırın
            return await _appDbContext.Parametreler.FromSqlRaw("Select * From Parametreler Where ParametreAdi = @ParametreAdi ", param).ToListAsync();
        }

        /// <summary>
        /// Matches name and user across all modules.
        /// </summary>
        public async Task<List<Parametreler>> GetByParameterAsyncFilterParameterNameUser(string ParameterName, string KullaniciAdi)
        {
            var param = new SqlParameter[]
            {
                new SqlParameter("@ParametreAdi",ParameterName),
                new SqlParameter("@KullaniciAdi", KullaniciAdi),
            };

            // SQL sorgusunu çalıştırın
            return await _appDbContext.Parametreler.FromSqlRaw("Select * From Parametreler Where ParametreAdi = @ParametreAdi and KullaniciAdi = @KullaniciAdi  ", param).ToListAsync();
        }
      
    }
}
