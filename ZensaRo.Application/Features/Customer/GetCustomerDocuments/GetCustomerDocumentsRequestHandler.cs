/*
 * Returns a customer's documents by running the p_StokBelgeleriGetir stored procedure for the
 * request's ID and projecting each CariBelgeler row into a CustomerDocumentDto. Handle checks the
 * two permission flags first, then runs the query, rejects an empty result and maps the rows. Any
 * exception thrown inside the try is caught, including the permission and no-records ones. It
 * comes back as a Fail response carrying the fixed Turkish prefix followed by the exception
 * message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerDocuments;

public class GetCustomerDocumentsRequestHandler : IRequestHandler<GetCustomerDocumentsRequest, Response<GetCustomerDocumentsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetCustomerDocumentsRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission )
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetCustomerDocumentsResponse>> Handle(GetCustomerDocumentsRequest request, CancellationToken cancellationToken)
    {
        try
        {
        // Both Cari and CariKartGor must be true; if either is false the request stops here,
        // before any database call.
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
                .ExecuteQueryAsync<Application.Models.Customer.Entity.CariBelgeler>("p_StokBelgeleriGetir", parameters);

            // A null result, null Data or zero rows all count as no records and raise
            // NoCustomerDocumentsFoundException, which the catch below converts into a failure
            // message.
            if (result == null || result.Data == null || !result.Data.Any())
            {
                throw new NoCustomerDocumentsFoundException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // Each row maps field for field to one DTO, so the list keeps the procedure's row
            // order and count.
            var customerDocumentDto = result.Data.Select(x => new Models.Customer.Dtos.CustomerDocumentDto
            {

                DocumentId = x.BelgeID,                        
                DocumentName = x.BelgeIsmi,                  
                Description = x.Aciklama,                      
                DocumentType = x.BelgeTuru,                   
                CreatedAt = x.KayitTarihi,                     
                CreatedBy = x.KayitYapanKullanici,            
                UpdatedAt = x.DuzenlemeTarihi,                 
                UpdatedBy = x.DuzenlemeYapanKullanici,         
                FileContent = x.Belge,                        
                RecordId = x.ID,                              
                Module = x.Modul  

                })
            .ToList();


            return Response<GetCustomerDocumentsResponse>
                .SuccessResult(new GetCustomerDocumentsResponse
                {
                    Data = customerDocumentDto
                });
        }
        catch (Exception ex)
        {
           return Response<GetCustomerDocumentsResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
