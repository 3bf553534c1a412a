/*
 * Builds connection strings synchronously: one for a given company code and one for the master
 * database.
 */
namespace ZensaRo.Domain.Interfaces;

public interface ICompanyDatabaseConnectionFactory
{
    string BuildForCompany(string companyCode);
    string BuildForMaster();
}
