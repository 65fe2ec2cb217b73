/*
 * Binds the form that creates or edits a sale option DTO. Pick lists come from application caches;
 * each Id setter writes the id to the DTO and, where a list exists, copies the matching item's
 * display name into the DTO (empty string if no match), then notifies the form. Salva runs the
 * DTO's own Valida, sends it to the service, writes back Id and TimeStamp, saves the crop year and
 * discount rate as user preferences, and closes the view with true. Errors at any step are shown
 * as a message instead, and the cursor is reset.
 */
using DataTransfer.DTO;
using Facilities;
using Facilities.Caches;
using Facilities.classes;
using GRBase.viewModel;
using GarraNo.Presenters;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarraNo.ViewModels
{
    public class ManutencaoDeOpcaoDeVendaViewModel : VmBase
    {
        private readonly GRBase.generico.IView view;
        private readonly OpcaoDeVendaDTO opcao;

        public List<AnoAgricolaDTO> AnosAgricolas { get => Cache.AnoAgricolaCache.AnosAgricolas; }
        /// <summary>
        /// Only active stock items that have a culture, sorted by name; the list is rebuilt on
        /// every read, including the lookup in IdProduto's setter.
        /// </summary>
        public List<ItemDeEstoqueDTO> Produtos { get => Cache.ItemDeEstoqueCache.ItensAtivos.Where(item => item.IdCultura.HasValue).OrderBy(item => item.Nome).ToList(); }
        /// <summary>
        /// A new option (Id 0) offers only active companies; an existing one lists all companies so
        /// a seller deactivated later still appears.
        /// </summary>
        public List<EmpresaDTO> Vendedores { get => opcao.Id == 0 ? Cache.EmpresaCache.EmpresasAtivas : Cache.EmpresaCache.Empresas; }
        public List<UnidadeDeNegocioDTO> UnidadesDeNegocio { get => Cache.UnidadeDeNegocioCache.UnidadesFilhasAtivas; }
        public List<MoedaDTO> Moedas { get => Cache.MoedaCache.Moedas; }
        public List<ClienteFornecedorDTO> Compradores { get => Cache.ClienteFornecedorCache.ClientesAtivos; }

        /// <summary>
        /// The crop year's formatted name is copied into the DTO together with the id, so the DTO
        /// carries a display name without another cache lookup.
        /// </summary>
        public int IdAnoAgricola { get => opcao.IdAnoAgricola; set { if (IdAnoAgricola == value) return; opcao.IdAnoAgricola = value; var item = AnosAgricolas.FirstOrDefault(a => a.Id == opcao.IdAnoAgricola); opcao.NomeDoAnoAgricola = item == null ? string.Empty : item.AnoFormatado; NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => IdAnoAgricola); } }
        public int IdProduto { get => opcao.IdProduto; set { if (IdProduto == value) return; opcao.IdProduto = value; var item = Produtos.FirstOrDefault(a => a.Id == opcao.IdProduto); opcao.NomeDoProduto = item == null ? string.Empty : item.Nome; NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => IdProduto); } }
        public int IdVendedor { get => opcao.IdVendedor; set { if (IdVendedor == value) return; opcao.IdVendedor = value; var item = Vendedores.FirstOrDefault(a => a.Id == opcao.IdVendedor); opcao.NomeDoVendedor = item == null ? string.Empty : item.Nome; NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => IdVendedor); } }
        /// <summary>
        /// Business units have no name copied into the DTO, unlike the other ids.
        /// </summary>
        public int IdUnidadeDeNegocio { get => opcao.IdUnidadeDeNegocio; set { if (IdUnidadeDeNegocio == value) return; opcao.IdUnidadeDeNegocio = value; NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => IdUnidadeDeNegocio); } }
        public int IdMoeda { get => opcao.IdMoeda; set { if (IdMoeda == value) return; opcao.IdMoeda = value; var item = Moedas.FirstOrDefault(a => a.Id == opcao.IdMoeda); opcao.NomeDaMoeda = item == null ? string.Empty : item.Nome; NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => IdMoeda); } }
        /// <summary>
        /// NomeDoComprador is notified here because that read-only property shows the name this
        /// setter copies.
        /// </summary>
        public int IdComprador { get => opcao.IdComprador; set { if (IdComprador == value) return; opcao.IdComprador = value; var item = Compradores.FirstOrDefault(a => a.Id == opcao.IdComprador); opcao.NomeDoComprador = item == null ? string.Empty : item.Nome; notify(nameof(NomeDoComprador)); NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => IdComprador); } }

        public string NomeDoComprador { get => opcao.NomeDoComprador; }

        /// <summary>
        /// DateTime.MinValue counts as "no date" and shows as an empty string; equal text skips the
        /// write and the notification.
        /// </summary>
        public string DataDaOpcao { get => opcao.DataDaOpcao == DateTime.MinValue ? string.Empty : opcao.DataDaOpcao.ToString("dd/MM/yyyy"); set { if (string.Equals(DataDaOpcao, value, StringComparison.Ordinal)) return; opcao.DataDaOpcao = value.FormatAndParse(); NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => DataDaOpcao); } }
        /// <summary>
        /// decimal.Equals ignores scale, so 1.0 and 1.00 count as equal and cause no notification.
        /// </summary>
        public decimal Quantidade { get => opcao.Quantidade; set { if (decimal.Equals(Quantidade, value)) return; opcao.Quantidade = value; NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => Quantidade); } }
        public decimal Preco { get => opcao.Preco; set { if (decimal.Equals(Preco, value)) return; opcao.Preco = value; NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => Preco); } }
        public decimal TaxaDeDescontos { get => opcao.TaxaDeDescontos; set { if (decimal.Equals(TaxaDeDescontos, value)) return; opcao.TaxaDeDescontos = value; NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => TaxaDeDescontos); } }

        public ManutencaoDeOpcaoDeVendaViewModel(GRBase.generico.IView view, OpcaoDeVendaDTO opcao)
        {
            this.view = view;
            this.opcao = opcao;
        }

        public void Salva()
        {
            try
            {
                opcao.Valida();

                view.showWaitCursor();
                var retorno = WebserviceClients.Services.Vendas.SalvaOpcaoDeVenda(Login.SessionId, opcao);
                // The returned Id is written back, so a new option (Id 0) gets the id the server
                // assigned to it.
                opcao.Id = retorno.Id;
                opcao.TimeStamp = retorno.TimeStamp;

                // These preferences are written only after a successful save, because any
                // exception above jumps to the catch.
                Login.SetPreferencia("ID_ANO_AGRICOLA", opcao.IdAnoAgricola);
                Login.SetPreferencia("TAXA_DE_DESCONTOS_DE_OPCAO_DE_VENDAS", opcao.TaxaDeDescontos);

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
    }
}
