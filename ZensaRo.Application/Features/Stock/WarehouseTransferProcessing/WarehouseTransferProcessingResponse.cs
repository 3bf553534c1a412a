/*
 * Declares the validator and the response for warehouse transfer processing; a successful response
 * hands back only the integer id of the processed transfer.
 */
using ZensaRo.Application.Models;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Logging;

namespace ZensaRo.Application.Features.Stock.WarehouseTransferProcessing
{
    public class WarehouseTransferProcessingRequestValidator : AbstractValidator<WarehouseTransferProcessingRequest>
    {
        public WarehouseTransferProcessingRequestValidator()
        {
        }
    }

    public class WarehouseTransferProcessingResponse
    {
        public int WarehouseTransferId { get; set; }
    }
}
