/*
 * Holds the result of the aging lock check: the three raw result sets as DTO lists, plus the
 * verdict and a message for the user.
 */
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Models.Invoice.Entity;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Invoice.CustomerAgingInvoiceLockTransaction
{
    public class CustomerAgingInvoiceLockTransactionResponse
    {
        public List<CustomerAgingInvoiceLockOperationData1Dto> kayitlar { get; set; }
        public List<CustomerAgingInvoiceLockOperationData2Dto> alacaklar { get; set; }
        public List<CustomerAgingInvoiceLockOperationData3Dto> kapalialacaklar { get; set; }
        /// <summary>
        /// True lets the sale proceed. False means the aging limits block it, and Description
        /// explains why.
        /// </summary>
        public bool Actionable { get; set; }
        public string Description { get; set; }
    }
}
