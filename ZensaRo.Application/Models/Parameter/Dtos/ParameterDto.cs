/*
 * Carries the same five values as Parametre under English names with identical types, so each
 * member pairs one to one with its counterpart.
 */
using System;

namespace ZensaRo.Application.Models.Parameter.Dtos
{
    public class ParameterDto
    {
        public int? ParameterID { get; set; }
        public string ParameterName { get; set; }
        public string Value { get; set; }
        public string Module { get; set; }
        public DateTime? CreatedAt { get; set; }
    }
}
