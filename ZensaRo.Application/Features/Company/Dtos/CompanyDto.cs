/*
 * A Sirket row with English names, shared by the company list and the company detail, plus the
 * projection both use.
 */
using System.Linq.Expressions;
using ZensaRo.Domain.Entities.Flap;

namespace ZensaRo.Application.Features.Company.Dtos
{
    /// <summary>
    /// Holds one Sirket row under English names. It is filled through the FromEntity projection, so
    /// a property added here stays at its default until a matching assignment is added there.
    /// </summary>
    public class CompanyDto
    {
        public int Id { get; set; }
        public string? CompanyCode { get; set; }
        public string? CompanyName { get; set; }
        public string? TaxOffice { get; set; }
        public string? TaxNumber { get; set; }
        public string? City { get; set; }
        public string? District { get; set; }
        public string? Country { get; set; }
        public string? Address { get; set; }
        public string? Phone1 { get; set; }
        public string? Phone2 { get; set; }
        public string? Phone3 { get; set; }
        public string? Fax { get; set; }
        public DateTime? FoundedAt { get; set; }
        public DateTime? RegisteredAt { get; set; }
        public string? BankAccount1 { get; set; }
        public string? BankAccount2 { get; set; }
        public string? BankAccount3 { get; set; }
        public string? BankAccount4 { get; set; }
        public string? Email { get; set; }
        public string? WebAddress { get; set; }
        public string? ContactPhone1 { get; set; }
        public string? ContactPhone2 { get; set; }
        public string? ContactPhone3 { get; set; }
        /// <summary>
        /// Copied from Aktif, which DeleteCompany sets to false instead of removing the row.
        /// Neither the company list nor the company detail filters on it, so soft-deleted companies
        /// come back with false here.
        /// </summary>
        public bool? IsActive { get; set; }
        public int? Year { get; set; }
        /// <summary>
        /// Raw bytes of Sirket.Resim. The list handler uses the same projection, so every company's
        /// image is also loaded and returned in the list.
        /// </summary>
        public byte[]? Logo { get; set; }

        /// <summary>
        /// An expression tree rather than a compiled delegate, so EF Core can translate it inside
        /// Select and the database returns only these columns. GetCompany and GetCompanyList both
        /// pass it straight to Select.
        /// </summary>
        public static readonly Expression<Func<Sirket, CompanyDto>> FromEntity = s => new CompanyDto
        {
            Id = s.ID,
            CompanyCode = s.SirketKodu,
            CompanyName = s.SirketAdi,
            TaxOffice = s.VergiDairesi,
            TaxNumber = s.VergiNumarasi,
            City = s.Il,
            District = s.Ilce,
            Country = s.Ulke,
            Address = s.Adres,
            Phone1 = s.Telefon1,
            Phone2 = s.Telefon2,
            Phone3 = s.Telefon3,
            Fax = s.Faks,
            FoundedAt = s.KurulusTarihi,
            RegisteredAt = s.KayitTarihi,
            BankAccount1 = s.BankaHesap1,
            BankAccount2 = s.BankaHesap2,
            BankAccount3 = s.BankaHesap3,
            BankAccount4 = s.BankaHesap4,
            Email = s.EMail,
            WebAddress = s.WebAdres,
            ContactPhone1 = s.YetkiliTelefon1,
            ContactPhone2 = s.YetkiliTelefon2,
            ContactPhone3 = s.YetkiliTelefon3,
            IsActive = s.Aktif,
            Year = s.Yil,
            Logo = s.Resim
        };
    }
}
