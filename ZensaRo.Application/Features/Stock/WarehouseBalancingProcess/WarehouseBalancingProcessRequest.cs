/*
 * Runs the stock levelling for one warehouse and reports whether it finished. The handler checks
 * the stock-count permission, then calls the stock repository's WarehouseBalancingProcess with the
 * requested warehouse id and gets back a flag. Both outcomes of the flag produce a success
 * response. Completed tells the two apart, and a matching description comes with each. Only an
 * exception, including a denied permission, gives a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Logging;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Stock.WarehouseBalancingProcess
{
    public class WarehouseBalancingProcessRequest : IRequest<Response<WarehouseBalancingProcessResponse>>
    {
        /// <summary>
        /// The required modifier forces callers to set WarehouseID, so the -1 initialiser is never
        /// the value that reaches the handler.
        /// </summary>
        [SwaggerSchema("DepoID (zorunlu)", Nullable = false)]
        [Required]
        public required int WarehouseID { get; set; } = -1;
    }

    public class WarehouseBalancingProcessRequestHandler : IRequestHandler<WarehouseBalancingProcessRequest, Response<WarehouseBalancingProcessResponse>>
    {
        UserPermissionService _permission;
        IStockRepository _stockRepository;
        public WarehouseBalancingProcessRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
        {
            _permission = permission;
            _stockRepository = stockRepository;
        }

        public async Task<Response<WarehouseBalancingProcessResponse>> Handle(WarehouseBalancingProcessRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // A null permission value fails the `!= true` test and is refused just like false.
                if (_permission.UserPermissions.StokStokSayim != true)
                {
                    throw new ForbiddenException();
                }
                // Nothing in this handler checks the warehouse id; whatever value is sent goes
                // straight to the repository.
                var Completed=await _stockRepository.WarehouseBalancingProcess(request.WarehouseID);
                // A false result is not an error. It still returns SuccessResult, and only
                // Completed false and the failure description show that the levelling did not
                // happen.
                if (Completed == true)
                {
                    return Response<WarehouseBalancingProcessResponse>.SuccessResult(new WarehouseBalancingProcessResponse
                    {
                        Completed = Completed,
                        Description = "Eşitleme işlemi tamamlanmıştır."
                    });
                }
                    return Response<WarehouseBalancingProcessResponse>.SuccessResult(new WarehouseBalancingProcessResponse
                {
                    Completed = Completed,
                    Description = "Eşitleme işlemi yapılamamıştır!!!."
                });
            }
            catch (System.Exception ex)
            {
                // The ForbiddenException thrown above is caught here as well, so the caller gets a
                // Fail response with the exception's message, not a thrown exception.
                return Response<WarehouseBalancingProcessResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
            }
        }
    }
    public class WarehouseBalancingProcessRequestValidator : AbstractValidator<WarehouseBalancingProcessRequest>
    {
        public WarehouseBalancingProcessRequestValidator()
        {
        }
    }

    public class WarehouseBalancingProcessResponse
    {
        /// <summary>
        /// Defaults to true, so any code that builds this response without setting Completed
        /// reports success.
        /// </summary>
        public bool Completed { get; set; } = true;
        public string Description { get; set; } = string.Empty;
    }
}
