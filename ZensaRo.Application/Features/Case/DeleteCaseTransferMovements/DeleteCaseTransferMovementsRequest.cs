using System;
using System.ComponentModel.DataAnnotations;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Case.DeleteCaseTransferMovements
{
    /// <summary>
    /// Kasa aktarım hareketlerini silmek için gerekli parametreleri içermektedir.
    /// </summary>
    public class DeleteCaseTransferMovementsRequest : IRequest<Response<DeleteCaseTransferMovementsResponse>>
    {
        /// <summary>
        /// GuidID'ye göre filtre verir.
        /// </summary>
        [Required]
        [SwaggerSchema("GuidID (zorunlu)", Nullable = false)]
        public required string GuidID { get; set; }


        /// <summary>
        /// Silen Kullanıcı
        /// </summary>
        [SwaggerSchema("Silen Kullanıcı", Nullable = true)]
        public string? DeleteUser { get; set; }
    }
}
