/*
 * Provisions the database for one company code asynchronously, with optional cancellation.
 */
namespace ZensaRo.Domain.Interfaces
{
    public interface ICompanyDatabaseProvisioner
    {
        Task ProvisionAsync(string companyCode, CancellationToken cancellationToken = default);
    }
}
