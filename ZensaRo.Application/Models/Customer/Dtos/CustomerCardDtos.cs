/*
 * Property bags for the customer card and its sub-records (bank accounts, notes, staff, products,
 * guarantors, payment notes, documents, private fields), balances and detail lines, as the
 * Customer handlers fill them from the Cari* entities and as CreateCustomer reads them.
 */
namespace ZensaRo.Application.Models.Customer.Dtos
{
    /// <summary>
    /// CustomerV2Dto plus the payment-note, balance and group-code text columns of the list views.
    /// </summary>
    public class CustomerDto : CustomerV2Dto
    {
        /// <summary>
        /// A list row carries one payment note inline as five flat columns. CustomerPaymentNoteDto
        /// is different: it is a row of its own with its own Id and IsDeleted flag.
        /// </summary>
        public string CustomerPaymentNote { get; set; }
        public decimal? PaymentAmount { get; set; }
        public DateTime? CustomerPaymentDate { get; set; }
        public string PaymentNoteRecordedBy { get; set; }
        public DateTime? PaymentNoteRecordDate { get; set; }
        /// <summary>
        /// Debit, Credit and Balance sit beside a foreign-currency trio that goes with
        /// ForeignCurrencyType. All are nullable, and none is derived from another here.
        /// </summary>
        public decimal? Debit { get; set; }
        public decimal? Credit { get; set; }
        public decimal? Balance { get; set; }
        public string Currency { get; set; }
        public decimal? ForeignCurrencyDebit { get; set; }
        public decimal? ForeignCurrencyCredit { get; set; }
        public decimal? ForeignCurrencyBalance { get; set; }
        public string ForeignCurrencyType { get; set; }
        public string ExchangeType { get; set; }
        /// <summary>
        /// GroupCode1 to GroupCode6 are text, the same six slots CustomerGeneralInformationDto has.
        /// </summary>
        public string GroupCode1 { get; set; }
        public string GroupCode2 { get; set; }
        public string GroupCode3 { get; set; }
        public string GroupCode4 { get; set; }
        public string GroupCode5 { get; set; }
        public string GroupCode6 { get; set; }
    }

