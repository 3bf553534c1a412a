/*
 * Declares property bags for customers and their account transactions, with no behaviour of their
 * own. Every member is an auto-property, so data goes in and comes out only by assignment, and
 * nothing is validated or computed. CustomerTransactionDto, CustomerTransactionProcedureDto,
 * CustomerTransferTransactionDto and vw_CustomerTransactions carry the same core transaction
 * fields under different names and casings, and each adds its own lookup text or totals.
 * CustomerTransactionV2Dto puts one transaction and a full customer record on a single object,
 * while CustomerV2Dto holds the customer record alone. Almost every value-type property is
 * nullable, so an unset field is null rather than 0 or false.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Encodings.Web;

namespace ZensaRo.Application.Models.Customer.Dtos
{
    /// <summary>
    /// One customer account transaction. Its key, CustomerTransactionId, is the only non-nullable
    /// property, so a new instance has id 0 rather than null. Local amounts (Debit, Credit),
    /// foreign amounts and ExchangeRate are independent fields. For example, a foreign debit of 100
    /// at rate 32.5 and a local debit of 3250 are three separate values, and nothing here
    /// recomputes one from the others.
    /// </summary>
    public class CustomerTransactionDto
    {
        public int CustomerTransactionId { get; set; }

        /// <summary>
        /// BranchId and CustomerId are nullable ints, so a transaction can be built without a
        /// branch or a customer, and nothing in this class requires either to be set.
        /// </summary>
        public int? BranchId { get; set; }

        public int? CustomerId { get; set; }

        public DateTime? Date { get; set; }

        public DateTime? DueDate { get; set; }

        /// <summary>
        /// Receipt and reference numbers are held as strings, so leading zeros and non-digit
        /// characters are kept, and this class enforces no uniqueness.
        /// </summary>
        public string ReceiptNo { get; set; }

        public string TransactionType { get; set; }

        /// <summary>
        /// Free-text label for the side of the entry, kept beside the separate Debit and Credit
        /// amounts. Nothing ties the label to which amount is filled, so a record can carry a label
        /// for one side and an amount on the other.
        /// </summary>
        public string DebitCreditType { get; set; }

        public decimal? Debit { get; set; }

        public decimal? Credit { get; set; }

        /// <summary>
        /// Foreign-currency counterparts of Debit and Credit, nullable like them, so an entry with
        /// no foreign side can leave them null instead of 0.
        /// </summary>
        public decimal? ForeignCurrencyDebit { get; set; }

        public decimal? ForeignCurrencyCredit { get; set; }

        /// <summary>
        /// Nullable here. In CustomerTransactionV2Dto and vw_CustomerTransactions, ExchangeRate is
        /// a plain decimal that defaults to 0.
        /// </summary>
        public decimal? ExchangeRate { get; set; }

        public int? CurrencyId { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Only the id of the first group code is kept here. CustomerTransactionProcedureDto
        /// carries this id together with the GroupCode1 text.
        /// </summary>
        public int? GroupCode1Id { get; set; }

        public int? SalespersonId { get; set; }

        /// <summary>
        /// Creation and modification each pair a nullable timestamp with a user-name string.
        /// Nothing in this class fills them in automatically.
        /// </summary>
        public DateTime? CreatedDate { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public string ModifiedBy { get; set; }

        /// <summary>
        /// A bool? that sits with DeletedDate and DeletedBy. Null, false and true are three
        /// separate states, so any filter for records that are not deleted must choose how null
        /// counts.
        /// </summary>
        public bool? IsDeleted { get; set; }

        public DateTime? DeletedDate { get; set; }

        public string DeletedBy { get; set; }

        /// <summary>
        /// Plain integer link to another record, where null means no parent. Nothing here stops it
        /// from holding the record's own CustomerTransactionId.
        /// </summary>
        public int? ParentId { get; set; }

        public string ConnectionInfo { get; set; }

        /// <summary>
        /// Held as a string rather than System.Guid, so no format check happens on assignment.
        /// Equality with == is an ordinal string comparison, so letter case matters.
        /// </summary>
        public string GuidId { get; set; }

        public string ReferenceNo { get; set; }

        /// <summary>
        /// A third free-text classifier next to TransactionType and DebitCreditType; this class
        /// does not link the three.
        /// </summary>
        public string Type { get; set; }

        public bool? IncludeInForeignCurrencyTransaction { get; set; }

        public string RestaurantDescription { get; set; }

        public string InvoiceGroupCode { get; set; }

        public string InvoiceGroupKodAlt { get; set; }

        /// <summary>
        /// Paired with InstallmentReturnTransactionIds below, but nothing requires the ids to be
        /// filled when this flag is true.
        /// </summary>
        public bool? IsInstallmentReturn { get; set; }

        /// <summary>
        /// The only property declared string?, so when nullable reference checks are on, this is
        /// the one string here that the compiler expects may be null. All the ids share one string,
        /// and this class does not define its layout.
        /// </summary>
        public string? InstallmentReturnTransactionIds { get; set; }

    }

    /// <summary>
    /// The same kind of transaction in the ID and Number naming (CustomerTransactionID,
    /// ReceiptNumber, CurrencyDebit, DebitCredit). It adds display text such as CustomerName,
    /// CurrencyCode and SalespersonCode, plus cash, POS, credit card and account links. Because
    /// ReceiptNumber differs from ReceiptNo and CurrencyDebit from ForeignCurrencyDebit, a copy
    /// that pairs properties by exact name leaves these fields unset. The key is int?, so an
    /// instance may have no id at all.
    /// </summary>
    public class CustomerTransactionProcedureDto
    {
        public int? CustomerTransactionID { get; set; }

        public int? BranchID { get; set; }

        public int? CustomerID { get; set; }

        public DateTime? Date { get; set; }

        public DateTime? DueDate { get; set; }

        public string ReceiptNumber { get; set; }

        public string TransactionType { get; set; }

        public string DebitCredit { get; set; }

        public decimal? Debit { get; set; }

        public decimal? Credit { get; set; }

        public decimal? CurrencyDebit { get; set; }

        public decimal? CurrencyCredit { get; set; }

        public decimal? ExchangeRate { get; set; }

        public string Description { get; set; }

        public int? CurrencyID { get; set; }

        /// <summary>
        /// Nullable here, unlike the plain bool of the same name in vw_CustomerTransactions, so
        /// moving a value there needs a rule for null.
        /// </summary>
        public bool? IsCurrencyMovementProcessed { get; set; }

        public int? SalesmanID { get; set; }

        public int? GroupCode1ID { get; set; }

        /// <summary>
        /// The GroupCode1 text travels with GroupCode1ID, and nothing here keeps the two consistent
        /// when one of them changes.
        /// </summary>
        public string GroupCode1 { get; set; }

        public DateTime? CreatedDate { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? UpdatedDate { get; set; }

        public string UpdatedBy { get; set; }

        public bool? IsDeleted { get; set; }

        public DateTime? DeletedDate { get; set; }

        public string DeletedBy { get; set; }

        public string InvoiceGroupCode { get; set; }

        public string InvoiceGroupShortCode { get; set; }

        public string CustomerName { get; set; }

        public string CurrencyCode { get; set; }

        public string SalespersonCode { get; set; }

        public int? ParentID { get; set; }

        public string ReferenceNumber { get; set; }

        /// <summary>
        /// Cash account, POS, credit card and account are four independent nullable ids. This class
        /// allows any number of them to be set at once, including none.
        /// </summary>
        public int? CashAccountID { get; set; }

        public int? PosID { get; set; }

        public int? CreditCardID { get; set; }

        /// <summary>
        /// A separate nullable amount that nothing in this class adds to or subtracts from Debit or
        /// Credit.
        /// </summary>
        public decimal? Expense { get; set; }

        public string Type { get; set; }

        public int? AccountID { get; set; }

        public string Connection { get; set; }

        /// <summary>
        /// A plain string, whereas InstallmentReturnTransactionIds in CustomerTransactionDto is
        /// declared string?, so nullable checks treat the two differently.
        /// </summary>
        public string InstallmentReturnCustomerTransactions { get; set; }
    }

    /// <summary>
    /// Puts one transaction and a whole customer record on one object. Up to Status the properties
    /// are transaction fields; from Status on they describe the customer: contact, tax and identity
    /// details, group codes with their ids, and risk settings. Several customer fields have
    /// different types than in CustomerV2Dto, so copying between the two needs explicit conversion.
    /// </summary>
    public class CustomerTransactionV2Dto
    {
        /// <summary>
        /// The key is named TransactionID here, not CustomerTransactionID. It is non-nullable, so
        /// an instance whose key was never assigned reads 0.
        /// </summary>
        public int TransactionID { get; set; }

        public int? BranchID { get; set; }

        public int? CustomerID { get; set; }

        public DateTime? Date { get; set; }

        public DateTime? DueDate { get; set; }

        public string ReceiptNumber { get; set; }

        public string TransactionType { get; set; }

        public string DebitCredit { get; set; }

        public decimal? Debit { get; set; }

        /// <summary>
        /// [NotMapped] makes Entity Framework Core leave this property out of the mapping. It is
        /// never read from or written to a column and stays null until code assigns it.
        /// </summary>
        [NotMapped]
        public decimal? Balance { get; set; }

        public decimal? Credit { get; set; }

        public decimal? ForeignCurrencyDebit { get; set; }

        public decimal? ForeignCurrencyCredit { get; set; }

        /// <summary>
        /// A plain decimal, unlike the nullable rates in the other transaction types. A new
        /// instance holds 0 here, so a rate of 0 looks the same as one that was never set.
        /// </summary>
        public decimal ExchangeRate { get; set; }

        public int? CurrencyID { get; set; }

        public string Description { get; set; }

        public string RestaurantDescription { get; set; }

        public DateTime? CreatedDate { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? UpdatedDate { get; set; }

        public string UpdatedBy { get; set; }

        public bool? IsDeleted { get; set; }

        public int? ParentID { get; set; }

        public string Connection { get; set; }

        /// <summary>
        /// A string, not System.Guid, so any text is accepted.
        /// </summary>
        public string GuidID { get; set; }

        public string ReferenceNumber { get; set; }

        public string Type { get; set; }

        public bool? Status { get; set; }

        /// <summary>
        /// The customer's registration date, separate from the transaction's Date and CreatedDate
        /// above.
        /// </summary>
        public DateTime? CustomerRegistrationDate { get; set; }

        public string CustomerCode { get; set; }

        public string CustomerName { get; set; }

        public string Address { get; set; }

        public string District { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string Region { get; set; }

        public string TaxOffice { get; set; }

        public string TaxNumber { get; set; }

        /// <summary>
        /// NationalID here and IdentityNumber further down are two separate strings, and nothing
        /// keeps them equal.
        /// </summary>
        public string NationalID { get; set; }

        public string PostalCode { get; set; }

        public bool? IsBuyer { get; set; }

        public bool? IsSeller { get; set; }

        public bool? IsPersonnel { get; set; }

        /// <summary>
        /// Six group code texts here and six matching ids starting at GroupCode1ID. Text and id are
        /// independent copies, so updating one leaves the other unchanged.
        /// </summary>
        public string GroupCode1 { get; set; }

        public string GroupCode2 { get; set; }

        public string GroupCode3 { get; set; }

        public string GroupCode4 { get; set; }

        public string GroupCode5 { get; set; }

        public string GroupCode6 { get; set; }

        public string CurrencyName { get; set; }

        public string Phone1 { get; set; }

        public string Phone2 { get; set; }

        public string Email { get; set; }

        public string Fax { get; set; }

        public string MobilePhone { get; set; }

        public string Website { get; set; }

        /// <summary>
        /// AccountType, like Gender below, is a string here but char? in CustomerV2Dto. Copying
        /// from here therefore needs a rule for empty or longer text, and copying back turns the
        /// char into a one-character string.
        /// </summary>
        public string AccountType { get; set; }

        public bool? IsLocked { get; set; }

        public string LockDescription { get; set; }

        /// <summary>
        /// Discount1 and ListPrice are double? here but decimal? in CustomerV2Dto. Converting a
        /// value such as 0.1 between them is not exact, because double is binary floating point and
        /// decimal is base ten.
        /// </summary>
        public double? Discount1 { get; set; }

        public int? MaturityDay { get; set; }

        public double? ListPrice { get; set; }

        public string Description1 { get; set; }

        public string Description2 { get; set; }

        public string Description3 { get; set; }

        public string Description4 { get; set; }

        public string Description5 { get; set; }

        public string Description6 { get; set; }

        public string MainCustomerCode { get; set; }

        public string MainCustomerName { get; set; }

        public string DistributionCustomerCode { get; set; }

        public string DistributionCustomerName { get; set; }

        public int? MainCustomerID { get; set; }

        public int? DistributionCustomerID { get; set; }

        public int? GroupCode1ID { get; set; }

        public int? GroupCode2ID { get; set; }

        public int? GroupCode3ID { get; set; }

        public int? GroupCode4ID { get; set; }

        public int? GroupCode5ID { get; set; }

        public int? GroupCode6ID { get; set; }

        /// <summary>
        /// This type has WarnIfCreditExceeded but not the StopOnCreditExceeded flag that
        /// CustomerV2Dto carries, so copying a customer through this type cannot keep that flag.
        /// </summary>
        public bool? WarnIfCreditExceeded { get; set; }

        public bool? IsChequeBondRisk { get; set; }

        /// <summary>
        /// RiskLimit stays decimal? here, as in CustomerV2Dto, unlike Discount1 and ListPrice.
        /// </summary>
        public decimal? RiskLimit { get; set; }

        public string WalletType { get; set; }

        public string WalletSerial { get; set; }

        public string SerialNumber { get; set; }

        public string IdentityNumber { get; set; }

        public string FatherName { get; set; }

        public string MotherName { get; set; }

        public string BirthPlace { get; set; }

        public DateTime? BirthDate { get; set; }

        public string MaritalStatus { get; set; }

        public string Nationality { get; set; }

        public string Gender { get; set; }

        public string RegistryDistrict { get; set; }

        public string RegistryCity { get; set; }

        public string NeighborhoodVillage { get; set; }

        public string VolumeNumber { get; set; }

        public string FamilyOrderNumber { get; set; }

        public string RegistryOffice { get; set; }

        public string IssueReason { get; set; }

        public bool? ProcessInCurrencyTransaction { get; set; }

        public string GroupCode { get; set; }

        public string GroupName { get; set; }

        public string GibDocument { get; set; }

        public string GibDocumentNumber { get; set; }

        public string GibDocumentType { get; set; }

        public string GibDocumentCategory { get; set; }

        public string ETTN { get; set; }
    }

    /// <summary>
    /// Transaction fields with lookup codes (CustomerCode, CurrencyCode, SalesRepCode) and a
    /// Balance. Unlike CustomerTransactionV2Dto, Balance here has no [NotMapped], so Entity
    /// Framework Core would treat it as an ordinary column if this type were mapped.
    /// </summary>
    public class CustomerTransferTransactionDto
    {
        /// <summary>
        /// The key is int? here, so unlike CustomerTransactionDto an instance may carry no id.
        /// </summary>
        public int? CustomerTransactionId { get; set; }
        public int? BranchId { get; set; }
        public int? CustomerId { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? DueDate { get; set; }
        public string ReceiptNumber { get; set; }
        public string TransactionType { get; set; }
        public string DebitCredit { get; set; }
        public decimal? Debit { get; set; }
        public decimal? Credit { get; set; }
        public decimal? ForeignCurrencyDebit { get; set; }
        public decimal? ForeignCurrencyCredit { get; set; }
        public decimal? ExchangeRate { get; set; }
        public string Description { get; set; }
        public int? CurrencyId { get; set; }
        public bool? ProcessInCurrencyTransaction { get; set; }
        /// <summary>
        /// The salesperson id is named SalesRepId here, SalespersonId in CustomerTransactionDto and
        /// SalesmanID in CustomerTransactionProcedureDto, so a copy by exact name pairs none of
        /// them.
        /// </summary>
        public int? SalesRepId { get; set; }
        public string GroupCode1 { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public bool? IsDeleted { get; set; }
        public string DeletedBy { get; set; }
        public DateTime? DeletedDate { get; set; }
        /// <summary>
        /// Stored as a nullable value, not calculated from Debit and Credit by anything in this
        /// class.
        /// </summary>
        public decimal? Balance { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public string CurrencyCode { get; set; }
        public string SalesRepCode { get; set; }
        public int? ParentId { get; set; }
        public string ReferenceNumber { get; set; }
        public int? CashId { get; set; }
        public int? PosId { get; set; }
        public int? CreditCardId { get; set; }
        public string Type { get; set; }
        public int? AccountId { get; set; }
    }

    /// <summary>
    /// A customer record on its own. Many properties resemble those on CustomerTransactionV2Dto but
    /// are spelled differently, such as IsStaff against IsPersonnel, Note1 against Description1 and
    /// WalletSeries against WalletSerial. Audit and deletion fields also have their own names
    /// (RegisteredByUser, UpdateDate, DeletionDate), so a copy that matches by name does not reach
    /// them from the transaction types.
    /// </summary>
    public class CustomerV2Dto
    {
        /// <summary>
        /// ID.
        /// </summary>
        public int? CustomerId { get; set; }

        /// <summary>
        /// Şube ID.
        /// </summary>
        public int? BranchesId { get; set; }

        /// <summary>
        /// Cari Pasif Flag.
        /// </summary>
        public bool? Status { get; set; }

        /// <summary>
        /// Cari Kayıt Tarihi.
        /// </summary>
        public DateTime? RegistrationDate { get; set; }

        /// <summary>
        /// Cari Kodu.
        /// </summary>
        public string CustomerCode { get; set; }

        /// <summary>
        /// Cari İsmi.
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// Cari Adresi.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Cari Semt.
        /// </summary>
        public string District { get; set; }

        /// <summary>
        /// Cari Şehir.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Cari Ülke.
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Cari Bölge.
        /// </summary>
        public string Region { get; set; }

        /// <summary>
        /// Vergi Dairesi.
        /// </summary>
        public string TaxOffice { get; set; }

        /// <summary>
        /// Vergi Numarası.
        /// </summary>
        public string TaxNumber { get; set; }

        /// <summary>
        /// TC Kimlik Numarası.
        /// </summary>
        public string NationalId { get; set; }

        /// <summary>
        /// Posta Kodu.
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Alıcı Flag.
        /// </summary>
        public bool? IsBuyer { get; set; }

        /// <summary>
        /// Satıcı Flag.
        /// </summary>
        public bool? IsSeller { get; set; }

        /// <summary>
        /// Personel Flag.
        /// </summary>
        public bool? IsStaff { get; set; }

        /// <summary>
        /// Telefon 1.
        /// </summary>
        public string Phone1 { get; set; }

        /// <summary>
        /// Telefon 2.
        /// </summary>
        public string Phone2 { get; set; }

        /// <summary>
        /// E-posta.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Faks.
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// Mobil Telefon.
        /// </summary>
        public string MobilePhone { get; set; }

        /// <summary>
        /// Web Sitesi.
        /// </summary>
        public string Website { get; set; }

        /// <summary>
        /// Grup Kodu 1 Id.
        /// </summary>
        public int? GroupCode1Id { get; set; }

        /// <summary>
        /// Grup Kodu 2 Id.
        /// </summary>
        public int? GroupCode2Id { get; set; }

        /// <summary>
        /// Grup Kodu 3 Id.
        /// </summary>
        public int? GroupCode3Id { get; set; }

        /// <summary>
        /// Grup Kodu 4 Id.
        /// </summary>
        public int? GroupCode4Id { get; set; }

        /// <summary>
        /// Grup Kodu 5 Id.
        /// </summary>
        public int? GroupCode5Id { get; set; }

        /// <summary>
        /// Grup Kodu 6 Id.
        /// </summary>
        public int? GroupCode6Id { get; set; }

        /// <summary>
        /// Cari Hesap Türü.
        /// </summary>
        public char? AccountType { get; set; }

        /// <summary>
        /// Cari Hesap Kilitli mi?
        /// </summary>
        public bool? IsLocked { get; set; }

        /// <summary>
        /// Cari Hesap Kilitli Flag Açıklaması.
        /// </summary>
        public string LockDescription { get; set; }

        /// <summary>
        /// Bu Cari Hesap Döviz (Cari Para Birimi) Kullanıyor mu?
        /// </summary>
        public bool? HasCurrency { get; set; }

        /// <summary>
        /// Döviz (Cari Para Birimi) Id. 
        /// </summary>
        public int? CurrencyId { get; set; }

        /// <summary>
        /// Cari Hesap İndirim 1
        /// </summary>
        public decimal? Discount1 { get; set; }

        /// <summary>
        /// Vade Gün Sayısı.
        /// </summary>
        public int? MaturityDay { get; set; }

        /// <summary>
        /// Tavsiye Edilen Fiyat
        /// </summary>
        public decimal? ListPrice { get; set; }

        /// <summary>
        /// Cari Hesap Genel Not Alanı 1.
        /// </summary>
        public string Note1 { get; set; }

        /// <summary>
        /// Cari Hesap Genel Not Alanı 2.
        /// </summary>
        public string Note2 { get; set; }

        /// <summary>
        /// Cari Hesap Genel Not Alanı 3.
        /// </summary>
        public string Note3 { get; set; }

        /// <summary>
        /// Cari Hesap Genel Not Alanı 4.
        /// </summary>
        public string Note4 { get; set; }

        /// <summary>
        /// Cari Hesap Genel Not Alanı 5.
        /// </summary>
        public string Note5 { get; set; }

        /// <summary>
        /// Cari Hesap Genel Not Alanı 6.
        /// </summary>
        public string Note6 { get; set; }

        /// <summary>
        /// Cari Hesap Past Due Flagi
        /// </summary>
        public bool? WarnOnCreditExceeded { get; set; }

        /// <summary>
        /// Separate from WarnOnCreditExceeded above. Both are bool?, so any combination can be
        /// stored, including both null, and nothing in this class decides which one applies when
        /// both are true.
        /// </summary>
        public bool? StopOnCreditExceeded { get; set; }

        /// <summary>
        /// Cari Hesap Çiro Riski Flagi / Senet Bono Riski
        /// </summary>
        public bool? CheckPromissoryRisk { get; set; }

        /// <summary>
        /// Risk Limiti
        /// </summary>
        public decimal? RiskLimit { get; set; }

        /// <summary>
        /// Cari Müşteri Nüfus Cüzdanı Tipi 
        /// </summary>
        public string WalletType { get; set; }

        /// <summary>
        /// Cari Müşteri Nüfus Cüzdanı Seri No
        /// </summary>
        public string WalletSeries { get; set; }

        /// <summary>
        /// Cari Müşteri Nüfus Cüzdanı Sıra No
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Cari Müşteri T.C. Kimlik No
        /// </summary>
        public string NationalIdNumber { get; set; }

        /// <summary>
        /// Cari Müşteri Baba Adı
        /// </summary>
        public string FatherName { get; set; }

        /// <summary>
        /// Cari Müşteri Anne Adı
        /// </summary>
        public string MotherName { get; set; }

        /// <summary>
        /// Cari Müşteri Doğum Yeri
        /// </summary>
        public string BirthPlace { get; set; }

        /// <summary>
        /// Cari Müşteri Doğum Tarihi
        /// </summary>
        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// Cari Müşteri Medeni Hali
        /// </summary>
        public string MaritalStatus { get; set; }

        /// <summary>
        /// Cari Müşteri Uyruk
        /// </summary>
        public string Nationality { get; set; }

        /// <summary>
        /// Cari Müşteri Cinsiyeti
        /// </summary>
        public char? Gender { get; set; }

        /// <summary>
        /// Cari Müşteri Nüfus Cüzdanı Nüfusa Kayıtlı Olduğu İlçe
        /// </summary>
        public string PopulationDistrict { get; set; }

        /// <summary>
        /// Cari Müşteri Nüfus Cüzdanı Nüfusa Kayıtlı Olduğu Şehir
        /// </summary>
        public string PopulationCity { get; set; }

        /// <summary>
        /// Cari Müşteri Nüfus Cüzdanı Nüfusa Kayıtlı Olduğu Mahalle ve Köy 
        /// </summary>
        public string NeighborhoodVillage { get; set; }

        /// <summary>
        /// Cari Müşteri Nüfus Cüzdanı Nüfusa Kayıtlı Olduğu Cilt No
        /// </summary>
        public string VolumeNumber { get; set; }

        /// <summary>
        /// Held as text like VolumeNumber, so leading zeros are kept and no numeric check is made.
        /// </summary>
        public string FamilyOrderNumber { get; set; }

        /// <summary>
        /// Cari Müşteri Nüfus Cüzdanı Verildiği Nüfus Müdürlüğü 
        /// </summary>
        public string PopulationOffice { get; set; }

        /// <summary>
        /// Cari Müşteri Nüfus Cüzdanı Verilme Neden
        /// </summary>
        public string IssuanceReason { get; set; }

        /// <summary>
        /// Kaydın Db ye işlenme Tarihi
        /// </summary>
        public DateTime ? RegistrationDateDb { get; set; }

        /// <summary>
        /// Kaydı yapan Kullanıcının Adı
        /// </summary>
        public string RegisteredByUser { get; set; }

        /// <summary>
        /// Kaydın Update Tarihi
        /// </summary>
        public DateTime? UpdateDate { get; set; }

        /// <summary>
        /// Kaydı Update eden Kullanıcının Kullanıcı Adı
        /// </summary>
        public string UpdatedByUser { get; set; }

        /// <summary>
        /// Kaydın Silinme Durumu
        /// </summary>
        public bool? IsDeleted { get; set; }

        /// <summary>
        /// Kaydı Sileden kullanıcının Adı
        /// </summary>
        public string DeletedByUser { get; set; }

        /// <summary>
        /// Kaydın Silinmə Tarihi
        /// </summary>
        public DateTime? DeletionDate { get; set; }

        /// <summary>
        /// Parent Cari Id
        /// </summary>
        public int? ParentCustomerId { get; set; }

        /// <summary>
        /// Distribution Cari Id
        /// </summary>
        public int? DistributionCustomerId { get; set; }

        /// <summary>
        /// Delivery Cari Id
        /// </summary>
        public int? DeliveryCustomerId { get; set; }

        /// <summary>
        ///  Cari Hizmetlerdeki Servis Personeli Olarak mı kaydedildi ?
        /// </summary>
        public bool? IsServiceStaff { get; set; }

        /// <summary>
        /// Kullanıcı Adı
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Şifre
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Risk Açıklaması
        /// </summary>
        public string RiskDescription { get; set; }

        /// <summary>
        /// Cari Adı
        /// </summary>
        public string CustomerFirstName { get; set; }

        /// <summary>
        /// Cari Soyadı
        /// </summary>
        public string CustomerLastName { get; set; }

        /// <summary>
        /// Cari İşlemlerde Avukat Olarak Seçilecek mi ?
        /// </summary>
        public bool? IsLawyer { get; set; }

        /// <summary>
        /// Varsayılan Fatura Türü
        /// </summary>
        public string DefaultInvoiceType { get; set; }

        /// <summary>
        /// Ülke Kodu
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Fatura Türü
        /// </summary>
        public string InvoiceType { get; set; }

        /// <summary>
        /// Gönderim Türü
        /// </summary>
        public string DispatchType { get; set; }

        /// <summary>
        /// E-Fatura posta kutusu
        /// </summary>
        public string Mailbox { get; set; }

        /// <summary>
        /// Firma Türü
        /// </summary>
        public string CompanyType { get; set; }

        /// <summary>
        /// E Fatura Posta Kutusu
        /// </summary>
        public string EInvoiceMailbox { get; set; } 

        /// <summary>
        /// Efatura Kullanıcısı mı
        /// </summary>
        public bool? IsEInvoiceUser { get; set; }

        /// <summary>
        /// Free text that nothing in this type derives from StopOnCreditExceeded, RiskLimit or any
        /// other field.
        /// </summary>
        public string WarningMessage { get; set; }

        /// <summary>
        /// Text, kept apart from CurrencyId and HasCurrency. Nothing keeps the three in step, so a
        /// record can hold HasCurrency false with CurrencyUnit set.
        /// </summary>
        public string CurrencyUnit { get; set; }



    }

    /// <summary>
    /// Read shape for a transaction listing: transaction fields together with the branch name,
    /// customer contact details and the Balance and CurrencyBalance totals.
    /// </summary>
    public class vw_CustomerTransactions
    {
        /// <summary>
        /// long?, the only 64-bit field across these types.
        /// </summary>
        public long? RowNumber { get; set; }

        public int CustomerTransactionID { get; set; }

        public string BranchName { get; set; }

        public int? BranchID { get; set; }

        public int? CustomerID { get; set; }

        public string CustomerCode { get; set; }

        public string CustomerName { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string District { get; set; }

        public string Phone1 { get; set; }

        public string MobilePhone { get; set; }

        public DateTime? Date { get; set; }

        public DateTime? DueDate { get; set; }

        public string ReceiptNumber { get; set; }

        public string TransactionType { get; set; }

        public string DebitCredit { get; set; }

        public decimal? Debit { get; set; }

        public decimal? Credit { get; set; }

        /// <summary>
        /// Balance is nullable while CurrencyBalance below is not, so a new instance reads Balance
        /// as null but CurrencyBalance as 0.
        /// </summary>
        public decimal? Balance { get; set; }

        public decimal? CurrencyDebit { get; set; }

        public decimal? CurrencyCredit { get; set; }

        public decimal CurrencyBalance { get; set; }

        /// <summary>
        /// Non-nullable, so a new instance holds 0 rather than null.
        /// </summary>
        public decimal ExchangeRate { get; set; }

        public string Description { get; set; }

        public string InvoiceGroupCode { get; set; }

        public string CurrencyCode { get; set; }

        public string SalespersonName { get; set; }

        public DateTime? CreatedDate { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? UpdatedDate { get; set; }

        public string UpdatedBy { get; set; }

        public int? ParentID { get; set; }

        /// <summary>
        /// Named GibDocumentNo here and GibDocumentNumber in CustomerTransactionV2Dto.
        /// </summary>
        public string GibDocumentNo { get; set; }

        public string Type { get; set; }

        public string ReferenceNumber { get; set; }

        public string GuidID { get; set; }

        /// <summary>
        /// A plain bool, so a new instance reads false; CustomerTransactionProcedureDto declares
        /// the same name as bool?.
        /// </summary>
        public bool IsCurrencyMovementProcessed { get; set; }     
      
    }

}
