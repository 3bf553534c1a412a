/*
 * Result of the company update handler, which only ever sets Updated to true.
 */
namespace ZensaRo.Application.Features.Company.UpdateCompany;

public class UpdateCompanyResponse
{
    public bool Updated { get; set; }
}