    /// <summary>
    /// Every value is nullable except DiscountedAmount and DiscountAmount. Those two are plain
    /// decimals and read as 0 when never set.
    /// </summary>
    public class CustomerDetailDto
    {
        public int? ParentId { get; set; }
        public int? Type { get; set; }
        public string StockName { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? Price { get; set; }
        public string StockCode { get; set; }
        public decimal? Vat { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string Description3 { get; set; }
        public string Description4 { get; set; }
        /// <summary>
        /// IsVatIncluded is a nullable flag, so null is a third state beside true and false.
        /// VatAmount and DiscountedUnitPriceExcludingVat are carried as given, not computed here.
        /// </summary>
        public bool? IsVatIncluded { get; set; }
        public decimal DiscountedAmount { get; set; }
        public decimal DiscountAmount { get; set; }
        public decimal? VatAmount { get; set; }
        public decimal? DiscountedUnitPriceExcludingVat { get; set; }
    }

    /// <summary>
    /// Every value type except BirthDate is non-nullable. An unset id, amount, flag or RegisterDate
    /// therefore reads as 0, false or the default DateTime instead of null.
    /// </summary>
    public class CustomerGeneralInformationDto
    {
        public string CompanyType { get; set; }
        public int CustomerId { get; set; }
        /// <summary>
        /// The parent and distribution links each come as an id and a code. Because the ids are
        /// plain ints, an unset link id reads as 0, not null.
        /// </summary>
        public int ParentCustomerId { get; set; }
        public int DistributionCustomerId { get; set; }
        public string ParentCustomerCode { get; set; }
        public string DistributionCustomerCode { get; set; }
        public bool IsActive { get; set; }
        public DateTime RegisterDate { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public string Address { get; set; }
        public string District { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Region { get; set; }
        public string TaxOffice { get; set; }
        public string TaxNumber { get; set; }
        public string IdentityNumber { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// IsBuyer, IsSeller, IsLawyer and IsEmployee are independent flags. Nothing here stops
        /// several of them being true at once.
        /// </summary>
        public bool IsBuyer { get; set; }
        public bool IsSeller { get; set; }
        public bool IsLawyer { get; set; }
        public bool IsEmployee { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string MobilePhone { get; set; }
        public string Website { get; set; }
        public string InvoiceType { get; set; }
        public string DeliveryType { get; set; }
        public string MailBox { get; set; }
        public string CountryCode { get; set; }
        public string DefaultInvoiceType { get; set; }
        public string EDispatchMailBox { get; set; }
        public string WarningMessage { get; set; }
        public bool IsEDispatchUser { get; set; }
        public string GroupCode1 { get; set; }
        public string GroupCode2 { get; set; }
        public string GroupCode3 { get; set; }
        public string GroupCode4 { get; set; }
        public string GroupCode5 { get; set; }
        public string GroupCode6 { get; set; }
        public string AccountType { get; set; }
        public bool IsForeignCurrency { get; set; }
        public string CurrencyCode { get; set; }
        public bool IsLocked { get; set; }
        public string LockDescription { get; set; }
        /// <summary>
        /// DiscountRate, MaturityDay and ListPrice have no range checked here, so negative or zero
        /// values pass through unchanged.
        /// </summary>
        public decimal DiscountRate { get; set; }
        public int MaturityDay { get; set; }
        public decimal ListPrice { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string Description3 { get; set; }
        public string Description4 { get; set; }
        public string Description5 { get; set; }
        public string Description6 { get; set; }
        /// <summary>
        /// Unlike the bool? KrediAsimindaUyar and KrediAsimindaDurdur and the decimal? RiskLimiti
        /// of CariGenelBilgileriGetir, these are plain bool and decimal. They cannot hold null and
        /// read as false or 0 when never set.
        /// </summary>
        public bool WarnOnCreditLimitExceed { get; set; }
        public bool StopOnCreditLimitExceed { get; set; }
        public bool HasChequeNoteRisk { get; set; }
        public decimal RiskLimit { get; set; }
        public string RiskDescription { get; set; }
        public bool IsServicePersonnel { get; set; }
        public string IDCardType { get; set; }
        public string IDCardSerial { get; set; }
        public string SerialNumber { get; set; }
        public string IdentityNumberPopulation { get; set; }
        public string MotherName { get; set; }
        public string FatherName { get; set; }
        public string BirthPlace { get; set; }
        public DateTime? BirthDate { get; set; }
        public string MaritalStatus { get; set; }
        public string Nationality { get; set; }
        public string Gender { get; set; }
        public string PopulationDistrict { get; set; }
        public string PopulationCity { get; set; }
        public string NeighborhoodVillage { get; set; }
        public string VolumeNumber { get; set; }
        public string FamilyOrderNumber { get; set; }
        public string RegistryOffice { get; set; }
        public string ReasonForIssue { get; set; }
        public string DeliveryCustomerCode { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Holds only a nullable balance, so an absent total reads as null, not 0.
    /// </summary>
    public class CustomerBalanceDto
    {
        public decimal? Balance { get; set; }
    }

    /// <summary>
    /// One currency line of a balance breakdown. DebitCreditStatus gives the side as text, and
    /// TLAmount is carried next to ExchangeRate without being computed here.
    /// </summary>
    public class CustomerBalanceProcedureDto
    {
        public int? RowNumber { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencyCode { get; set; }
        public decimal? Debit { get; set; }
        public decimal? Credit { get; set; }
        public decimal? Balance { get; set; }
        public string DebitCreditStatus { get; set; }
        public decimal? ExchangeRate { get; set; }
        public decimal? TLAmount { get; set; }
    }

    /// <summary>
    /// CarriedOver sits beside Debit, Credit and Balance for one Currency and DocumentType pair,
    /// and every amount is nullable.
    /// </summary>
    public class CustomerBalancesCashDto
    {
        public string Currency { get; set; }
        public string DocumentType { get; set; }
        public decimal? Debit { get; set; }
        public decimal? Credit { get; set; }
        public decimal? Balance { get; set; }
        public decimal? CarriedOver { get; set; }
    }

    /// <summary>
    /// A bank account row as CreateCustomer saves it (p_CariBankaHesaplariKaydet); -1 or null id
    /// means a new row.
    /// </summary>
    public class CustomerBankAccountDto
    {
        /// <summary>
        /// Only CurrencyCode is declared nullable. The other strings have no initializer, so they
        /// also start as null until set.
        /// </summary>
        public int? CustomerBankAccountId { get; set; }
        public string BankName { get; set; }
        public string BranchName { get; set; }
        public string IbanNumber { get; set; }
        public string AccountNumber { get; set; }
        public string SwiftCode { get; set; }
        public string? CurrencyCode { get; set; }
    }

    /// <summary>
    /// Unlike CustomerBankAccountDto, it gives the currency as CurrencyId rather than CurrencyCode
    /// and adds CustomerId, CustomerCode and CustomerName.
    /// </summary>
    public class CustomerBankAccountsDto
    {
        public int? CustomerBankAccountId { get; set; }
        public int? CustomerId { get; set; }
        public string BankName { get; set; }
        public string BranchName { get; set; }
        public string IbanNumber { get; set; }
        public string AccountNumber { get; set; }
        public string SwiftCode { get; set; }
        public int? CurrencyId { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }
    }

    /// <summary>
    /// Inherits CurrencyCode and adds CurrencyId, so one row can hold the currency both as code and
    /// as id, alongside CustomerId.
    /// </summary>
    public class CustomerBankAccountsV2Dto : CustomerBankAccountDto
    {
        public int? CustomerId { get; set; }
        public int? CurrencyId { get; set; }
    }

    public class CustomerCompanyEmployeesDto
    {
        /// <summary>
        /// SendEmail and SendSms are nullable flags, so null stays distinct from false.
        /// </summary>
        public int? CustomerCompanyEmployeeId { get; set; }
        public int? CustomerId { get; set; }
        public string FullName { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public bool? SendEmail { get; set; }
        public string JobTitle { get; set; }
        public string ExtensionNumber { get; set; }
        public bool? SendSms { get; set; }
    }

    public class CustomerDocumentDto
    {
        /// <summary>
        /// DocumentId is a plain int, so an unset id reads as 0. FileContent is nullable, so a row
        /// can describe a document without its bytes.
        /// </summary>
        public int DocumentId { get; set; }
        public string DocumentName { get; set; }
        public string Description { get; set; }
        public string DocumentType { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string UpdatedBy { get; set; }
        public byte[]? FileContent { get; set; }
        public int? RecordId { get; set; }
        public string Module { get; set; }
    }

    /// <summary>
    /// A guarantor link (p_CariKefilKaydet: Id, CariID, Kefil_Id).
    /// </summary>
    public class CustomerGuarantorDto
    {
        /// <summary>
        /// Holds no customer id. Only the link Id and CustomerGuarantorId travel in this object.
        /// </summary>
        public int? Id { get; set; }
        public int? CustomerGuarantorId { get; set; }
    }

    /// <summary>
    /// A note as CreateCustomer saves it (p_CariNotlarKaydet).
    /// </summary>
    public class CustomerNoteDto
    {
        /// <summary>
        /// Differs from CustomerNotesDto: it uses Text and NoteId where that type has Note and Id,
        /// and it has no CreatedBy or CustomerId.
        /// </summary>
        public int? NoteId { get; set; }
        public string Text { get; set; }
        public DateTime? CreatedAt { get; set; }
    }

    public class CustomerNotesDto
    {
        /// <summary>
        /// Has the properties of CariNotlari in the same order under English names.
        /// </summary>
        public int? Id { get; set; }
        public string Note { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public int? CustomerId { get; set; }
    }

    public class CustomerPaymentNoteDto
    {
        /// <summary>
        /// IsDeleted is a plain bool, so an unset row reads as not deleted. PromisedPaymentDate and
        /// TransactionDate are two separate nullable dates.
        /// </summary>
        public int? Id { get; set; }
        public int? CustomerId { get; set; }
        public decimal? PaymentAmount { get; set; }
        public DateTime? PromisedPaymentDate { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string CreatedBy { get; set; }
        public bool IsDeleted { get; set; }
        public string PaymentNote { get; set; }
        public DateTime? TransactionDate { get; set; }
    }

    public class CustomerPrivateFieldInformationDto
    {
        /// <summary>
        /// Matches CariOzelAlanBilgilerini field for field in the same order. Value is kept as text
        /// whatever Type names.
        /// </summary>
        public int? Id { get; set; }
        public int? ModuleId { get; set; }
        public int? ControlId { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
    }

    public class CustomerProductsDto
    {
        /// <summary>
        /// Has the properties of CariUrunler under English names, with CustomerId moved from second
        /// place to last.
        /// </summary>
        public int? Id { get; set; }
        public int? BrandId { get; set; }
        public int? ModelId { get; set; }
        public string ImeiNumber { get; set; }
        public string PlateNumber { get; set; }
        public string SerialNumber { get; set; }
        public int? Year { get; set; }
        public int? Mileage { get; set; }
        public DateTime? PurchaseStartDate { get; set; }
        public DateTime? PurchaseEndDate { get; set; }
        public int? CustomerId { get; set; }
    }

    public class CustomerTransactionDescription
    {
        public string Description { get; set; }
    }
}
