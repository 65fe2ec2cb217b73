/*
 * Carries an item's IPI values: situation code, CEnqIpi code, base, rate and value.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class IpiDTO
    {
        public decimal ValorIpi { get; set; }
        public decimal BaseCalculoIpi { get; set; }
        public string CstIpi { get; set; }
        public string CEnqIpi { get; set; }
        public decimal AliquotaIpi { get; set; }
    }
}
