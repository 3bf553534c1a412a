/*
 * Stores Sube records per company: every call takes a companyCode, and the members list, read,
 * create, update and delete records and check codes.
 */
using ZensaRo.Domain.Entities.Flap;

namespace ZensaRo.Domain.Interfaces;

public interface IBranchRepository
{
    Task<IReadOnlyList<Sube>> GetByCompanyAsync(
        string companyCode,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The Sube? result allows null, so callers must handle a record that does not exist.
    /// </summary>
    Task<Sube?> GetAsync(
        string companyCode,
        int subelerId,
        CancellationToken cancellationToken = default);

    Task<int> CreateAsync(
        string companyCode,
        Sube branch,
        CancellationToken cancellationToken = default);

    Task UpdateAsync(
        string companyCode,
        Sube branch,
        CancellationToken cancellationToken = default);

    Task DeleteAsync(
        string companyCode,
        int subelerId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The nullable excludeSubelerId names one record to leave out of the subeKodu check.
    /// </summary>
    Task<bool> CodeExistsAsync(
        string companyCode,
        int subeKodu,
        int? excludeSubelerId,
        CancellationToken cancellationToken = default);
}
