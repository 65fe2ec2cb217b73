/*
 * Reads an NF-e XML file from disk and builds a customer/supplier record from the invoice's
 * recipient. The root element's versao attribute is read first because it decides which generated
 * schema type the XmlSerializer must use: "2.00", "3.10" or "4.00". Each branch looks up the
 * recipient's city in the given municipio list by IBGE code, then hands the recipient to the
 * carregaCliente overload for that schema, which maps it into a fresh ClienteFornecedorDTO. An
 * unsupported version or an unknown city code ends in an exception.
 */
using DataTransfer.DTO;
using Infra.Service;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace GarraNo.Builders
{
    /// <summary>
    /// Holds no fields, so each call to DesserializaDestinatario depends only on its arguments and
    /// the file's contents.
    /// </summary>
    public class ClienteBuilder
    {
        /// <summary>
        /// isCliente and isFornecedor are copied unchanged into the result. municipios is searched
        /// once, inside whichever version branch runs. Any failure to load or deserialize the file
        /// propagates to the caller.
        /// </summary>
        public ClienteFornecedorDTO DesserializaDestinatario(string xmlFileName, bool isCliente, bool isFornecedor, IEnumerable<MunicipioDTO> municipios)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            doc.XmlResolver = null;
            doc.Load(xmlFileName);

            XmlNode nfeProc = doc.DocumentElement;
            // A root element without a versao attribute makes the indexer return null, so reading
            // Value throws a NullReferenceException here.
            String versao = nfeProc.Attributes["versao"].Value;

            // The loaded document is written back into memory and rewound so it can be read a
            // second time. The version has to be known before the serializer type can be chosen,
            // and without resetting Position the reader would start at the end and find nothing to
            // deserialize.
            System.IO.MemoryStream memory = new System.IO.MemoryStream();
            doc.Save(memory);
            memory.Position = 0;
            XmlTextReader reader = new XmlTextReader(memory);
            reader.XmlResolver = null;

            ClienteFornecedorDTO clienteFornecedor = new ClienteFornecedorDTO()
            {
                DadosPix = new ClienteFornecedorDTO.DadosPixDTO(),
                Pais = new ClienteFornecedorDTO.PaisDTO()
                {
                    CodigoIso = Constants.VO.PaisVO.Brasil.CodigoIso,
                    CodigoRfb = Constants.VO.PaisVO.Brasil.CodigoRfb,
                    Nome = Constants.VO.PaisVO.Brasil.Nome
                }
            };

            // The comparison is an exact string match, so a file declaring "4.0" or " 4.00" falls
            // through to the unsupported-version exception.
            if (versao.Equals("2.00"))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(nfe200.TNfeProc));
                nfe200.TNfeProc notaFiscalVO = (nfe200.TNfeProc)serializer.Deserialize(reader);

                nfe200.TNFeInfNFe nfe = notaFiscalVO.NFe.infNFe;

                // If several entries share the same IBGE code, the first one in the list's order
                // is used. No match yields null, which is turned into an exception below so that
                // carregaCliente can read municipio.Id without a null check.
                MunicipioDTO municipio = municipios.Where(m => m.CodigoIBGE == nfe.dest.enderDest.cMun).FirstOrDefault();
                if (municipio == null)
                {
                    throw new Exception("Município com código de IBGE " + nfe.dest.enderDest.cMun + " não cadastrado!");
                }

                clienteFornecedor = carregaCliente(nfe.dest, isCliente, isFornecedor, municipio);
            }
            else if (versao.Equals("3.10"))
            {
                // Same steps as the 2.00 branch, using the 3.10 schema types. The three branches
                // must be kept in step when the lookup or its error handling changes.
                XmlSerializer serializer = new XmlSerializer(typeof(nfe310.TNfeProc));
                nfe310.TNfeProc notaFiscalVO = (nfe310.TNfeProc)serializer.Deserialize(reader);

                nfe310.TNFeInfNFe nfe = notaFiscalVO.NFe.infNFe;
                MunicipioDTO municipio = municipios.Where(m => m.CodigoIBGE == nfe.dest.enderDest.cMun).FirstOrDefault();
                if (municipio == null)
                {
                    throw new Exception("Município com código de IBGE " + nfe.dest.enderDest.cMun + " não cadastrado!");
                }

                clienteFornecedor = carregaCliente(nfe.dest, isCliente, isFornecedor, municipio);
            }
            else if (versao.Equals("4.00"))
            {
                // Same steps again with the 4.00 schema types.
                XmlSerializer serializer = new XmlSerializer(typeof(nfe400.TNfeProc));
                nfe400.TNfeProc notaFiscalVO = (nfe400.TNfeProc)serializer.Deserialize(reader);

                nfe400.TNFeInfNFe nfe = notaFiscalVO.NFe.infNFe;
                MunicipioDTO municipio = municipios.Where(m => m.CodigoIBGE == nfe.dest.enderDest.cMun).FirstOrDefault();
                if (municipio == null)
                {
                    throw new Exception("Município com código de IBGE " + nfe.dest.enderDest.cMun + " não cadastrado!");
                }

                clienteFornecedor = carregaCliente(nfe.dest, isCliente, isFornecedor, municipio);
            }
            else
            {
                // Reached for every versao value other than the three exact strings above,
                // including an empty one.
                throw new Exception("XML versão " + versao + " não suportada!");
            }

            return clienteFornecedor;
        }

        /// <summary>
        /// Maps a 2.00 recipient into a new DTO. Some values are fixed rather than read from the
        /// file: Ativo is true, the country is Brasil, the billing form is a fixed text, and the
        /// category, Pix and bank-account collections start empty. Nome and NomeFantasia both
        /// receive xNome, and Numero, Complemento and Bairro are passed through Left with 10, 40
        /// and 40. municipio must not be null, because its Id is read directly.
        /// </summary>
        private ClienteFornecedorDTO carregaCliente(nfe200.TNFeInfNFeDest destinatarioNFe, bool isCliente, bool isFornecedor, MunicipioDTO municipio)
        {
            // ItemElementName records which element the Item value came from. For a recipient
            // written as a CNPJ element, juridica is true and Item goes to Cnpj. Any other element
            // name, such as CPF, leaves Cnpj null and puts Item into Cpf.
            Boolean juridica = destinatarioNFe.ItemElementName == nfe200.ItemChoiceType3.CNPJ;

            return new ClienteFornecedorDTO
            {
                IsCliente = isCliente,
                IsFornecedor = isFornecedor,

                Juridica = juridica,
                Cnpj = juridica ? destinatarioNFe.Item : null,
                Cpf = juridica ? null : destinatarioNFe.Item,
                Nome = destinatarioNFe.xNome,
                NomeFantasia = destinatarioNFe.xNome,
                Logradouro = destinatarioNFe.enderDest.xLgr,
                Numero = destinatarioNFe.enderDest.nro.Left(10),
                Complemento = destinatarioNFe.enderDest.xCpl.Left(40),
                Bairro = destinatarioNFe.enderDest.xBairro.Left(40),
                Cep = destinatarioNFe.enderDest.CEP,
                Telefone = new FormatadorDeTelefone().Formata(destinatarioNFe.enderDest.fone),
                Ativo = true,
                InscricaoEstadual = destinatarioNFe.IE,
                Municipio = municipio,
                IdMunicipio = municipio.Id,
                FormaDeCobranca = "Não especificado",
                Pais = new ClienteFornecedorDTO.PaisDTO
                {
                    CodigoIso = Constants.VO.PaisVO.Brasil.CodigoIso,
                    CodigoRfb = Constants.VO.PaisVO.Brasil.CodigoRfb,
                    Nome = Constants.VO.PaisVO.Brasil.Nome
                },
                IdsCategorias = new List<int>(),
                DadosPix = new ClienteFornecedorDTO.DadosPixDTO(),
                ContasCorrentes = new List<ClienteFornecedorDTO.ContaCorrenteDTO>()
            };
        }

        /// <summary>
        /// Same mapping for the 3.10 recipient type. Any change to a field here must be repeated in
        /// the other two overloads, or imports will differ by NF-e version.
        /// </summary>
        private ClienteFornecedorDTO carregaCliente(nfe310.TNFeInfNFeDest destinatarioNFe, bool isCliente, bool isFornecedor, MunicipioDTO municipio)
        {
            // Uses the 3.10 ItemChoiceType3 enum. The generated enums are distinct types, so each
            // overload compares against its own.
            Boolean juridica = destinatarioNFe.ItemElementName == nfe310.ItemChoiceType3.CNPJ;

            return new ClienteFornecedorDTO
            {
                IsCliente = isCliente,
                IsFornecedor = isFornecedor,

                Juridica = juridica,
                Cnpj = juridica ? destinatarioNFe.Item : null,
                Cpf = juridica ? null : destinatarioNFe.Item,
                Nome = destinatarioNFe.xNome,
                NomeFantasia = destinatarioNFe.xNome,
                Logradouro = destinatarioNFe.enderDest.xLgr,
                Numero = destinatarioNFe.enderDest.nro.Left(10),
                Complemento = destinatarioNFe.enderDest.xCpl.Left(40),
                Bairro = destinatarioNFe.enderDest.xBairro.Left(40),
                Cep = destinatarioNFe.enderDest.CEP,
                Telefone = new FormatadorDeTelefone().Formata(destinatarioNFe.enderDest.fone),
                Ativo = true,
                InscricaoEstadual = destinatarioNFe.IE,
                Municipio = municipio,
                IdMunicipio = municipio.Id,
                FormaDeCobranca = "Não especificado",
                Pais = new ClienteFornecedorDTO.PaisDTO
                {
                    CodigoIso = Constants.VO.PaisVO.Brasil.CodigoIso,
                    CodigoRfb = Constants.VO.PaisVO.Brasil.CodigoRfb,
                    Nome = Constants.VO.PaisVO.Brasil.Nome
                },
                IdsCategorias = new List<int>(),
                DadosPix = new ClienteFornecedorDTO.DadosPixDTO(),
                ContasCorrentes = new List<ClienteFornecedorDTO.ContaCorrenteDTO>()
            };
        }

        /// <summary>
        /// Same mapping for the 4.00 recipient type, with identical fixed values and the same Left
        /// lengths.
        /// </summary>
        private ClienteFornecedorDTO carregaCliente(nfe400.TNFeInfNFeDest destinatarioNFe, bool isCliente, bool isFornecedor, MunicipioDTO municipio)
        {
            // Same CNPJ-versus-other test, using the 4.00 enum.
            Boolean juridica = destinatarioNFe.ItemElementName == nfe400.ItemChoiceType3.CNPJ;

            return new ClienteFornecedorDTO
            {
                IsCliente = isCliente,
                IsFornecedor = isFornecedor,

                Juridica = juridica,
                Cnpj = juridica ? destinatarioNFe.Item : null,
                Cpf = juridica ? null : destinatarioNFe.Item,
                Nome = destinatarioNFe.xNome,
                NomeFantasia = destinatarioNFe.xNome,
                Logradouro = destinatarioNFe.enderDest.xLgr,
                Numero = destinatarioNFe.enderDest.nro.Left(10),
                Complemento = destinatarioNFe.enderDest.xCpl.Left(40),
                Bairro = destinatarioNFe.enderDest.xBairro.Left(40),
                Cep = destinatarioNFe.enderDest.CEP,
                Telefone = new FormatadorDeTelefone().Formata(destinatarioNFe.enderDest.fone),
                Ativo = true,
                InscricaoEstadual = destinatarioNFe.IE,
                Municipio = municipio,
                IdMunicipio = municipio.Id,
                FormaDeCobranca = "Não especificado",
                Pais = new ClienteFornecedorDTO.PaisDTO
                {
                    CodigoIso = Constants.VO.PaisVO.Brasil.CodigoIso,
                    CodigoRfb = Constants.VO.PaisVO.Brasil.CodigoRfb,
                    Nome = Constants.VO.PaisVO.Brasil.Nome
                },
                IdsCategorias = new List<int>(),
                DadosPix = new ClienteFornecedorDTO.DadosPixDTO(),
                ContasCorrentes = new List<ClienteFornecedorDTO.ContaCorrenteDTO>()
            };
        }
    }
}
