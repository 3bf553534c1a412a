/*
 * Returns the previous and next record IDs around a given ID. After the Cari and CariKartGor
 * checks it queries the customer repository and copies PreviousCariID and NextCariID into new
 * CariSiraliKayitNo objects. Source and target use the same field names, and the catch block turns
 * any exception into a failed Response.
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
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Domain.Entities.Customer;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerOrderRecordGet
{
    public class GetCustomerOrderRecordGetRequestHandler
        : IRequestHandler<GetCustomerOrderRecordGetRequest, Response<GetCustomerOrderRecordGetResponse>>
    {
        private readonly UserPermissionService _permission;
        private readonly ICustomerRepository _customerRepository;

        public GetCustomerOrderRecordGetRequestHandler(
            IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission, ICustomerRepository customerRepository)
        {
            _permission = permission;
            _customerRepository = customerRepository;
        }

        public async Task<Response<GetCustomerOrderRecordGetResponse>> Handle(
            GetCustomerOrderRecordGetRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (!_permission.UserPermissions.Cari) throw new ForbiddenException();
                if (!_permission.UserPermissions.CariKartGor) throw new ForbiddenException();

                // No empty-result check follows, so zero rows gives a success Response with an
                // empty Data list.
                var result = await _customerRepository.GetCustomerOrderRecordIdAsync(request.ID);

                // Each row becomes a new CariSiraliKayitNo that holds only the two ID fields.
                var response = new GetCustomerOrderRecordGetResponse()
                {
                    Data = result.Select(x => new CariSiraliKayitNo()
                    {
                        PreviousCariID = x.PreviousCariID,
                        NextCariID = x.NextCariID
                    }).ToList()
                };

                return Response<GetCustomerOrderRecordGetResponse>.SuccessResult(response);
            }
            catch (Exception ex)
            {
                // The failure message is the fixed prefix plus ex.Message.
                return Response<GetCustomerOrderRecordGetResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
