/*
 * Returns a paged list of customers. The handler checks two permission flags, copies the request's
 * filter and sort fields into a CustomerListFilter, and asks the customer repository for one page.
 * Only two CustomerListOpeningType values are served, and any other value gets a failure response.
 * After the repository call, the handler computes total pages from the repository's total count
 * and the page size, maps each row to CustomerDto, and returns the rows with the paging numbers.
 * Exceptions, including permission failures and a null page number or size, are caught and
 * returned as failure responses.
 */
using ZensaRo.Domain.Enum;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using FluentValidation;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Customer.GetCustomerList
{
    /// <summary>
    /// Holds the filter, sort and paging input. Every field except CustomerListOpeningType is
    /// optional and is copied as given into CustomerListFilter; paging is the exception and goes to
    /// the repository separately.
    /// </summary>
    public class GetCustomerListRequest : IRequest<Response<GetCustomerListResponse>>
    {




        /// <summary>
        /// Selects the listing mode. The handler serves only EtkinlestirilmisSecime and
        /// MusteriListesi.
        /// </summary>
        [Required]
        public required CustomerListOpeningType CustomerListOpeningType { get; set; }

        /// <summary>
        /// Non-nullable, so an omitted value reaches the filter as 0 rather than null; the same
        /// holds for CustomerID2.
        /// </summary>
        public int CustomerID { get; set; }
        public int CustomerID2 { get; set; }
        /// <summary>
        /// Nullable group code filters are copied unchanged, so an unset value reaches the filter
        /// as null.
        /// </summary>
        public int? GroupCode1ID { get; set; }
        public int? GroupCode2ID { get; set; }
        public int? GroupCode3ID { get; set; }
        public int? GroupCode4ID { get; set; }
        public int? GroupCode5ID { get; set; }
        public int? GroupCode6ID { get; set; }

        /// <summary>
        /// The balance filters, BalanceType through MaxBalance, are copied into the filter as
        /// given; nothing here checks that MinBalance is not greater than MaxBalance.
        /// </summary>
        public string? BalanceType { get; set; }
        public string? CurrencyCode { get; set; }
        public DateTime? BalanceDate { get; set; }

        public decimal? MinBalance { get; set; }
        public decimal? MaxBalance { get; set; }

        public List<bool>? StatusList { get; set; }

        public bool? IsAlici { get; set; }
        public bool? IsSatici { get; set; }
        public bool? IsPersonel { get; set; }
        public string? CustomerName { get; set; }
        public bool? ExcludeZeroBalance { get; set; }

        public string? SortColumn { get; set; }
        /// <summary>
        /// Defaults to DESC when the caller omits it and is passed to the filter as given.
        /// </summary>
        public string isAscDsc { get; set; } = "DESC";

        /// <summary>
        /// Defaults to 1. An explicit null makes PageNumber!.Value throw in the handler, and the
        /// catch turns that into a failure response. A value of 0 goes to the repository as 0 but
        /// is reported back as page 1.
        /// </summary>
        [SwaggerSchema(Description = "Sayfa Numarası", Nullable = true)]
        public int? PageNumber { get; set; } = 1;

        /// <summary>
        /// Defaults to 10. An explicit null fails the same way as a null page number. The value is
        /// sent to the repository and also serves as the divisor for total pages.
        /// </summary>
        [SwaggerSchema(Description = "Sayfa Boyutu", Nullable = true)]
        public int? PageSize { get; set; } = 10;

    }
    /// <summary>
    /// Serves the customer list through ICustomerRepository and works out the paging figures itself
    /// from the repository's total count.
    /// </summary>
    public class GetCustomerListRequestHandler : IRequestHandler<GetCustomerListRequest, Response<GetCustomerListResponse>>
    {

        private readonly UserPermissionService _permission;
        private readonly ICustomerRepository _customerRepository;




        public GetCustomerListRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, ICustomerRepository customerRepository)
        {
            _permission = permission;
            _customerRepository = customerRepository;
        }

        /// <summary>
        /// Runs in a fixed order: permission checks, filter building, mode check, repository call,
        /// paging math, and row mapping.
        /// </summary>
        public async Task<Response<GetCustomerListResponse>> Handle(GetCustomerListRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Cari and CariKartGor must both be true. The ForbiddenException lands in the
                // catch below and becomes a failed response carrying the exception message.
                if (!_permission.UserPermissions.Cari)
                {
                    throw new ForbiddenException();

                }

                // Reached only when Cari is true, so a user who lacks both flags fails on the
                // first check.
                if (!_permission.UserPermissions.CariKartGor)
                {
                    throw new ForbiddenException();

                }




                // Copies every filter and sort field from the request. Page number and size are
                // not part of the filter and go to the repository as separate arguments.
                var customerStoredProc = new CustomerListFilter
                {
                    CustomerListOpeningType = request.CustomerListOpeningType,
                    CustomerID = request.CustomerID,
                    CustomerID2 = request.CustomerID2,
                    GroupCode1ID = request.GroupCode1ID,
                    GroupCode2ID = request.GroupCode2ID,
                    GroupCode3ID = request.GroupCode3ID,
                    GroupCode4ID = request.GroupCode4ID,
                    GroupCode5ID = request.GroupCode5ID,
                    GroupCode6ID = request.GroupCode6ID,
                    BalanceType = request.BalanceType,
                    CurrencyCode = request.CurrencyCode,
                    BalanceDate = request.BalanceDate,
                    MinBalance = request.MinBalance,
                    MaxBalance = request.MaxBalance,
                    StatusList = request.StatusList,
                    IsAlici = request.IsAlici,
                    IsSatici = request.IsSatici,
                    IsPersonel = request.IsPersonel,
                    CustomerName = request.CustomerName,
                    ExcludeZeroBalance = request.ExcludeZeroBalance,
                    SortColumn = request.SortColumn,
                    isAscDsc = request.isAscDsc
                };

                     // Only these two modes reach the repository. Any other mode skips the call
                     // and falls through to the failure at the end of the try block.
                     if(request.CustomerListOpeningType == CustomerListOpeningType.EtkinlestirilmisSecime || request.CustomerListOpeningType == CustomerListOpeningType.MusteriListesi)
                {


                    // PageNumber!.Value and PageSize!.Value throw InvalidOperationException when
                    // the caller sent null, so a null never reaches the repository call.
                    var result = await _customerRepository.GetCustomerListAsync(
                      customerStoredProc, request.PageNumber!.Value, request.PageSize!.Value);

                    var queryable = result.Cariler.AsQueryable();


                    // Turns a page number of 0 into 1 for the reported page only; the repository
                    // has already received the raw value.
                    var page = request.PageNumber.Value == 0 ? 1 : request.PageNumber.Value;
                    var size = request.PageSize.Value;

                    // Total pages is 1 whenever TotalCount is 0 or 1. Otherwise it is the ceiling
                    // of TotalCount divided by size: 25 rows at size 10 gives 2.5, rounded up to
                    // 3, and 20 rows gives exactly 2.
                    int totalPages = (result.TotalCount <= 1) ? 1 : (int)Math.Ceiling((double)result.TotalCount / size);
                    // The computed paging values are written back onto the repository result, and
                    // the response below reads them from there.
                    result.TotalPages = totalPages;
                    result.PageNumber = page;
                    result.PageSize = size;

                    // Materializes the page's rows once, before they are mapped.
                    var taskResults = queryable.ToList();
                    // The inner SuccessResult builds a response, and its Data is passed to the
                    // outer SuccessResult, so the caller gets one success response around the same
                    // payload. Each row is mapped field by field. Password is always null, so no
                    // password from the row is returned, and CustomerTransactionDto is left null
                    // on this path.
                    return Response<GetCustomerListResponse>.SuccessResult(Response<GetCustomerListResponse>.SuccessResult(
                   new GetCustomerListResponse
                   {

                       Cariler = taskResults.Select(x => new CustomerDto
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
                            Password = null,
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
                            CustomerPaymentNote = x.CariOdemeNotu,
                            PaymentAmount = x.OdemeTutari,
                            CustomerPaymentDate = x.CariOdemeTarihi,
                            PaymentNoteRecordedBy = x.OdemeNotunuKayitYapan,
                            PaymentNoteRecordDate = x.OdemeNotuKayitTarihi,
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
                       }).ToList(),

                       CustomerTransactionDto = null,


                       TotalPages = result.TotalPages,
                       TotalCount = result.TotalCount,
                       PageNumber = result.PageNumber,
                       PageSize = result.PageSize
                   }).Data);
                }

             
                
                // Reached only for opening types other than the two handled above.
                return Response<GetCustomerListResponse>.Fail("Geçersiz müşteri listeleme türü.");

            }
            catch (Exception ex)
            {
                // Catches permission failures, null paging values and repository errors alike, and
                // adds the exception message after a fixed prefix.
                return Response<GetCustomerListResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
            }
        }

    
    }

    /// <summary>
    /// Declares no rules, so every request passes this validator, including one with null paging
    /// values.
    /// </summary>
    public class GetCustomerListRequestValidator : AbstractValidator<GetCustomerListRequest>
    {
        public GetCustomerListRequestValidator()
        {

        }
    }

    /// <summary>
    /// Payload for one page. Cariler holds the mapped rows, and the four integers describe paging
    /// as the handler computed it.
    /// </summary>
    public class GetCustomerListResponse
    {

    

        /// <summary>
        /// The handler always sets this to null.
        /// </summary>
        public List<CustomerTransactionV2Dto> CustomerTransactionDto { get; set; }

        /// <summary>
        /// Holds one CustomerDto for each row the repository returned for the requested page.
        /// </summary>
        public List<CustomerDto> Cariler { get; set; }


        /// <summary>
        /// TotalPages and PageNumber come from the handler's own calculation, while TotalCount is
        /// the repository's count as returned.
        /// </summary>
        public int TotalPages { get; set; }
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
