namespace ZensaRo.Application.Features.Invoice.BatchUpdateProcess;
