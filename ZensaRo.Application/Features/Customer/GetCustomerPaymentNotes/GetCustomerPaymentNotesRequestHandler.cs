/*
 * Returns the payment notes of one record. After the Cari and CariKartGor checks it reads them
 * through the customer repository by ID and maps each row to a CustomerPaymentNoteDto. Unlike the
 * products, notes and route handlers, it raises no not-found error, so zero rows gives a success
 * Response with an empty list. The catch block turns any exception into a failed Response.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Repositories;
using ZensaRo.Application.Models.Customer.Dtos;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerPaymentNotes
{
    public class GetCustomerPaymentNotesRequestHandler
        : IRequestHandler<GetCustomerPaymentNotesRequest, Response<GetCustomerPaymentNotesResponse>>
    {
        private readonly UserPermissionService _permission;
        private readonly ICustomerRepository _customerRepository;

        public GetCustomerPaymentNotesRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission, ICustomerRepository customerRepository)
        {
            _permission = permission;
            _customerRepository = customerRepository;
        }

        public async Task<Response<GetCustomerPaymentNotesResponse>> Handle(
            GetCustomerPaymentNotesRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (!_permission.UserPermissions.Cari) throw new ForbiddenException();
                if (!_permission.UserPermissions.CariKartGor) throw new ForbiddenException();

                // The lookup uses the request ID as given, and the result is enumerated once by
                // the Select below.
                var result = await _customerRepository.GetByCariOdemenNotlariIdAsync(request.ID);

                var response = new GetCustomerPaymentNotesResponse()
                {
                    Data = result.Select(x => new CustomerPaymentNoteDto()
                    {
                        Id = x.ID,
                        CustomerId = x.CariID,
                        PaymentAmount = x.OdemeTutari,
                        PromisedPaymentDate = x.TahattutEdilenOdemeTarihi,
                        CreatedAt = x.KayitTarihi,
                        CreatedBy = x.KayitEdenKullanici,
                        IsDeleted = x.Silindi,
                        PaymentNote = x.OdemeNotu,
                        TransactionDate = x.IslemTarihi
                    }).ToList()
                };

                return Response<GetCustomerPaymentNotesResponse>.SuccessResult(response);
            }
            catch (Exception ex)
            {
                // ex.Message follows the fixed prefix, so permission failures also come back in
                // this form.
                return Response<GetCustomerPaymentNotesResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
