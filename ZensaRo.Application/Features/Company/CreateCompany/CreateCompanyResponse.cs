/*
 * Returns the new company's ID and code, and whether its database was provisioned.
 */
namespace ZensaRo.Application.Features.Company.CreateCompany
{
    public class CreateCompanyResponse
    {
        public int Id { get; set; }
        public string CompanyCode { get; set; } = string.Empty;
        public bool DatabaseProvisioned { get; set; }
    }
}
