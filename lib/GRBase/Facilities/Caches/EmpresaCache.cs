/*
 * Loads the companies through the administration service on first read and looks them up by id or
 * by exact CNPJ/CPF text. When two companies share the same text, the first match wins.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Facilities.classes;
using WebserviceClients.Services;

namespace Facilities.Caches
{
    public class EmpresaCache : CacheBase
    {
        List<EmpresaDTO> empresas;

        public List<EmpresaDTO> Empresas { get { if (empresas == null) Carrega(); return empresas; } }
        public List<EmpresaDTO> EmpresasAtivas => Empresas.Where(e => e.Ativa).ToList();

        public EmpresaDTO Consulta(int id) => Empresas.FirstOrDefault(e => e.Id == id);

        public EmpresaDTO ConsultaEmpresaPeloCnpjCpf(string cnpjCpf) => Empresas.FirstOrDefault(e => e.CnpjCpf == cnpjCpf);

        public override void Carrega() => empresas = Administracao.ListaEmpresas(Login.SessionId);
    }
}
