/*
 * Request body for saving a bank credit card. Each property maps to a p_BankaKrediKartiKaydet
 * parameter.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.Bank.CreateBankCreditCard;
public class CreateBankCreditCardRequest : IRequest<Response<CreateBankCreditCardResponse>>
{
    /// <summary>
    /// Unlike the other save requests, this Id is not nullable, so it is always sent as a number.
    /// </summary>
    public int Id { get; set; }
    public int AccountId { get; set; }
    public bool IsActive { get; set; }
    public string Description { get; set; }
    public string CardNumber { get; set; }
    public bool IsEnabled { get; set; }
    public decimal CardLimit { get; set; }
    public string ExpiryDate { get; set; }
    public int CutOffDay { get; set; }
    public int PaymentDay { get; set; }
    /// <summary>
    /// These empty-string defaults mean an omitted value reaches the procedure as an empty string.
    /// </summary>
    public string Description1 { get; set; } = string.Empty;
    public string Description2 { get; set; } = string.Empty;
    public string CreatedBy { get; set; }
    public string CurrencyType { get; set; } = string.Empty;
}
