/*
 * Asks for one bank account's transactions, optionally limited to a date range given as text.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.PreAccounting.BankAccountTransactions
{
    public class BankAccountTransactionsRequest : IRequest<Response<BankAccountTransactionsResponse>>
    {
        public int AccountId { get; set; }
        /// <summary>
        /// Both dates may use "z" in place of ":", and the handler converts it before parsing.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }
}
