/*
 * Handles the transaction-description request: it checks two permission flags, reads every
 * description through the customer repository and copies each Aciklama value into a
 * CustomerTransactionDescription. Success and failure both come back as a Response value, because
 * the try block turns any exception, including the permission one, into a failed result.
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

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionDescription
{
    public class GetCustomerTransactionDescriptionRequestHandler
        : IRequestHandler<GetCustomerTransactionDescriptionRequest, Response<GetCustomerTransactionDescriptionResponse>>
    {
        private readonly UserPermissionService _permission;
        private readonly ICustomerRepository _customerRepository;

        public GetCustomerTransactionDescriptionRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission, ICustomerRepository customerRepository)
        {
            _permission = permission;
            _customerRepository = customerRepository;
        }

        public async Task<Response<GetCustomerTransactionDescriptionResponse>> Handle(
            GetCustomerTransactionDescriptionRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both Cari and CariHareketGor must be true; the ForbiddenException thrown by
                // either check is caught below and returned as a failure, not propagated.
                if (!_permission.UserPermissions.Cari) throw new ForbiddenException();
                if (!_permission.UserPermissions.CariHareketGor) throw new ForbiddenException();

                var result = await _customerRepository.GetCustomerTransactionDescriptionAsync();

                // An empty repository result still succeeds, with an empty Data list.
                var response = new GetCustomerTransactionDescriptionResponse()
                {
                    Data = result.Select(x => new CustomerTransactionDescription()
                    {
                        Description = x.Aciklama
                    }).ToList()
                };

                return Response<GetCustomerTransactionDescriptionResponse>.SuccessResult(response);
            }
            catch (Exception ex)
            {
                // The failure message is a fixed prefix followed by the exception's own message.
                return Response<GetCustomerTransactionDescriptionResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
