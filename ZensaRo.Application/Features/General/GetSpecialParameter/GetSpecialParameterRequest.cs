/*
 * Takes no input; each call asks for whatever GetSpecialParameters returns.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.General.GetSpecialParameter;

using System.ComponentModel.DataAnnotations;
 
public class GetSpecialParameterRequest : IRequest<Response<GetSpecialParameterResponse>>
{ 
}
