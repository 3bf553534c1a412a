/*
 * Row of p_BankaHesaplariGetir_Full read through AppDbContext raw SQL; properties carry the column names.
 */
namespace ZensaRo.Application.Models.Bank.Dtos;

public class BankAccountsFullWithIdsDto : Entity.BankaHesaplariFull
{
}
