/*
 * Updates a document-number counter. After the Fatura permission check, it passes the request's
 * Type and DocumentNumber to the invoice repository, maps the returned Sayaclar row into a
 * CounterDto, and returns it as a one-element list. A null row, a permission denial and any
 * repository failure all end as a failed Response carrying the exception message.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Invoice.GetInvoiceList;
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.Extensions.Caching.Memory;

namespace ZensaRo.Application.Features.Invoice.DocumentNoCounterUpdate;
public class DocumentNoCounterUpdateRequestHandler : IRequestHandler<DocumentNoCounterUpdateRequest, Response<DocumentNoCounterUpdateResponse>>
{
    private readonly UserPermissionService _permission;
    private readonly IInvoiceRepository _invoiceRepository;

    public DocumentNoCounterUpdateRequestHandler(IStoredProcedureRepository storedProcedureRepository,
        UserPermissionService permission,
        IInvoiceRepository invoiceRepository)
    {
        _permission = permission;
        _invoiceRepository = invoiceRepository;
    }

    public async Task<Response<DocumentNoCounterUpdateResponse>> Handle(DocumentNoCounterUpdateRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Fatura)
                throw new ForbiddenException();

            var counter = await _invoiceRepository.UpdateByDocumentNoCounterAsync(request.Type, request.DocumentNumber);
            // A null counter is raised as the not-found exception, which the catch below still
            // folds into a failed Response with that message text.
            if (counter is null)
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

            // Only these four fields of the counter row reach the caller.
            CounterDto counterDto = new CounterDto
            {
                CounterID = counter.SayacID,
                DocumentNumber = counter.BELGENO,
                Type = counter.TIP,
                Serial = counter.SERI,
            };

            // On success Data always holds exactly one CounterDto.
            return Response<DocumentNoCounterUpdateResponse>.SuccessResult(new DocumentNoCounterUpdateResponse
            {
                Data = new List<CounterDto> { counterDto }
            });
        }
        catch (Exception ex)
        {
            // Covers the permission denial, the not-found case and repository failures alike; the
            // caller sees only the prefixed message text.
            return Response<DocumentNoCounterUpdateResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}
