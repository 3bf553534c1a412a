/*
 * Returns the line details of one receipt and maps each row to a CustomerDetailDto. It first makes
 * the same two permission checks as the other customer handlers, then asks
 * ICustomerRepository.GetCustomerDetailAsync for the rows matching ReceiptNo and Type. There is no
 * empty-result check here, so a receipt with no lines comes back as a success with an empty list.
 * Any exception in the try becomes a Fail response with the Turkish prefix and the exception
 * message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Customer;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;



namespace ZensaRo.Application.Features.Customer.GetCustomerDetailShow
{
    public class GetCustomerDetailShowRequestHandler : IRequestHandler<GetCustomerDetailShowRequest, Models.Response<GetCustomerDetailShowResponse>>
    {
        private readonly UserPermissionService _permission;

        private readonly ICustomerRepository _customerRepository;

        public GetCustomerDetailShowRequestHandler(IStoredProcedureRepository storedProcedureRepository,
            UserPermissionService permission,
            ICustomerRepository customerRepository
            )
        {
            _permission = permission;
            _customerRepository = customerRepository;
        }

        public async Task<Models.Response<GetCustomerDetailShowResponse>> Handle(GetCustomerDetailShowRequest request, CancellationToken cancellationToken)
        {
            try
            {

                // Cari and CariKartGor must both be true; a ForbiddenException here is caught
                // below and returned as a failure.
                if (!_permission.UserPermissions.Cari)
                {
                    throw new ForbiddenException();
                }


                if (!_permission.UserPermissions.CariKartGor)

                {
                    throw new ForbiddenException();
                }

                // ReceiptNo and Type are passed through unchanged; the validator adds no checks,
                // so whatever strings arrive reach the repository.
                var cariDetay = await _customerRepository.GetCustomerDetailAsync(request.ReceiptNo, request.Type);

                return Models.Response<GetCustomerDetailShowResponse>
                    .SuccessResult(new GetCustomerDetailShowResponse
                    {
                        Data = cariDetay.Select(x => new CustomerDetailDto
                        {
                            ParentId = x.UstID,
                            Type = x.Tip,
                            StockName = x.StokIsim,
                            Quantity = x.Miktar,
                            Price = x.Fiyat,
                            StockCode = x.StokKodu,
                            Vat = x.Kdv,
                            Description1 = x.Aciklama1,
                            Description2 = x.Aciklama2,
                            Description3 = x.Aciklama3,
                            Description4 = x.Aciklama4,
                            IsVatIncluded = x.KdvDahil,
                            DiscountedAmount = x.IndirimliTutar,
                            DiscountAmount = x.IndirimTutari,
                            VatAmount = x.KdvTutari,
                            DiscountedUnitPriceExcludingVat = x.KdvsizIndirimliBirimFiyat
                        }).ToList()
                    });

            }
            catch (Exception ex)
            {
                return Models.Response<GetCustomerDetailShowResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
            }
        }
    }
}
