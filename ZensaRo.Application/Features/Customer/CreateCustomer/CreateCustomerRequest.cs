/*
 * Defines the payload that creates one account record through a MediatR request, and documents
 * each property for the generated API schema. A caller fills the object and sends it through
 * MediatR. MediatR passes it to the handler registered for this request type and returns that
 * handler's Response<CreateCustomerResponse>. The class holds no logic of its own. Its property
 * initializers decide what an omitted JSON field becomes, so the handler sees empty strings, false
 * flags, fixed defaults and empty lists instead of nulls for most absent values. Only the two
 * Required attributes add validation rules.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Customer.CreateCustomer
{
    /// <summary>
    /// Implementing IRequest&lt;Response&lt;CreateCustomerResponse&gt;&gt; is what ties this type
    /// to its handler. MediatR resolves the handler by this exact request and result pair, so
    /// changing the generic argument means the handler's signature has to change with it.
    /// </summary>
    public class CreateCustomerRequest : IRequest<Response<CreateCustomerResponse>>
    {
        /// <summary>
        /// RequiredAttribute treats an empty or whitespace-only string as missing by default, so
        /// the string.Empty initializer does not satisfy it. When data-annotation validation runs,
        /// a body that omits CustomerCode or CustomerName fails it, just as an explicit null would.
        /// </summary>
        [Required]
        [SwaggerSchema("Cari Kodu", Nullable = false)]
        public string CustomerCode { get; set; } = string.Empty;

        [Required]
        [SwaggerSchema("Cari İsmi", Nullable = false)]
        public string CustomerName { get; set; } = string.Empty;
        /// <summary>
        /// Unlike the two required fields, these optional text fields default to string.Empty. An
        /// omitted field reaches the handler as an empty string, while an explicit JSON null still
        /// replaces the initializer with null.
        /// </summary>
        [SwaggerSchema("Adres", Nullable = false)]
        public string Address { get; set; } = string.Empty;
        [SwaggerSchema("İlçe", Nullable = false)]
        public string District { get; set; } = string.Empty;
        [SwaggerSchema("Şehir", Nullable = false)]
        public string City { get; set; } = string.Empty;
        [SwaggerSchema("Ülke", Nullable = false)]
        public string Country { get; set; } = string.Empty;
        [SwaggerSchema("Bolge", Nullable = false)]
        public string Region { get; set; } = string.Empty;
        [SwaggerSchema("Vergi Dairesi", Nullable = false)]
        public string TaxOffice { get; set; } = string.Empty;
        [SwaggerSchema("Vergi Numarası", Nullable = false)]
        public string TaxNumber { get; set; } = string.Empty;
        [SwaggerSchema("TC Kimlik Numarası", Nullable = false)]
        public string IdentityNumber { get; set; } = string.Empty;
        /// <summary>
        /// BranchesId has no initializer, so it stays null unless the body supplies a number, and
        /// code that reads it has to handle null.
        /// </summary>
        [SwaggerSchema("SubelerID", Nullable = true)]
        public int? BranchesId { get; set; }
        [SwaggerSchema("Telefon1", Nullable = false)]
        public string Phone1 { get; set; } = string.Empty;
        [SwaggerSchema("Telefon2", Nullable = false)]
        public string Phone2 { get; set; } = string.Empty;
        [SwaggerSchema("E-posta", Nullable = false)]
        public string Email { get; set; } = string.Empty;
        [SwaggerSchema("Faks", Nullable = false)]
        public string Fax { get; set; } = string.Empty;
        [SwaggerSchema("CepTelefonu", Nullable = false)]
        public string MobilePhone { get; set; } = string.Empty;
        [SwaggerSchema("Web sitesi", Nullable = false)]
        public string Website { get; set; } = string.Empty;
        /// <summary>
        /// Nullable flags such as IsLocked have three states. An omitted value keeps false from the
        /// initializer, an explicit JSON null sets null, and true or false are taken as sent.
        /// </summary>
        [SwaggerSchema("Kilitli", Nullable = false)]
        public bool? IsLocked { get; set; } = false;
        [SwaggerSchema("KilitAciklamasi", Nullable = false)]
        public string LockDescription { get; set; } = string.Empty;
        [SwaggerSchema("Dovizli", Nullable = false)]
        public bool? HasCurrency { get; set; } = false;
        /// <summary>
        /// PostalCode, unlike the address fields around it, has no initializer, so an omitted value
        /// leaves it null rather than string.Empty.
        /// </summary>
        [SwaggerSchema("Posta Kodu", Nullable = false)]
        public string PostalCode { get; set; }
        /// <summary>
        /// IsBuyer, IsSeller and IsStaff are plain bools, so they can never be null and default to
        /// false when omitted. A record sent with none of them set has all three false.
        /// </summary>
        [SwaggerSchema("Alıcı", Nullable = false)]
        public bool IsBuyer { get; set; }
        [SwaggerSchema("Satıcı", Nullable = false)]
        public bool IsSeller { get; set; }
        [SwaggerSchema("Personel", Nullable = false)]
        public bool IsStaff { get; set; }
        /// <summary>
        /// Each group slot comes as an id and text pair, and both are null unless sent. Nothing
        /// here links the two, so either can arrive without the other.
        /// </summary>
        [SwaggerSchema("GrupKodu1ID", Nullable = false)]
        public int? GroupCode1Id { get; set; }
        [SwaggerSchema("Grup Kodu 1", Nullable = true)]
        public string? GroupCode1 { get; set; }
        [SwaggerSchema("GrupKodu2ID", Nullable = false)]
        public int? GroupCode2Id { get; set; }
        [SwaggerSchema("Grup Kodu 2", Nullable = true)]
        public string? GroupCode2 { get; set; }
        [SwaggerSchema("GrupKodu3ID", Nullable = false)]
        public int? GroupCode3Id { get; set; }
        [SwaggerSchema("Grup Kodu 3", Nullable = true)]
        public string? GroupCode3 { get; set; }
        [SwaggerSchema("GrupKodu4ID", Nullable = false)]
        public int? GroupCode4Id { get; set; }
        [SwaggerSchema("Grup Kodu 4", Nullable = true)]
        public string? GroupCode4 { get; set; }
        [SwaggerSchema("GrupKodu5ID", Nullable = false)]
        public int? GroupCode5Id { get; set; }
        [SwaggerSchema("Grup Kodu 5", Nullable = true)]
        public string? GroupCode5 { get; set; }
        [SwaggerSchema("GrupKodu6ID", Nullable = false)]
        public int? GroupCode6Id { get; set; }
        [SwaggerSchema("Grup Kodu 6", Nullable = true)]
        public string? GroupCode6 { get; set; }
        /// <summary>
        /// AccountType and CurrencyId have no initializer and are not marked Required, so both stay
        /// null when omitted.
        /// </summary>
        [SwaggerSchema("HesapTuru", Nullable = false)]
        public string AccountType { get; set; }
        [SwaggerSchema("DovizID", Nullable = false)]
        public string CurrencyId { get; set; }
        /// <summary>
        /// Discount1 and ListPrice stay null when omitted, so a handler can tell an absent value
        /// from an explicit zero.
        /// </summary>
        [SwaggerSchema("Iskonto1", Nullable = false)]
        public decimal? Discount1 { get; set; }
        /// <summary>
        /// MaturityDay starts at 0 rather than null, so an omitted value looks the same as an
        /// explicit 0.
        /// </summary>
        [SwaggerSchema("VadeGunu", Nullable = false)]
        public int? MaturityDay { get; set; } = 0;
        /// <summary>
        /// The six Note fields start as empty strings. The Notes list further down is a separate
        /// collection of CustomerNoteDto items.
        /// </summary>
        [SwaggerSchema("Aciklama1", Nullable = false)]
        public string Note1 { get; set; } = "";
        [SwaggerSchema("Aciklama2", Nullable = false)]
        public string Note2 { get; set; } = "";
        [SwaggerSchema("Aciklama3", Nullable = false)]
        public string Note3 { get; set; } = "";
        [SwaggerSchema("Aciklama4", Nullable = false)]
        public string Note4 { get; set; } = "";
        [SwaggerSchema("Aciklama5", Nullable = false)]
        public string Note5 { get; set; } = "";
        [SwaggerSchema("Aciklama6", Nullable = false)]
        public string Note6 { get; set; } = "";
        /// <summary>
        /// WarnOnCreditExceeded and StopOnCreditExceeded both default to false. Nothing in this
        /// class stops a caller from setting both to true, so any precedence between them is left
        /// to the consuming code.
        /// </summary>
        [SwaggerSchema("KrediAsimindaUyar", Nullable = false)]
        public bool? WarnOnCreditExceeded { get; set; } = false;
        [SwaggerSchema("KrediAsimindaDurdur", Nullable = false)]
        public bool? StopOnCreditExceeded { get; set; } = false;
        [SwaggerSchema("CekSenetRiski", Nullable = false)]
        public bool? CheckNoteRisk { get; set; } = false;
        [SwaggerSchema("ListeFiyat", Nullable = false)]
        public decimal? ListPrice { get; set; }
        /// <summary>
        /// CheckPromissoryRisk has no initializer, so unlike the neighbouring credit flags it is
        /// null, not false, when omitted. RiskLimit likewise stays null.
        /// </summary>
        [SwaggerSchema("KrediAsimindaDurdur", Nullable = false)]
        public bool? CheckPromissoryRisk { get; set; }
        [SwaggerSchema("CekSenetRiski", Nullable = false)]
        public decimal? RiskLimit { get; set; }
        [SwaggerSchema("CuzdanTipi", Nullable = false)]
        public string WalletType { get; set; } = string.Empty;
        [SwaggerSchema("CuzdanSeri", Nullable = false)]
        public string WalletSeries { get; set; } = string.Empty;
        [SwaggerSchema("SeriNo", Nullable = false)]
        public string SerialNumber { get; set; } = string.Empty;
        /// <summary>
        /// BirthDate is null unless sent. The identity-card text fields that follow all default to
        /// string.Empty.
        /// </summary>
        [SwaggerSchema("DogumTarihi", Nullable = false)]
        public DateTime? BirthDate { get; set; }
        [SwaggerSchema("NufusTCKimlikNo", Nullable = false)]
        public string NationalIdNumber { get; set; } = string.Empty;
        [SwaggerSchema("BabaAdi", Nullable = false)]
        public string FatherName { get; set; } = string.Empty;
        [SwaggerSchema("AnaAdi", Nullable = false)]
        public string MotherName { get; set; } = string.Empty;
        [SwaggerSchema("DogumYeri", Nullable = false)]
        public string BirthPlace { get; set; } = string.Empty;
        [SwaggerSchema("MedeniHali", Nullable = false)]
        public string MaritalStatus { get; set; } = string.Empty;
        [SwaggerSchema("Uyrugu", Nullable = false)]
        public string Nationality { get; set; } = string.Empty;
        /// <summary>
        /// Gender is the one text field with a non-empty default, so an omitted value arrives as
        /// "E" rather than an empty string.
        /// </summary>
        [SwaggerSchema("Cinsiyeti", Nullable = false)]
        public string Gender { get; set; } = "E";
        [SwaggerSchema("NufusIlce", Nullable = false)]
        public string PopulationDistrict { get; set; } = string.Empty;
        [SwaggerSchema("NufusIl", Nullable = false)]
        public string PopulationCity { get; set; } = string.Empty;
        [SwaggerSchema("MahalleKoy", Nullable = false)]
        public string NeighborhoodVillage { get; set; } = string.Empty;
        [SwaggerSchema("CiltNo", Nullable = false)]
        public string VolumeNumber { get; set; } = string.Empty;
        [SwaggerSchema("AileSiraNo", Nullable = false)]
        public string FamilyOrderNumber { get; set; } = string.Empty;
        [SwaggerSchema("NufusDairesi", Nullable = false)]
        public string PopulationOffice { get; set; } = string.Empty;
        [SwaggerSchema("VerilisNedeni", Nullable = false)]
        public string IssuanceReason { get; set; } = string.Empty;
        /// <summary>
        /// The DateTime.Now initializer runs each time an instance is constructed. An omitted
        /// RegistrationDate therefore gets the server's local time at binding, not UTC and not the
        /// time the record is saved. An explicit null from the body overrides it with null.
        /// </summary>
        [SwaggerSchema("KayitTarihi", Nullable = true)]
        public DateTime? RegistrationDate { get; set; } = DateTime.Now;
        [SwaggerSchema("KayitYapanKullanici", Nullable = false)]
        public string RegisteredByUser { get; set; } = string.Empty;
        [SwaggerSchema("ServisPersoneli", Nullable = false)]
        public bool? IsServiceStaff { get; set; } = false;
        /// <summary>
        /// Status defaults to true, so a record created without it starts with Status set. Sending
        /// false or null changes that.
        /// </summary>
        [SwaggerSchema("Durum", Nullable = true)]
        public bool? Status { get; set; } = true;
        /// <summary>
        /// These three links to other account records are plain nullable ids. No check here
        /// confirms that they point at existing records.
        /// </summary>
        [SwaggerSchema("AnaCariID", Nullable = false)]
        public int? ParentCustomerId { get; set; }
        [SwaggerSchema("DagitimCariID", Nullable = false)]
        public int? DistributionCustomerId { get; set; }
        [SwaggerSchema("TeslimCariID", Nullable = false)]
        public int? DeliveryCustomerId { get; set; }
        [SwaggerSchema("RiskAciklama", Nullable = false)]
        public string RiskDescription { get; set; } = string.Empty;
        [SwaggerSchema("CariIlkAdi", Nullable = false)]
        public string CustomerFirstName { get; set; } = string.Empty;
        [SwaggerSchema("CariSonAdi", Nullable = false)]
        public string CustomerLastName { get; set; } = string.Empty;
        [SwaggerSchema("Avukat", Nullable = false)]
        public bool? IsLawyer { get; set; } = false;
        [SwaggerSchema("VarsayilanFaturaTuru", Nullable = false)]
        public string DefaultInvoiceType { get; set; } = string.Empty;
        [SwaggerSchema("UlkeKodu", Nullable = false)]
        public string CountryCode { get; set; } = string.Empty;
        [SwaggerSchema("FaturaTipi", Nullable = false)]
        public string InvoiceType { get; set; } = string.Empty;
        [SwaggerSchema("GonderimTipi", Nullable = false)]
        public string DispatchType { get; set; } = string.Empty;
        [SwaggerSchema("MailKutusu", Nullable = false)]
        public string Mailbox { get; set; } = string.Empty;
        /// <summary>
        /// Username and Password are nullable and have no initializers, so both are null unless
        /// sent.
        /// </summary>
        [SwaggerSchema("Kullanıcı Adı", Nullable = true)]
        public string? Username { get; set; }
        [SwaggerSchema("Parola", Nullable = true)]
        public string? Password { get; set; }
        [SwaggerSchema("FirmaTuru", Nullable = false)]
        public string CompanyType { get; set; } = string.Empty;
        [SwaggerSchema("EIrsaliyeMailKutusu", Nullable = false)]
        public string EInvoiceMailbox { get; set; } = string.Empty;
        [SwaggerSchema("EIrsaliyeKullanicisi", Nullable = false)]
        public bool? IsEInvoiceUser { get; set; } = false;
        [SwaggerSchema("UyariMesaji", Nullable = false)]
        public string WarningMessage { get; set; } = string.Empty;
        /// <summary>
        /// CustomerId starts at -1 rather than null. A handler reading it sees -1 when the caller
        /// left it out, and null only when the caller sent null explicitly.
        /// </summary>
        [SwaggerSchema("Müşteri ID", Nullable = true)]
        public int? CustomerId { get; set; } = -1;
        /// <summary>
        /// Each collection starts as an empty list, so a body that omits it lets the handler
        /// enumerate with no null check. A body that sends null for it sets the property to null.
        /// </summary>
        [SwaggerSchema("Banka Hesapları", Nullable = false)]
        public List<CustomerBankAccountDto> BankAccounts { get; set; } = new List<CustomerBankAccountDto>();
        [SwaggerSchema("Notlar", Nullable = false)]
        public List<CustomerNoteDto> Notes { get; set; } = new List<CustomerNoteDto>();
        [SwaggerSchema("Cari Firma Çalışanları", Nullable = false)]
        public List<CustomerCompanyEmployeesDto> CustomerCompanyEmployees { get; set; } = new List<CustomerCompanyEmployeesDto>();
        [SwaggerSchema("Cari Firma Ürünleri", Nullable = false)]
        public List<CustomerProductsDto> CustomerProducts { get; set; } = new List<CustomerProductsDto>();
        /// <summary>
        /// The guarantor list is bound and described under the property name CustomerGuarantorDto,
        /// which is the same as its element type's name. The JSON key for this list comes from that
        /// name.
        /// </summary>
        [SwaggerSchema("Cari Kefil", Nullable = false)]
        public List<CustomerGuarantorDto> CustomerGuarantorDto { get; set; } = new List<CustomerGuarantorDto>();

    }
}
