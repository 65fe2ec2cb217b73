/*
 * Carries two weighings, one at origin and one at destination, each with decimal net and gross
 * weights but a tare held as text, plus a synchronization type string.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class PesoTransportadoDTO
    {
        public PesoDTO PesoOrigem { get; set; }
        public PesoDTO PesoDestino { get; set; }
        public string TipoDeSincronizacao { get; set; }

        public class PesoDTO
        {
            public decimal PesoLiquido { get; set; }
            public string Tara { get; set; }
            public decimal PesoBruto { get; set; }
        }
    }
}
