/*
 * Carries one SEFAZ reply: access key, XML, status code and reason, and a success flag that is set
 * apart from CStat.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class RetornoSefazDTO
    {
        public string ChaveDeAcesso { get; set; }
        public string ArquivoXml { get; set; }
        public string XMotivo { get; set; }
        public string CStat { get; set; }
        public bool IsSucesso { get; set; }
    }
}
