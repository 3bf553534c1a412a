/*
 * Extends the generic repository for Sehirler with reference lookups such as counties, companies,
 * licences and group codes. It also reads Parameters by name, module or user and saves settings
 * and e-document series, where both save members report their result as a bool.
 */
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Entities.General;
using ZensaRo.Domain.Entities.Settings;
using ZensaRo.Domain.Interfaces;
using Belgeler = ZensaRo.Application.Models.General.Entity.Belgeler;


namespace ZensaRo.Domain.Repositories
{
    public interface IGeneralRepository : IGenericRepository<Sehirler>
    {

        Task<List<vw_Ilceler>> GetByCountyIdAsync(string IlceIsim);

        Task<List<vw_Sirketler>> GetByCompanyIdAsync();

        Task<List<OzelParametreler>> GetSpecialParameters();

        Task<List<Parametreler>> GetByParameterAsync(string ParameterName, string Module);

        Task<List<Belgeler>> GetByBelgelerAsync(int ID, string Module);
        /// <summary>
        /// The many-id form of GetByBelgelerAsync: it takes any IEnumerable&lt;int&gt; for one
        /// Module in a single call.
        /// </summary>
        Task<List<Belgeler>> GetByBelgelerBatchAsync(IEnumerable<int> ids, string Module);

        Task<List<LisansYetki>> GetByModuleLicence();

        Task<List<Parametreler>> GetByAllParameterAsync();

        Task<List<GrupKodlari>> GetGroupsCodes(string Filter);


        Task<List<Parametreler>> GetByParameterAsyncFilterParameterName(string ParameterName);

        Task<List<Parametreler>> GetByParameterAsyncFilterParameterNameUser(string ParameterName, string KullaniciAdi);

        Task<bool> ProcessedAllSettings(AllSettingsDto allSettingsDto, string UserName);

        Task<bool> SaveEDocumentSeriesAsync(string eInvoiceSeries,string eArchiveSeries,string eDispatchSeries);
    }

}
