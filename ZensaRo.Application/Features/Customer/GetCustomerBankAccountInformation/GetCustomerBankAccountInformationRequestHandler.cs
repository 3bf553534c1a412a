/*
 * Returns either bank-account details or basic customer data for one ID, chosen by the request's
 * IsAccount flag. After the Cari and CariKartGor checks, IsAccount true sends the ID to
 * GetByCariBankaHesaplariIdAsync and fills only CustomerBankAccountData. Any other value sends it
 * to GetByCarilerIdAsync and fills only CustomerData, so exactly one list is non-null in a
 * success. Any exception in the try is caught and returned as a Fail response with the Turkish
 * prefix and the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerBankAccountInformation
{
    public class GetCustomerBankAccountInformationRequestHandler : IRequestHandler<GetCustomerBankAccountInformationRequest, Response<GetCustomerBankAccountInformationResponse>>
    {
        private readonly UserPermissionService _permission;

        private readonly ICustomerRepository _customerRepository;

        public GetCustomerBankAccountInformationRequestHandler(IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission,
            ICustomerRepository customerRepository
            )
        {
            _permission = permission;
            _customerRepository = customerRepository;
        }

        public async Task<Response<GetCustomerBankAccountInformationResponse>> Handle(GetCustomerBankAccountInformationRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (!_permission.UserPermissions.Cari)
                {
                    throw new ForbiddenException();
                }
                if (!_permission.UserPermissions.CariKartGor)
                {
                    throw new ForbiddenException();
                }
                // Comparing the nullable bool to true sends both false and null to the else
                // branch; for example IsAccount null with ID 5 runs GetByCarilerIdAsync(5), not
                // the bank-account lookup.
                if (request.IsAccount == true)
                {
                    // No empty-result check follows, so an ID with no matching rows returns
                    // success with an empty CustomerBankAccountData list.
                    var cariBankaHesaplari = await _customerRepository.GetByCariBankaHesaplariIdAsync(request.ID);

                    return Response<GetCustomerBankAccountInformationResponse>.SuccessResult(new GetCustomerBankAccountInformationResponse
                    {
                        CustomerData = null,
                        CustomerBankAccountData = cariBankaHesaplari.Select(x => new CustomerBankAccountsDto
                        {
                            CustomerBankAccountId = x.CariBankaHesaplariID,
                            CustomerId = x.CariID,
                            BankName = x.BankaAdi,
                            BranchName = x.SubeAdi,
                            IbanNumber = x.IbanNo,
                            AccountNumber = x.HesapNumarasi,
                            SwiftCode = x.SwiftKodu,
                            CurrencyId = x.DovizID,
                            CustomerCode = x.CariKodu,
                            CustomerName = x.CariIsim
                        }).ToList()
                    });
                }
                else
                {
                    var carilerInformation = await _customerRepository.GetByCarilerIdAsync(request.ID);

                    return Response<GetCustomerBankAccountInformationResponse>.SuccessResult(new GetCustomerBankAccountInformationResponse
                    {
                        CustomerBankAccountData = null,
                        CustomerData = carilerInformation.Select(x => new CustomerDto
                        {
                            CustomerCode = x.CariKod,
                            CustomerName = x.CariIsim,
                        }).ToList()
                    });

                }

            }
            catch (Exception ex)
            {
                return Response<GetCustomerBankAccountInformationResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }
        }
    }
}
