/*
 * Answers a MediatR request for one page of a customer's account transactions. Handle checks two
 * permission flags and copies the request's filter values into a CustomerListFilter. It passes
 * that filter to the customer repository, which returns the page rows and the page totals. When
 * rows come back, it runs the stored procedure p_CariBakiyeGetir and fills each row's Bakiye by
 * walking back from the TL balance. The rows are then mapped field by field into
 * CustomerTransactionV2Dto objects and wrapped with the paging figures in a Response.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Customer.GetCustomerList;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using System.Data;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionList
{
    /// <summary>
    /// Payload returned on success. This handler always sets Cariler to null. The paging and total
    /// figures are copied from the repository result, or defaulted when that result is null.
    /// </summary>
    public class GetCustomerTransactionListResponse
    {
        public List<CustomerTransactionV2Dto> CustomerTransactionDto { get; set; }
        public List<CustomerDto> Cariler { get; set; }
        public int TotalPages { get; set; }
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        public decimal TotalBalance { get; set; }
        public int TotalTransactionCount { get; set; }
    }

    public class GetCustomerTransactionListRequestHandler : IRequestHandler<GetCustomerTransactionListRequest, Response<GetCustomerTransactionListResponse>>
    {
        /// <summary>
        /// Used only to run p_CariBakiyeGetir, which supplies the starting value of the
        /// running-balance column.
        /// </summary>
        IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;
        /// <summary>
        /// Supplies the paged transaction rows together with the page count, total count and debit,
        /// credit and balance totals.
        /// </summary>
        ICustomerRepository _customerRepository;
        IHttpContextAccessor _contextAccessor;

        public GetCustomerTransactionListRequestHandler(IStoredProcedureRepository storedProcedureRepository,
             UserPermissionService permission,
            ICustomerRepository customerRepository, IHttpContextAccessor contextAccessor)
        {
            _contextAccessor = contextAccessor;
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
            _customerRepository = customerRepository;
        }
        /// <summary>
        /// Steps run in a fixed order: permission checks, filter building, the opening-type check,
        /// the paged query, the running balance, mapping, then copying the totals. Each step uses
        /// the output of the one before it, so the order cannot change without changing the result.
        /// </summary>
        public async Task<Response<GetCustomerTransactionListResponse>> Handle(GetCustomerTransactionListRequest request, CancellationToken cancellationToken)
        {
            // The try also wraps the permission checks, so a ForbiddenException thrown below does
            // not propagate. It reaches the catch and comes back as a failed Response.
            try
            {
                // Both the Cari flag and the CariHareketGor flag must be set. If either is
                // missing, the handler stops before any repository or stored procedure call.
                if (!_permission.UserPermissions.Cari)
                {
                    throw new ForbiddenException();
                }

                if (!_permission.UserPermissions.CariHareketGor)
                {
                    throw new ForbiddenException();
                }

                // Every filter value is copied one for one from the request, and Kullanici is the
                // signed-in user. The repository receives this object, not the request itself.
                CustomerListFilter filter = new()
                {
                    CustomerListOpeningType= request.CustomerListOpeningType,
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
                    StartDate = request.StartDate,
                    EndDate = request.EndDate,
                    MinBalance = request.MinBalance,
                    MaxBalance = request.MaxBalance,
                    StatusList = request.StatusList,
                    IsAlici = request.IsAlici,
                    IsSatici = request.IsSatici,
                    IsPersonel = request.IsPersonel,
                    CustomerName = request.CustomerName,
                    ExcludeZeroBalance = request.ExcludeZeroBalance,
                    SortColumn = request.SortColumn,
                    isAscDsc = request.isAscDsc,
                    Kullanici = _contextAccessor.HttpContext?.User?.GetUserName()
                };

                // Only the CariHareketListesi opening type is served. Any other value, including
                // null, goes to the else branch and returns a failure message without querying.
                if (request.CustomerListOpeningType == Domain.Enum.CustomerListOpeningType.CariHareketListesi)
                {
                    if (!string.IsNullOrEmpty(request.SortColumn))
                    {
                        request.SortColumn = "Tarih";
                        request.isAscDsc = "DESC";
                    }
                    // PageNumber and PageSize are nullable. If either is null, .Value throws, and
                    // the catch turns that into a failed Response.
                    var result = await _customerRepository.GetCustomerTransactionOptinalFilterAsync(filter, request.PageNumber.Value, request.PageSize.Value);

                    // The balance lookup runs only when the page has at least one row. An empty or
                    // null page skips the stored procedure and keeps whatever the repository
                    // returned.
                    if (result?.CustomerTransactionDto?.Any() == true)
                    {
                        // The request's CustomerID is passed as the CariID parameter. Each
                        // returned row carries a ParaBirimi and a Bakiye, and only the row whose
                        // ParaBirimi is "TL" is read below.
                        var cariBakiyeResponse = await _storedProcedureRepository.ExecuteQueryAsync<CariBakiyeProcedure>("p_CariBakiyeGetir", new Dictionary<string, object>() { { "CariID", request.CustomerID } });
                        // If the procedure returns no rows, the loop is skipped. Each transaction
                        // then keeps the Bakiye value the repository put on it.
                        if (cariBakiyeResponse != null && cariBakiyeResponse.Data?.Any() == true)
                        {
                            // Each row's balance is derived from the row before it, so the rows
                            // must be processed in order from index 0. Each later row is treated
                            // as the balance standing before the previous row's movement.
                            for (int i = 0; i < result.CustomerTransactionDto.Count; i++)
                            {
                                if (i == 0)
                                {
                                    // The first row takes the TL balance as it stands. If there is
                                    // no TL entry, or its Bakiye is null, the value falls back to
                                    // 0.
                                    var value = cariBakiyeResponse.Data.FirstOrDefault(z => z.ParaBirimi == "TL")?.Bakiye ?? 0;
                                    result.CustomerTransactionDto[i].Bakiye = value;
                                }
                                else
                                {
                                    // The previous row is read after it has already been filled by
                                    // this loop, so the result carries forward one row at a time.
                                    var previousTransaction = result.CustomerTransactionDto[i - 1];
                                    var previousBalance = previousTransaction.Bakiye ?? 0;
                                    var debit = previousTransaction.Borc ?? 0;
                                    var credit = previousTransaction.Alacak ?? 0;
                                    // Borc minus Alacak is the previous row's net movement, and it
                                    // is undone here. For example, if row 0 has Bakiye 1000, Borc
                                    // 300 and Alacak 100, row 1 gets 1000 - (300 - 100) = 800. A
                                    // null Bakiye, Borc or Alacak counts as 0.
                                    result.CustomerTransactionDto[i].Bakiye = previousBalance - (debit - credit);
                                }
                            }
                        }
                    }

                    // Maps each row one field at a time onto the English-named DTO. Balance takes
                    // the Bakiye value set above. If the result or its list is null, the DTO gets
                    // an empty list, never null.
                    var dto = new GetCustomerTransactionListResponse
                    {
                        Cariler = null,
                        CustomerTransactionDto = result?.CustomerTransactionDto?.Select(x => new CustomerTransactionV2Dto
                        {
                            TransactionID = x.CariHareketleriID,
                            BranchID = x.SubeID,
                            CustomerID = x.CariID,
                            Date = x.Tarih,
                            DueDate = x.VadeTarihi,
                            ReceiptNumber = x.FisNo,
                            TransactionType = x.HareketTipi,
                            DebitCredit = x.BA,
                            Debit = x.Borc,
                            Credit = x.Alacak,
                            Balance = x.Bakiye,
                            ForeignCurrencyDebit = x.DovizBorc,
                            ForeignCurrencyCredit = x.DovizAlacak,
                            ExchangeRate = x.Kur,
                            CurrencyID = x.DovizID,
                            Description = x.Aciklama,
                            RestaurantDescription = x.RestaurantAciklama,
                            CreatedDate = x.KayitTarihi,
                            CreatedBy = x.KayitYapanKullanici,
                            UpdatedDate = x.DuzenlemeTarihi,
                            UpdatedBy = x.DuzenlemeYapanKullanici,
                            IsDeleted = x.Silindi,
                            ParentID = x.UstID,
                            Connection = x.Baglanti,
                            GuidID = x.GuidID,
                            ReferenceNumber = x.RefNo,
                            Type = x.Tip,
                            Status = x.Durum,
                            CustomerRegistrationDate = x.CariKayitTarihi,
                            CustomerCode = x.CariKod,
                            CustomerName = x.CariIsim,
                            Address = x.Adres,
                            District = x.Ilce,
                            City = x.Il,
                            Country = x.Ulke,
                            Region = x.Bolge,
                            TaxOffice = x.VergiDairesi,
                            TaxNumber = x.VergiNumarasi,
                            NationalID = x.TCKimlikNo,
                            PostalCode = x.PostaKodu,
                            IsBuyer = x.Alici,
                            IsSeller = x.Satici,
                            IsPersonnel = x.Personel,
                            GroupCode1 = x.GrupKodu1,
                            GroupCode2 = x.GrupKodu2,
                            GroupCode3 = x.GrupKodu3,
                            GroupCode4 = x.GrupKodu4,
                            GroupCode5 = x.GrupKodu5,
                            GroupCode6 = x.GrupKodu6,
                            CurrencyName = x.DovizCinsi,
                            Phone1 = x.Telefon1,
                            Phone2 = x.Telefon2,
                            Email = x.EMail,
                            Fax = x.Faks,
                            MobilePhone = x.CepTelefonu,
                            Website = x.WebSite,
                            AccountType = x.HesapTuru,
                            IsLocked = x.Kilitli,
                            LockDescription = x.KilitAciklamasi,
                            Discount1 = x.Iskonto1,
                            MaturityDay = x.VadeGunu,
                            ListPrice = x.ListeFiyat,
                            Description1 = x.Aciklama1,
                            Description2 = x.Aciklama2,
                            Description3 = x.Aciklama3,
                            Description4 = x.Aciklama4,
                            Description5 = x.Aciklama5,
                            Description6 = x.Aciklama6,
                            MainCustomerCode = x.AnaCariKod,
                            MainCustomerName = x.AnaCariIsim,
                            DistributionCustomerCode = x.DagitimCariKod,
                            DistributionCustomerName = x.DagitimCariIsim,
                            MainCustomerID = x.AnaCariID,
                            DistributionCustomerID = x.DagitimCariID,
                            GroupCode1ID = x.GrupKodu1ID,
                            GroupCode2ID = x.GrupKodu2ID,
                            GroupCode3ID = x.GrupKodu3ID,
                            GroupCode4ID = x.GrupKodu4ID,
                            GroupCode5ID = x.GrupKodu5ID,
                            GroupCode6ID = x.GrupKodu6ID,
                            WarnIfCreditExceeded = x.KrediAsimindaUyar,
                            IsChequeBondRisk = x.CekSenetRiski,
                            RiskLimit = x.RiskLimiti,
                            WalletType = x.CuzdanTipi,
                            WalletSerial = x.CuzdanSeri,
                            SerialNumber = x.SeriNo,
                            IdentityNumber = x.NufusTCKimlikNo,
                            FatherName = x.BabaAdi,
                            MotherName = x.AnaAdi,
                            BirthPlace = x.DogumYeri,
                            BirthDate = x.DogumTarihi,
                            MaritalStatus = x.MedeniHali,
                            Nationality = x.Uyrugu,
                            Gender = x.Cinsiyeti,
                            RegistryDistrict = x.NufusIlce,
                            RegistryCity = x.NufusIl,
                            NeighborhoodVillage = x.MahalleKoy,
                            VolumeNumber = x.CiltNo,
                            FamilyOrderNumber = x.AileSiraNo,
                            RegistryOffice = x.NufusDairesi,
                            IssueReason = x.VerilisNedeni,
                            ProcessInCurrencyTransaction = x.DovizHareketineIsle,
                            GroupCode = x.GrupKod,
                            GroupName = x.GrupIsim,
                            GibDocument = x.GibBelge,
                            GibDocumentNumber = x.GibBelgeNo,
                            GibDocumentType = x.GibBelgeTipi,
                            GibDocumentCategory = x.GibBelgeTuru,
                            ETTN = x.ETTN
                        }).ToList() ?? new List<CustomerTransactionV2Dto>()
                    };

                    // If result is null, the counts and totals become zero, and the page number
                    // and size fall back to the request's values. The casts cannot fail here,
                    // because .Value on the same properties already succeeded before the query.
                    dto.TotalPages = result?.TotalPages ?? 0;
                    dto.TotalCount = result?.TotalCount ?? 0;
                    dto.PageNumber = result?.PageNumber ?? (int)request.PageNumber;
                    dto.PageSize = result?.PageSize ?? (int)request.PageSize;
                    dto.TotalDebit = result?.TotalDebit ?? decimal.Zero;
                    dto.TotalCredit = result?.TotalCredit ?? decimal.Zero;
                    dto.TotalBalance = result?.TotalBalance ?? decimal.Zero;
                    dto.TotalTransactionCount = result?.TotalTransactionCount ?? 0;
                    return Response<GetCustomerTransactionListResponse>.SuccessResult(dto);

                }
                else
                {
                    return Response<GetCustomerTransactionListResponse>.Fail("Geçersiz müşteri listeleme türü.");
                }
            }
            catch (Exception ex)
            {
                // Every exception, including ForbiddenException, becomes a failed Response that
                // carries only its message. Callers therefore cannot tell a permission failure
                // from a data failure by the exception type.
                return Response<GetCustomerTransactionListResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
