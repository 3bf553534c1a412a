/*
 * Shapes the directory result as a list of account items, each holding one account's id, bank and
 * branch names, code, name and type.
 */
using System.Collections.Generic;

namespace ZensaRo.Application.Features.PreAccounting.BankAccountDirectory
{
	public class BankAccountDirectoryResponse
	{
		/// <summary>
		/// Starts as an empty list, so a result with no accounts serializes as empty rather than
		/// null.
		/// </summary>
		public List<BankAccountDirectoryItemDto> Data { get; set; } = new();
	}

	public class BankAccountDirectoryItemDto
	{
		public int? Id { get; set; }
		public string BankName { get; set; }
		public string BranchName { get; set; }
		public string AccountCode { get; set; }
		public string AccountName { get; set; }
		public string AccountType { get; set; }
	}
}
