/*
 * Carries an email template: subject, text and type, with the account and company it belongs to.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ModeloDeEmailDTO
    {
        public int IdConta { get; set; }
        public string Texto { get; set; }
        public string Assunto { get; set; }
        public string Tipo { get; set; }
        public int IdEmpresa { get; set; }
        public int Id { get; set; }
    }
}
