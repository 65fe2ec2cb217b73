/*
 * Edits one InscricaoEstadualDTO for a view. Each property reads and writes straight through to
 * that DTO and raises a change notification, and most setters return early when the value is
 * unchanged. Lookup lists are loaded on first read and kept in fields: companies come from
 * Cache.EmpresaCache, while accountants and company addresses come from service calls keyed by the
 * login session. Changing the company or accountant id clears the cached selection and copies the
 * new name into the DTO. Salva validates, sends the DTO to the sales service, copies back Id and
 * TimeStamp and closes the view. Errors are shown through the view instead of being thrown to the
 * caller.
 */
using Domain.selectable;
using Constants;
using Facilities.Caches;
using System;
using GRBase.generico;
using GRBase.viewModel;
using Infra.Type;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Services;
using Constants.VO;

namespace GarraNo.ViewModels
// ReSharper disable ReplaceWithOfType.3
{

/// <summary>
/// Inscrição Estadual ViewModel
/// </summary>
public class InscricaoEstadualViewModel : VmBase
{
    /// <summary>
    /// Used for wait cursors, error messages, the address selection dialog and closing after a
    /// successful save.
    /// </summary>
    private readonly IView view;
    /// <summary>
    /// The record under edit; every bound property reads and writes it, and Salva updates its Id
    /// and TimeStamp in place.
    /// </summary>
    private readonly InscricaoEstadualDTO inscricao;
    /// <summary>
    /// Readonly so the same bound list instance is kept; the Empresas getter fills it with Replace
    /// rather than assigning a new list.
    /// </summary>
    private readonly ExtendedBindingList<EmpresaDTO> empresas = new ExtendedBindingList<EmpresaDTO>();
    /// <summary>
    /// Null until SelecionaEndereco first loads the addresses; the IdEmpresa setter resets it so
    /// the next selection reloads for the new company.
    /// </summary>
    private List<EnderecoDeEmpresaDTO> enderecos;
    /// <summary>
    /// Null means not yet loaded; a failed load leaves it null, so the next read of Contabilistas
    /// retries the service call.
    /// </summary>
    private List<ContabilistaDTO> contabilistas;
    /// <summary>
    /// Cached result of the Empresa lookup; the IdEmpresa setter clears it.
    /// </summary>
    private EmpresaDTO empresa;
    /// <summary>
    /// Cached result of the Contabilista lookup; the IdContabilista setter clears it.
    /// </summary>
    private ContabilistaDTO contabilista;
    private bool modoConsulta;

    public bool IsModoConsulta
    {
        get { return modoConsulta; }
        set
        {
            if (modoConsulta == value) { return; }
            modoConsulta = value;
            notify(() => IsModoConsulta);
        }
    }

    /// <summary>
    /// Read-only mirror of the NFe flag; the IsEmissaoDeNFeHabilitada setter raises its
    /// notification.
    /// </summary>
    public bool IsCamposNFeVisiveis => inscricao.IsEmissaoDeNFeHabilitada;

    public ExtendedBindingList<EmpresaDTO> Empresas
    {
        get
        {
            try
            {
                // An empty list counts as not loaded, so if the cache yields no companies every
                // read repeats the lookup. The finally block resets the cursor even when the
                // cached list is returned.
                if (empresas.Any()) { return empresas; }
                empresas.Replace(recuperaEmpresas());
                return empresas;
            }
            catch (Exception ex)
            {
                // The error is shown and whatever the list holds, possibly nothing, is returned.
                view.showMessage(ex); return empresas;
            }
            finally
            {
                view.showDefaultCursor();
            }
        }
    }

    public List<string> AmbientesNFe => Constants.Constants.AmbientesNFe.Ambientes;

    public List<string> AmbientesMDFe => Constants.Constants.AmbientesMDFe.Ambientes;

    public List<string> AmbientesCTe => Constants.Constants.AmbientesCTe.Ambientes;

    public List<string> ModosNFe => Constants.Constants.ModosNFe.Modos;

    public List<string> ModosDeProcessamentoNFe => Constants.Constants.ModosDeProcessamentoNFe.Modos;

    public List<string> ModosCTe => Constants.Constants.ModosCTe.Modos;

    public List<string> PerfisEFD
    {
        get
        {
            // A leading empty entry gives the choice list a blank option, which the PerfilEFD
            // setter stores as null. A new list is built on every read.
            var perfis = new List<string> { string.Empty };
            perfis.AddRange(Constants.Constants.PerfisEFD.Perfis);

            return perfis;
        }
    }

    public List<IndicadorAtividadeSpedVO> IndicadoresAtividadesSped => IndicadorAtividadeSpedVO.Indicadores();

    public List<ContabilistaDTO> Contabilistas
    {
        get
        {
            try
            {
                // Unlike Empresas, an empty list that loaded without error is cached and not
                // fetched again.
                if (contabilistas != null) { return contabilistas; }
                view.showWaitCursor();
                // Only active accountants are kept, sorted by name.
                contabilistas = IRPFService.ListaContabilistas(Facilities.classes.Login.SessionId)
                                           .Where(c => c.Ativo)
                                           .OrderBy(c => c.Nome)
                                           .ToList();
                return contabilistas;
            }
            catch (Exception ex)
            {
                // The empty fallback is not stored, so the next read tries the service again.
                view.showMessage(ex); return new List<ContabilistaDTO>();
            }
            finally
            {
                view.showDefaultCursor();
            }
        }
    }

    /// <summary>
    /// Null when no company in the list has the DTO's IdEmpresa; a null result is not cached, so
    /// the search repeats on each read.
    /// </summary>
    public EmpresaDTO Empresa => empresa ?? (empresa = Empresas.FirstOrDefault(e => e.Id == inscricao.IdEmpresa));

    public ContabilistaDTO Contabilista => contabilista ?? (contabilista = Contabilistas.FirstOrDefault(c => c.Id == inscricao.IdContabilista));

    public bool Ativa
    {
        get { return inscricao.Ativa; }
        set
        {
            if (Ativa == value) { return; }
            inscricao.Ativa = value;
            notify(() => Ativa);
        }
    }

    public int IdEmpresa
    {
        get { return inscricao.IdEmpresa; }
        set
        {
            // Order matters: the cached company is cleared before Empresa is read so the lookup
            // uses the new id. Addresses are dropped because they belonged to the old company.
            // DescricaoDoEndereco is notified because it depends on the cleared address.
            if (IdEmpresa == value) { return; }
            inscricao.IdEmpresa = value;
            empresa = null;
            enderecos = null;
            inscricao.NomeDaEmpresa = Empresa?.Nome;
            inscricao.Endereco = null;
            notify("DescricaoDoEndereco");
            notify(() => IdEmpresa);
        }
    }

    public string Numero
    {
        get { return inscricao.Numero; }
        set
        {
            // string.Equals compares exactly, so changing null to an empty string counts as a
            // change and is notified.
            if (string.Equals(Numero, value)) { return; }
            inscricao.Numero = value;
            notify(() => Numero);
        }
    }

    public string Nome
    {
        get { return inscricao.Nome; }
        set
        {
            if (string.Equals(Nome, value)) { return; }
            inscricao.Nome = value;
            notify(() => Nome);
        }
    }

    /// <summary>
    /// Joins the parts with spaces, for example "Rua A 10 Centro Cidade - SP". A missing
    /// municipality leaves empty pieces, giving "Rua A 10 Centro  - ".
    /// </summary>
    public string DescricaoDoEndereco => inscricao.Endereco != null
         ? inscricao.Endereco.Logradouro + " " + inscricao.Endereco.Numero + " " + inscricao.Endereco.Bairro
                                         + " " + inscricao.Endereco.Municipio?.Nome
                                         + " - " + inscricao.Endereco.Municipio?.UnidadeDaFederacao?.Sigla
         : null;

    public string SerieNF
    {
        get { return inscricao.SerieNF; }
        set
        {
            if (string.Equals(SerieNF, value)) { return; }
            inscricao.SerieNF = value;
            notify(() => SerieNF);
        }
    }

    public string SerieMDFe
    {
        get { return inscricao.SerieMDFe; }
        set
        {
            if (string.Equals(SerieMDFe, value)) { return; }
            inscricao.SerieMDFe = value;
            notify(() => SerieMDFe);
        }
    }

    public string SerieCTe
    {
        get { return inscricao.SerieCTe; }
        set
        {
            if (string.Equals(SerieCTe, value)) { return; }
            inscricao.SerieCTe = value;
            notify(() => SerieCTe);
        }
    }

    public bool IsNumeracaoAutomatica
    {
        get { return inscricao.IsNumeracaoAutomatica; }
        set
        {
            if (IsNumeracaoAutomatica == value) { return; }
            inscricao.IsNumeracaoAutomatica = value;
            notify(() => IsNumeracaoAutomatica);
        }
    }
    
    public bool IsNumeracaoAutomaticaMDFe
    {
        get { return inscricao.IsNumeracaoAutomaticaMDFe; }
        set
        {
            if (IsNumeracaoAutomaticaMDFe == value) { return; }
            inscricao.IsNumeracaoAutomaticaMDFe = value;
            notify(() => IsNumeracaoAutomaticaMDFe);
        }
    }
    
    public bool IsNumeracaoAutomaticaCTe
    {
        get { return inscricao.IsNumeracaoAutomaticaCTe; }
        set
        {
            if (IsNumeracaoAutomaticaCTe == value) { return; }
            inscricao.IsNumeracaoAutomaticaCTe = value;
            notify(() => IsNumeracaoAutomaticaCTe);
        }
    }

    public bool IsEmissaoDeNFeHabilitada
    {
        get { return inscricao.IsEmissaoDeNFeHabilitada; }
        set
        {
            if (IsEmissaoDeNFeHabilitada == value) { return; }
            inscricao.IsEmissaoDeNFeHabilitada = value;
            // Enabling emission sets the defaults "Produção" and "Normal", and disabling it clears
            // both to null. These writes go to the DTO directly, so no notifications for
            // AmbienteNFe or ModoNFe are raised here.
            inscricao.AmbienteNFe = inscricao.IsEmissaoDeNFeHabilitada ? "Produção" : null;
            inscricao.ModoNFe = inscricao.IsEmissaoDeNFeHabilitada ? "Normal" : null;
            notify(() => IsCamposNFeVisiveis);
            notify(() => IsEmissaoDeNFeHabilitada);
        }
    }

    public string AmbienteNFe
    {
        get { return inscricao.AmbienteNFe; }
        set
        {
            if (string.Equals(AmbienteNFe, value)) { return; }
            inscricao.AmbienteNFe = value;
            notify(() => AmbienteNFe);
        }
    }
    
    public string AmbienteMDFe
    {
        get { return inscricao.AmbienteMDFe; }
        set
        {
            if (string.Equals(AmbienteMDFe, value)) { return; }
            inscricao.AmbienteMDFe = value;
            notify(() => AmbienteMDFe);
        }
    }
    
    public string AmbienteCTe
    {
        get { return inscricao.AmbienteCTe; }
        set
        {
            if (string.Equals(AmbienteCTe, value)) { return; }
            inscricao.AmbienteCTe = value;
            notify(() => AmbienteCTe);
        }
    }

    public string ModoNFe
    {
        get { return inscricao.ModoNFe; }
        set
        {
            if (string.Equals(ModoNFe, value)) { return; }
            inscricao.ModoNFe = value;
            notify(() => ModoNFe);
        }
    }
    
    public string ModoDeProcessamentoNFe
    {
        get { return inscricao.ModoDeProcessamentoNFe; }
        set
        {
            if (string.Equals(ModoDeProcessamentoNFe, value)) { return; }
            inscricao.ModoDeProcessamentoNFe = value;
            notify(() => ModoDeProcessamentoNFe);
        }
    }

    public string ModoCTe
    {
        get { return inscricao.ModoCTe; }
        set
        {
            if (string.Equals(ModoCTe, value)) { return; }
            inscricao.ModoCTe = value;
            notify(() => ModoCTe);
        }
    }

    public string PerfilEFD
    {
        // A null profile is shown as an empty string and an empty string is stored as null. This
        // setter has no equality check, so it always notifies.
        get { return inscricao.PerfilEFD ?? string.Empty; }
        set
        {
            inscricao.PerfilEFD = value == string.Empty ? null : value;
            notify(() => PerfilEFD);
        }
    }

    public int IdContabilista
    {
        // Zero stands for no accountant: the getter maps null to 0 and the setter maps 0 back to
        // null.
        get { return inscricao.IdContabilista ?? 0; }
        set
        {
            if (IdContabilista == value) { return; }
            inscricao.IdContabilista = value == 0 ? (int?)null : value;
            // The cache is cleared before Contabilista is read so the name is looked up for the
            // new id; the name becomes null when no active accountant matches.
            contabilista = null;
            inscricao.NomeDoContabilista = Contabilista?.Nome;
            notify(() => IdContabilista);
        }
    }

    public bool PossuiDireitoCreditoIcms
    {
        get { return inscricao.PossuiDireitoCreditoIcms; }
        set
        {
            if (PossuiDireitoCreditoIcms == value) { return; }
            inscricao.PossuiDireitoCreditoIcms = value;
            notify(() => PossuiDireitoCreditoIcms);
        }
    }

    public int IndicadorAtividadeSped
    {
        // Same 0 and null mapping as IdContabilista.
        get { return inscricao.IndicadorAtividadeSped ?? 0; }
        set
        {
            if (IndicadorAtividadeSped == value) { return; }
            inscricao.IndicadorAtividadeSped = value == 0 ? (int?)null : value;
            notify(() => IndicadorAtividadeSped);
        }
    }

    public InscricaoEstadualViewModel(IView view, InscricaoEstadualDTO inscricao, bool isModoConsulta)
    {
        this.view = view;
        this.inscricao = inscricao;
        // Assigned through the property, so passing true raises a notification. Nothing is loaded
        // here; the lists load on their first read.
        IsModoConsulta = isModoConsulta;
    }

    public void Salva()
    {
        try
        {
            view.showWaitCursor();
            // valida throws before the service call, so an invalid record is never sent and the
            // single message lists every problem found.
            valida();
            var novo = Vendas.SalvaInscricaoEstadual(Facilities.classes.Login.SessionId, inscricao);
            // Only Id and TimeStamp are copied back from the saved result; the view closes only
            // when the save succeeds.
            inscricao.Id = novo.Id;
            inscricao.TimeStamp = novo.TimeStamp;
            view.Fecha(true);
        }
        catch (Exception ex)
        {
            view.showMessage(ex);
        }
        finally
        {
            view.showDefaultCursor();
        }
    }

    public void SelecionaEndereco()
    {
        try
        {
            // Addresses are fetched once per company and reused on later selections until
            // IdEmpresa changes.
            if (enderecos == null)
            {
                view.showWaitCursor();
                enderecos = ContabilidadeGerencial.ListaEnderecosDeEmpresa(Facilities.classes.Login.SessionId, inscricao.IdEmpresa).ToList();
                // The cursor is reset here and again in finally, which also covers the path where
                // loading throws.
                view.showDefaultCursor();
            }
            var list = new ExtendedSelectableList();
            foreach (var e in enderecos)
            {
                // The caption uses the same layout as DescricaoDoEndereco, and Objeto carries the
                // source DTO so the chosen entry can be read back.
                var item = new SelectableItem
                {
                    Caption = e.Logradouro + " " + e.Numero + " " + e.Bairro + " " + e.NomeDoMunicipio + " - " + e.SiglaDoEstado,
                    Id = e.Id,
                    Objeto = e
                };
                list.Add(item);
            }
            var retorno = view.SelecionaItem("Selecione o endereço", null, list, false, false);
            // A null return means nothing was chosen, and the current address is kept.
            if (retorno == null) { return; }
            var novoEndereco = retorno.Objeto as EnderecoDeEmpresaDTO;
            // The chosen entry is copied into the nested address, municipality and state structure
            // of the registration DTO.
            inscricao.Endereco = new InscricaoEstadualDTO.EnderecoDTO
            {
                Id = novoEndereco.Id,
                Bairro = novoEndereco.Bairro,
                Cep = novoEndereco.Cep,
                Complemento = novoEndereco.Complemento,
                Logradouro = novoEndereco.Logradouro,
                Numero = novoEndereco.Numero,
                Municipio = new InscricaoEstadualDTO.MunicipioDTO
                {
                    CodigoIbge = novoEndereco.CodigoIbgeDoMunicipio,
                    Id = novoEndereco.IdMunicipio,
                    Nome = novoEndereco.NomeDoMunicipio,
                    UnidadeDaFederacao = new InscricaoEstadualDTO.UnidadeDaFederacaoDTO
                    {
                        CodigoIbge = novoEndereco.CodigoIbgeDoEstado,
                        Sigla = novoEndereco.SiglaDoEstado
                    }
                }
            };
            notify("DescricaoDoEndereco");
        }
        catch (Exception ex)
        {
            view.showMessage(ex);
        }
        finally
        {
            view.showDefaultCursor();
        }
    }

    public void RemovePerfilEFD()
    {
        // Goes through the PerfilEFD setter, which stores null and notifies.
        PerfilEFD = null;
    }

    public void DesvinculaContabilista()
    {
        // Goes through the IdContabilista setter, so the id becomes null and the cached accountant
        // and stored name are cleared too.
        IdContabilista = 0;
    }

    private List<EmpresaDTO> recuperaEmpresas()
    {
        try
        {
            view.showWaitCursor();

            // A new registration (Id 0) is offered only EmpresasAtivas, while a saved one lists
            // the full Empresas set; both are sorted by RazaoSocial.
            return inscricao.Id == 0
                ? Cache.EmpresaCache.EmpresasAtivas.OrderBy(e => e.RazaoSocial).ToList()
                : Cache.EmpresaCache.Empresas.OrderBy(e => e.RazaoSocial).ToList();
        }
        catch (Exception ex)
        {
            view.showMessage(ex); return new List<EmpresaDTO>();
        }
        finally
        {
            view.showDefaultCursor();
        }
    }

    private void valida()
    {
        // Collects every failed rule, one line each, so the user sees all problems at once.
        StringBuilder erro = new StringBuilder();
        if (inscricao.IdEmpresa == 0)
        {
            erro.AppendLine("Empresa/produtor não informado!");
        }
        if (string.IsNullOrEmpty(inscricao.Numero))
        {
            erro.AppendLine("Número da inscrição não informado!");
        }
        if (string.IsNullOrEmpty(inscricao.Nome))
        {
            erro.AppendLine("Propriedade não informada!");
        }
        // An address is required only when NFe emission is enabled.
        if (inscricao.IsEmissaoDeNFeHabilitada && inscricao.Endereco?.Id == null)
        {
            erro.AppendLine("Endereço não informado!");
        }
        
        // A series given for MDFe requires an environment; whitespace-only values count as empty.
        if (!string.IsNullOrWhiteSpace(inscricao.SerieMDFe) && string.IsNullOrWhiteSpace(inscricao.AmbienteMDFe))
        {
            erro.AppendLine("Ambiente MDFe não informado!");
        }

        // The processing mode must be the exact text "Não se aplica" only when NFe is off.
        // Example: NFe enabled with "Não se aplica" fails the first rule; NFe disabled with a null
        // mode fails the second, since null differs from that text.
        if (inscricao.IsEmissaoDeNFeHabilitada && inscricao.ModoDeProcessamentoNFe == "Não se aplica")
        {
            erro.AppendLine("Modo de processamento incompatível com NFe!");
        }
        else if (!inscricao.IsEmissaoDeNFeHabilitada && inscricao.ModoDeProcessamentoNFe != "Não se aplica")
        {
            erro.AppendLine("Modo de processamento incompatível com notas fiscais não eletrônicas!");
        }
        
        // All collected messages are thrown together, and Salva shows them through the view.
        if (erro.Length > 0) { throw new Exception(erro.ToString()); }
    }
}
}
