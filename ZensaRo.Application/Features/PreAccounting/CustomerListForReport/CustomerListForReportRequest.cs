/*
 * Handles a MediatR request for a paged list of customers, each with its current balance. The
 * handler builds one EF Core query over Cariler and counts the filtered rows. It then clamps the
 * paging input and loads one page ordered by CariKod. For each loaded customer that has an ID, it
 * calls the dbo.CariBakiye SQL function separately to fill Bakiye. It then maps every entity to a
 * CustomerDto and returns the page with its totals. Any exception is turned into a failed Response
 * instead of being thrown.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.PreAccounting.CustomerListForReport
{
    /// <summary>
    /// The handler maps a null PageNumber or PageSize to 1 or 20 and clamps values that are out of
    /// range. Because of this, paging stays within bounds even if the validator has not run.
    /// </summary>
    public class CustomerListForReportRequest : IRequest<Response<CustomerListForReportResponse>>
    {
        /// <summary>
        /// Arama metni. Boşsa tüm cariler döner.
        /// Arama yapılacak alanlar: CariKod, CariIsim.
        /// </summary>
        public string? Search { get; set; }

        /// <summary>
        /// Varsayılan true. false gönderilirse pasif cariler de dahil edilir.
        /// </summary>
        public bool ActiveOnly { get; set; } = true;

        /// <summary>
        /// Sayfa numarası. Varsayılan 1, min 1. Boşsa 1 kabul edilir.
        /// </summary>
        public int? PageNumber { get; set; } = 1;

        /// <summary>
        /// Sayfa boyutu. Varsayılan 20, min 1, max 500. Boşsa 20 kabul edilir.
        /// </summary>
        public int? PageSize { get; set; } = 20;
    }

    /// <summary>
    /// Uses one injected context for both the page query and the per-customer balance queries. A
    /// full page of 500 customers can therefore mean up to 500 extra database round trips.
    /// </summary>
    public class CustomerListForReportRequestHandler : IRequestHandler<CustomerListForReportRequest, Response<CustomerListForReportResponse>>
    {
        private readonly AppDbContext _db;

        public CustomerListForReportRequestHandler(AppDbContext db) => _db = db;

        public async Task<Response<CustomerListForReportResponse>> Handle(CustomerListForReportRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Entities are read without tracking and only mapped afterwards, so assigning
                // Bakiye later never writes back. With EF Core's C# null semantics, Silindi !=
                // true keeps rows whose flag is false or null. Any code containing the literal
                // text "guid" is always excluded, while a null CariKod passes.
                var query = _db.Cariler
                    .AsNoTracking()
                    .Where(c => c.Silindi != true)
                    .Where(c => !(c.CariKod != null && c.CariKod.Contains("guid")));

                // ActiveOnly defaults to true. When it is false, no Durum filter is applied, so
                // rows with a false or null Durum are included too.
                if (request.ActiveOnly)
                {
                    query = query.Where(c => c.Durum == true);
                }

                // Arama varsa CariKod veya CariIsim içinde geçenler
                if (!string.IsNullOrWhiteSpace(request.Search))
                {
                    // The search text is trimmed once. The match is a substring test on either
                    // CariKod or CariIsim, so "12" matches codes such as "120" and "A12".
                    var search = request.Search.Trim();
                    query = query.Where(c =>
                        (c.CariKod != null && c.CariKod.Contains(search))
                        || (c.CariIsim != null && c.CariIsim.Contains(search)));
                }

                // The count and the page both use this same filtered, ordered query, so TotalCount
                // describes exactly the rows that paging walks through.
                var orderedQuery = query.OrderBy(c => c.CariKod);

                // Toplam kayıt sayısı (filtre uygulanmış)
                var totalCount = await orderedQuery.CountAsync(cancellationToken);

                // PageNumber ve PageSize'ı handler'da validate et
                var pageNumber = request.PageNumber ?? 1;
                var pageSize = request.PageSize ?? 20;

                // PageNumber ve PageSize'ı validate et: min 1, PageSize max 500
                pageNumber = pageNumber < 1 ? 1 : pageNumber;
                // Examples of the clamping: a page number of 0 or -3 becomes 1, a page size of 0
                // becomes 1, 750 becomes 500, and 20 stays 20.
                pageSize = Math.Min(Math.Max(1, pageSize), 500);

                // For example, page 3 with size 20 skips 40 rows and takes rows 41 to 60.
                var skip = (pageNumber - 1) * pageSize;
                // The page count rounds up, so 45 rows at 20 per page gives ceil(2.25) = 3, and
                // zero rows gives 0. A page number past the last page is not clamped and simply
                // returns an empty list.
                var totalPages = totalCount == 0 ? 0 : (int)Math.Ceiling(totalCount / (double)pageSize);

                var list = await orderedQuery
                    .Skip(skip)
                    .Take(pageSize)
                    .ToListAsync(cancellationToken);
                
                // Bakiye hesaplama
                foreach (var item in list)
                {
                    // Customers without a CariID keep whatever Bakiye value the entity was loaded
                    // with.
                    if (item.CariID.HasValue)
                    {
                        // The ID is passed as a SqlParameter rather than being written into the
                        // SQL text.
                        var balanceParams = new[] { new Microsoft.Data.SqlClient.SqlParameter("@CariID", item.CariID.Value) };
                        // The scalar function result is aliased as Bakiye and read back through
                        // the Balance property of each returned row.
                        var balanceResult = await _db.CariBakiye
                            .FromSqlRaw("Select dbo.CariBakiye(@CariID) Bakiye", balanceParams)
                            .ToListAsync(cancellationToken);
                        
                        // An empty result and a null function value both produce 0. As a result,
                        // every customer that has an ID ends up with a non-null Bakiye.
                        if (balanceResult.Any() && balanceResult.First().Balance.HasValue)
                        {
                            item.Bakiye = balanceResult.First().Balance!.Value;
                        }
                        else
                        {
                            item.Bakiye = 0;
                        }
                    }
                }
                
                // Mapping runs after the balance loop, so each DTO's Balance carries the value
                // from the function rather than the one loaded with the entity.
                var cariDtos = list.Select(MapToDto).ToList();

                // HasNextPage is false on the last page, past it, and when there are no rows at
                // all. HasPreviousPage is true for any page above 1, including pages past the end.
                var response = new CustomerListForReportResponse
                {
                    Cariler = cariDtos,
                    TotalCount = totalCount,
                    TotalPages = totalPages,
                    PageNumber = pageNumber,
                    PageSize = pageSize,
                    HasNextPage = pageNumber < totalPages,
                    HasPreviousPage = pageNumber > 1
                };

                return Response<CustomerListForReportResponse>.SuccessResult(response);
            }
            catch (Exception ex)
            {
                // Every exception is caught here, including query failures and cancellation. Each
                // one becomes a failed Response whose only error is the fixed prefix followed by
                // the exception message.
                return Response<CustomerListForReportResponse>.Fail(new[] { "Cari listesi alınamadı: " + ex.Message });
            }
        }

        /// <summary>
        /// Copies entity fields onto the DTO by plain property assignment, so null values pass
        /// through unchanged.
        /// </summary>
        private static CustomerDto MapToDto(Domain.Entities.Customer.Cariler x) => new CustomerDto
        {
            CustomerId = x.CariID,
            BranchesId = x.SubelerID,
            Status = x.Durum,
            RegistrationDate = x.KayitTarihi,
            CustomerCode = x.CariKod,
            CustomerName = x.CariIsim,
            Address = x.Adres,
            District = x.Ilce,
            City = x.Il,
            Country = x.Ulke,
            Region = x.Bolge,
            TaxOffice = x.VergiDairesi,
            TaxNumber = x.VergiNumarasi,
            NationalId = x.TCKimlikNo,
            PostalCode = x.PostaKodu,
            IsBuyer = x.Alici,
            IsSeller = x.Satici,
            IsStaff = x.Personel,
            Phone1 = x.Telefon1,
            Phone2 = x.Telefon2,
            Email = x.EMail,
            Fax = x.Faks,
            MobilePhone = x.CepTelefonu,
            Website = x.WebSite,
            GroupCode1Id = x.GrupKodu1ID,
            GroupCode2Id = x.GrupKodu2ID,
            GroupCode3Id = x.GrupKodu3ID,
            GroupCode4Id = x.GrupKodu4ID,
            GroupCode5Id = x.GrupKodu5ID,
            GroupCode6Id = x.GrupKodu6ID,
            AccountType = x.HesapTuru,
            IsLocked = x.Kilitli,
            LockDescription = x.KilitAciklamasi,
            HasCurrency = x.Dovizli,
            CurrencyId = x.DovizID,
            Discount1 = x.Iskonto1,
            MaturityDay = x.VadeGunu,
            ListPrice = x.ListeFiyat,
            Note1 = x.Aciklama1,
            Note2 = x.Aciklama2,
            Note3 = x.Aciklama3,
            Note4 = x.Aciklama4,
            Note5 = x.Aciklama5,
            Note6 = x.Aciklama6,
            WarnOnCreditExceeded = x.KrediAsimindaUyar,
            StopOnCreditExceeded = x.KrediAsimindaDurdur,
            CheckPromissoryRisk = x.CekSenetRiski,
            RiskLimit = x.RiskLimiti,
            WalletType = x.CuzdanTipi,
            WalletSeries = x.CuzdanSeri,
            SerialNumber = x.SeriNo,
            NationalIdNumber = x.NufusTCKimlikNo,
            FatherName = x.BabaAdi,
            MotherName = x.AnaAdi,
            BirthPlace = x.DogumYeri,
            BirthDate = x.DogumTarihi,
            MaritalStatus = x.MedeniHali,
            Nationality = x.Uyrugu,
            Gender = x.Cinsiyeti,
            PopulationDistrict = x.NufusIlce,
            PopulationCity = x.NufusIl,
            NeighborhoodVillage = x.MahalleKoy,
            VolumeNumber = x.CiltNo,
            FamilyOrderNumber = x.AileSiraNo,
            PopulationOffice = x.NufusDairesi,
            IssuanceReason = x.VerilisNedeni,
            RegistrationDateDb = x.KayitYapanTarihDB,
            RegisteredByUser = x.KayitYapanKullanici,
            UpdateDate = x.DuzenlemeTarihi,
            UpdatedByUser = x.DuzenlemeYapanKullanici,
            IsDeleted = x.Silindi,
            DeletedByUser = x.SilenKullanici,
            DeletionDate = x.SilinenTarih,
            ParentCustomerId = x.AnaCariID,
            DistributionCustomerId = x.DagitimCariID,
            DeliveryCustomerId = x.TeslimCariID,
            IsServiceStaff = x.ServisPersoneli,
            Username = x.KullaniciAdi,
            RiskDescription = x.RiskAciklama,
            CustomerFirstName = x.CariAdi,
            CustomerLastName = x.CariSoyadi,
            IsLawyer = x.Avukat,
            DefaultInvoiceType = x.VarsayilanFaturaTuru,
            CountryCode = x.UlkeKodu,
            InvoiceType = x.FaturaTipi,
            DispatchType = x.GonderimTipi,
            Mailbox = x.MailKutusu,
            CompanyType = x.FirmaTuru,
            EInvoiceMailbox = x.EIrsaliyeMailKutusu,
            IsEInvoiceUser = x.EIrsaliyeKullanicisi,
            WarningMessage = x.UyariMesaji,
            Debit = x.Borc,
            Credit = x.Alacak,
            Balance = x.Bakiye,
            Currency = x.ParaBirimi,
            ForeignCurrencyDebit = x.DovizBorc,
            ForeignCurrencyCredit = x.DovizAlacak,
            ForeignCurrencyBalance = x.DovizBakiye,
            ForeignCurrencyType = x.DovizParaBirimi,
            ExchangeType = x.DovizCinsi,
            GroupCode1 = x.GrupKodu1,
            GroupCode2 = x.GrupKodu2,
            GroupCode3 = x.GrupKodu3,
            GroupCode4 = x.GrupKodu4,
            GroupCode5 = x.GrupKodu5,
            GroupCode6 = x.GrupKodu6,
        };
    }
}
