/*
 * Lists the contact people stored for a customer by running p_CariFirmaCalisanlari with the
 * request's ID and mapping each CariFirmaCalisanlari row to a CustomerCompanyEmployeesDto. The
 * permission checks come first, then the query, then an empty-result check, then the projection.
 * Every exception raised in the try is caught, whether it comes from the checks, the query or the
 * mapping. It is returned as a Fail response with the Turkish prefix and the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerCompanyEmployees;

public class GetCustomerCompanyEmployeesRequestHandler : IRequestHandler<GetCustomerCompanyEmployeesRequest, Response<GetCustomerCompanyEmployeesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetCustomerCompanyEmployeesRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission )
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetCustomerCompanyEmployeesResponse>> Handle(GetCustomerCompanyEmployeesRequest request, CancellationToken cancellationToken)
    {
        try
        {
        // Both flags are required; failing either throws before the parameters are even built.
        if (!_permission.UserPermissions.Cari)
                { throw new ForbiddenException();
             }


        if (!_permission.UserPermissions.CariKartGor)
        
                { throw new ForbiddenException();
             }
            var parameters = new Dictionary<string, object?>
            {
                { "ID", request.ID }
            };

            var result = await _storedProcedureRepository
                .ExecuteQueryAsync<Application.Models.Customer.Entity.CariFirmaCalisanlari>("p_CariFirmaCalisanlari", parameters);

            // No rows, a null result or null Data raise NoEmployeesOfTheCustomerException, so an
            // empty contact list is reported as a failure rather than as an empty success.
            if (result == null || result.Data == null || !result.Data.Any())
            {
                throw new NoEmployeesOfTheCustomerException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // The email and SMS send settings are copied straight from CalisanEmailGonder and
            // CalisanSmsGonder, one DTO per row in the same order.
            var customerCompanyEmployeesDto = result.Data.Select(x => new Models.Customer.Dtos.CustomerCompanyEmployeesDto
            {

                CustomerCompanyEmployeeId = x.CariFirmaCalisanlariID,  
                CustomerId = x.CariID,  
                FullName = x.CalisanAdSoyad,  
                PhoneNumber = x.CalisanCepTelefonu,
                Email = x.CalisanEMail,  
                SendEmail = x.CalisanEmailGonder,  
                JobTitle = x.CalisanGorevi,  
                ExtensionNumber = x.CalisanDahili,                 
                SendSms = x.CalisanSmsGonder  
                })
            .ToList();


            return Response<GetCustomerCompanyEmployeesResponse>
                .SuccessResult(new GetCustomerCompanyEmployeesResponse
                {
                    Data = customerCompanyEmployeesDto
                });
        }
        catch (Exception ex)
        {
           return Response<GetCustomerCompanyEmployeesResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
