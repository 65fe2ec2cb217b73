using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ParametrosBaseDeCalculoIbsCbsDTO
    {
        public string valorBem { get; set; }
        public string pis { get; set; }
        public string outrosTributos { get; set; }
        public string multas { get; set; }
        public string juros { get; set; }
        public string iss { get; set; }
        public string impostoSeletivo { get; set; }
        public string icms { get; set; }
        public string frete { get; set; }
        public string encargos { get; set; }
        public string demaisImportancias { get; set; }
        public string cofins { get; set; }
        public string anoFatoGerador { get; set; }
    }
}
