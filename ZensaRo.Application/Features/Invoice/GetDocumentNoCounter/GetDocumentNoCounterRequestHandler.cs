/*
 * Looks up a document counter by its key and returns its document numbers with a display title.
 * Handle checks the Fatura permission and fetches counter rows through the invoice repository,
 * failing when nothing comes back. A switch picks one Turkish title for the key, and that title is
 * paired with every returned number.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Invoice;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;

namespace ZensaRo.Application.Features.Invoice.GetDocumentNoCounter;

public class GetDocumentNoCounterRequestHandler : IRequestHandler<GetDocumentNoCounterRequest, Response<GetDocumentNoCounterResponse>>
{
    private readonly UserPermissionService _permission;
    private readonly IInvoiceRepository _repository;

    public GetDocumentNoCounterRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        UserPermissionService permission,
        IInvoiceRepository invoiceRepository)
    {
        _permission = permission;
        _repository = invoiceRepository;
    }

    public async Task<Response<GetDocumentNoCounterResponse>> Handle(GetDocumentNoCounterRequest request, CancellationToken cancellationToken)
    {
        try
        {

            if (!_permission.UserPermissions.Fatura)
            {
                throw new ForbiddenException();
            }

            // A null result is treated as not found. An empty list is not null, so it yields a
            // success with empty Data.
            var data1 = await _repository.GetByDocumentNoCounterIdAsync(request.Type);

            if (data1 == null)
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            string baslik = "";
            // The title depends only on the key, so it is chosen once before the projection.
            // String switch matching is exact and case-sensitive, so FATURANO_sf falls to the
            // default.
            switch (request.Type)
            {
                case "FATURANO_SF":
                    baslik = "Satış Faturası";
                    break;
                case "FATURANO_AF":
                    baslik = "Alış Faturası";
                    break;
                case "FATURANO_SI":
                    baslik = "Satış İrsaliyesi";
                    break;
                case "FATURANO_AI":
                    baslik = "Alış İrsaliyesi";
                    break;
                case "FATURANO_MO":
                    baslik = "Alınan Sipariş";
                    break;
                case "FATURANO_SO":
                    baslik = "Verilen Sipariş";
                    break;
                case "FATURANO_TL":
                    baslik = "Talep";
                    break;
                case "FATURANO_TK":
                    baslik = "Teklif";
                    break;
                case "FATURANO_AG":
                    baslik = "Ambar Giriş";
                    break;
                case "FATURANO_AC":
                    baslik = "Ambar Çıkış";
                    break;
                // An unrecognised key still succeeds when the repository returned rows; only the
                // title marks it as unknown.
                default:
                    baslik = "Bilinmeyen Tip";
                    break;
            }


            // Every row gets the same title. For example, two rows for FATURANO_AF give two DTOs
            // with their own BELGENO values and the FATURANO_AF title.
            var data = data1.Select(data => new CounterDataDto
            {
                DocumentNumber = data.BELGENO,
                Title = baslik
            }).ToList();


            return Response<GetDocumentNoCounterResponse>.SuccessResult(new GetDocumentNoCounterResponse()
            {
                Data = data,
            });
        }
        catch (Exception ex)
        {
            // The not-found and permission exceptions also land here, so callers can tell them
            // apart only by the message text.
            return Response<GetDocumentNoCounterResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
