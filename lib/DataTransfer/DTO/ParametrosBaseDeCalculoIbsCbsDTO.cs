/*
 * Groups the amounts that make up an item's IBS/CBS calculation base, plus the year of the taxable
 * event. The members are lowercase, and all are decimals except the int year, so unset parts read
 * 0.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ParametrosBaseDeCalculoIbsCbsDTO
    {
        public decimal valorBem { get; set; }
        public decimal pis { get; set; }
        public decimal outrosTributos { get; set; }
        public decimal multas { get; set; }
        public decimal juros { get; set; }
        public decimal iss { get; set; }
        public decimal impostoSeletivo { get; set; }
        public decimal icms { get; set; }
        public decimal frete { get; set; }
        public decimal encargos { get; set; }
        public decimal demaisImportancias { get; set; }
        public decimal cofins { get; set; }
        public int anoFatoGerador { get; set; }
    }
}
