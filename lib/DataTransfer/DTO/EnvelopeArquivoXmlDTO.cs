/*
 * Wraps an XML file's content as a string, together with an id.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class EnvelopeArquivoXmlDTO
    {
        public string ArquivoXml { get; set; }
        public int Id { get; set; }
    }
}
