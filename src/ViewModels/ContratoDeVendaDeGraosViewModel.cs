/*
 * Wraps one contract DTO (Contrato) for an editing screen. Each bound property reads and writes a
 * field of that shared object and raises a change notification. The id setters also look up a
 * display name in a cache and store it on the DTO. The constructor fills the deliveries grid, and
 * fills the linked-purchases grid only when the user has that permission; each grid ends with a
 * summary row computed live from the other rows. Salva validates, lets the view move weekend due
 * dates, and sends the contract to the service. It then copies back the returned id and timestamp,
 * remembers a new delivery place locally and closes the view.
 */
using CacheLocal = Facilities.Caches.CacheLocal;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using Infra.Type;
using Services = WebserviceClients.Services;
using Infra.TypeExtension;
using static Facilities.Caches.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GarraNo.ViewModels
{
    public class ContratoDeVendaDeGraosViewModel : VmBase
    {
        private readonly IView view;

        public bool IsModoConsulta { get; }

        /// <summary>
        /// Each flag calls Login.PodeAcessar with a numbered permission on every read. The
        /// constructor reads IsComprasVinculadasVisivel once to decide whether linked purchases are
        /// loaded at all.
        /// </summary>
        public bool IsComprasVinculadasVisivel => Login.PodeAcessar(1052);
        public bool IsVinculacaoDeComprasHabilitada => Login.PodeAcessar(1053);
        public bool IsDesvinculacaoDeComprasHabilitada => Login.PodeAcessar(1054);

        /// <summary>
        /// Every property below reads and writes this same object and keeps no copy, so whoever
        /// passed the DTO in sees each edit at once.
        /// </summary>
        public DataTransfer.DTO.ContratoDeVendaDeGraosDTO Contrato { get; }

        public string Tipo
        {
            get => Contrato.Tipo;
            set
            {
                // Each setter compares with the current value and returns early, so rebinding the
                // same value raises no notification. String comparisons are ordinal, so a change
                // of letter case alone still counts as a change.
                if (string.Equals(Tipo, value, StringComparison.Ordinal)) return;
                Contrato.Tipo = value;
                Notify(nameof(Tipo));
            }
        }

        public int IdAnoAgricola
        {
            get => Contrato.IdAnoAgricola;
            set
            {
                if (IdAnoAgricola == value) return;
                Contrato.IdAnoAgricola = value;
                // Keeps the stored display name in step with the id. When the cache has no match,
                // the name becomes null rather than keeping the previous one.
                var anoAgricola = AnoAgricolaCache.Consulta(Contrato.IdAnoAgricola);
                Contrato.NomeDoAnoAgricola = anoAgricola?.AnoFormatado;
                Notify(nameof(IdAnoAgricola));
            }
        }

        public string DataDoContrato
        {
            // DateTime.MinValue stands for an unset date and shows as empty text. Other dates show
            // as two-digit day, two-digit month and four-digit year, separated by slashes.
            get => Contrato.DataDoContrato == DateTime.MinValue ? string.Empty : Contrato.DataDoContrato.ToString("dd/MM/yyyy");
            set
            {
                // The incoming text is compared with the getter's formatted text, not with a
                // parsed date. Text in a different layout is therefore always passed to
                // FormatAndParse and written back.
                if (string.Equals(DataDoContrato, value, StringComparison.Ordinal)) return;
                Contrato.DataDoContrato = value.FormatAndParse();
                Notify(nameof(DataDoContrato));
            }
        }

        public string Situacao
        {
            get => Contrato.Situacao;
            set
            {
                if (string.Equals(Situacao, value, StringComparison.Ordinal)) return;
                Contrato.Situacao = value;
                Notify(nameof(Situacao));
            }
        }

        public string Numero
        {
            get => Contrato.Numero;
            set
            {
                if (string.Equals(Numero, value, StringComparison.Ordinal)) return;
                Contrato.Numero = value;
                Notify(nameof(Numero));
            }
        }

        public string NumeroDoContratoDoCliente
        {
            get => Contrato.NumeroDoContratoDoCliente;
            set
            {
                if (string.Equals(NumeroDoContratoDoCliente, value, StringComparison.Ordinal)) return;
                Contrato.NumeroDoContratoDoCliente = value;
                Notify(nameof(NumeroDoContratoDoCliente));
            }
        }

        public int IdEmpresa
        {
            get => Contrato.IdEmpresa;
            set
            {
                if (IdEmpresa == value) return;
                Contrato.IdEmpresa = value;
                var empresa = EmpresaCache.Consulta(Contrato.IdEmpresa);
                Contrato.NomeDaEmpresa = empresa?.Nome;
                Notify(nameof(IdEmpresa));
            }
        }

        public int IdUnidadeDeNegocio
        {
            get => Contrato.IdUnidadeDeNegocio;
            set
            {
                if (IdUnidadeDeNegocio == value) return;
                Contrato.IdUnidadeDeNegocio = value;
                Notify(nameof(IdUnidadeDeNegocio));
            }
        }

        public int IdCliente
        {
            get => Contrato.IdCliente;
            set
            {
                if (IdCliente == value) return;
                Contrato.IdCliente = value;
                var cliente = ClienteFornecedorCache.Consulta(Contrato.IdCliente);
                Contrato.NomeDoCliente = cliente?.Nome;
                Notify(nameof(IdCliente));
            }
        }

        public int IdCorretor
        {
            // The DTO stores "no broker" as null, while the bound property uses 0 for that case.
            // The setter maps 0 back to null, so choosing 0 clears the broker and also refreshes
            // its cached name.
            get => Contrato.IdCorretor ?? 0;
            set
            {
                if (IdCorretor == value) return;
                Contrato.IdCorretor = value == 0 ? null : (int?)value;
                var cliente = ClienteFornecedorCache.Consulta(Contrato.IdCorretor);
                Contrato.NomeDoCorretor = cliente?.Nome;
                Notify(nameof(IdCorretor));
            }
        }

        public int IdItemDeEstoque
        {
            get => Contrato.IdItemDeEstoque;
            set
            {
                if (IdItemDeEstoque == value) return;
                Contrato.IdItemDeEstoque = value;
                var produto = ItemDeEstoqueCache.Consulta(Contrato.IdItemDeEstoque);
                Contrato.NomeDoItemDeEstoque = produto?.Nome;
                Notify(nameof(IdItemDeEstoque));
            }
        }

        public string LocalDeEntrega
        {
            get => Contrato.LocalDeEntrega;
            set
            {
                if (string.Equals(LocalDeEntrega, value, StringComparison.Ordinal)) return;
                Contrato.LocalDeEntrega = value;
                Notify(nameof(LocalDeEntrega));
            }
        }

        public int VolumeNegociado
        {
            get => Contrato.VolumeNegociado;
            set
            {
                if (VolumeNegociado == value) return;
                Contrato.VolumeNegociado = value;
                // VolumeNegociadoSacas has no setter of its own, so it is notified here whenever
                // the volume it is derived from changes.
                Notify(nameof(VolumeNegociadoSacas));
                Notify(nameof(VolumeNegociado));
            }
        }

        /// <summary>
        /// The integer volume is cast to decimal before dividing, so fractions are kept: 6000 gives
        /// 100 and 6030 gives 100.5.
        /// </summary>
        public decimal VolumeNegociadoSacas => (decimal)Contrato.VolumeNegociado / 60;

        public string Criterio
        {
            get => Contrato.Criterio;
            set
            {
                if (string.Equals(Criterio, value, StringComparison.Ordinal)) return;
                Contrato.Criterio = value;
                Notify(nameof(Criterio));
            }
        }

        public string ResponsabilidadeDoFrete
        {
            get => Contrato.ResponsabilidadeDoFrete;
            set
            {
                if (string.Equals(ResponsabilidadeDoFrete, value, StringComparison.Ordinal)) return;
                Contrato.ResponsabilidadeDoFrete = value;
                Notify(nameof(ResponsabilidadeDoFrete));
            }
        }

        public decimal PrecoDeVenda
        {
            get => Contrato.PrecoDeVenda;
            set
            {
                if (decimal.Equals(PrecoDeVenda, value)) return;
                Contrato.PrecoDeVenda = value;
                Notify(nameof(PrecoDeVenda));
            }
        }

        public decimal Custos
        {
            get => Contrato.Custos;
            set
            {
                if (decimal.Equals(Custos, value)) return;
                Contrato.Custos = value;
                Notify(nameof(Custos));
            }
        }

        public string Observacoes
        {
            get => Contrato.Observacoes;
            set
            {
                if (string.Equals(Observacoes, value, StringComparison.Ordinal)) return;
                Contrato.Observacoes = value;
                Notify(nameof(Observacoes));
            }
        }

        public List<DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela> Parcelas => Contrato.Parcelas;
        public List<DataTransfer.DTO.AnoAgricolaDTO> AnosAgricolas => AnoAgricolaCache.AnosAgricolas;
        /// <summary>
        /// A new contract (Id 0) offers only active companies, while a saved contract lists every
        /// company, inactive ones included.
        /// </summary>
        public List<DataTransfer.DTO.EmpresaDTO> Empresas => Contrato.Id == 0 ? EmpresaCache.EmpresasAtivas : EmpresaCache.Empresas;
        public List<DataTransfer.DTO.UnidadeDeNegocioDTO> UnidadesDeNegocio => UnidadeDeNegocioCache.UnidadesFilhasAtivas;
        public List<DataTransfer.DTO.ClienteFornecedorDTO> Clientes => ClienteFornecedorCache.ClientesAtivos;
        public List<DataTransfer.DTO.ClienteFornecedorDTO> Fornecedores => ClienteFornecedorCache.ClientesFornecedoresAtivos;
        /// <summary>
        /// Offers only stock items that have a culture id, sorted by name. A new list is built on
        /// every read.
        /// </summary>
        public List<DataTransfer.DTO.ItemDeEstoqueDTO> ItensDeEstoque => ItemDeEstoqueCache.ItensAtivos
                                                                                           .Where(i => i.IdCultura != null)
                                                                                           .OrderBy(i => i.Nome)
                                                                                           .ToList();

        /// <summary>
        /// Both grid collections are created once and refilled in place by the load methods, so the
        /// view's bindings to them stay attached.
        /// </summary>
        public ExtendedBindingList<EntregaVM> Entregas { get; } = new ExtendedBindingList<EntregaVM>();
        public ExtendedBindingList<CompraVinculadaVM> ComprasVinculadas { get; } = new ExtendedBindingList<CompraVinculadaVM>();

        public string[] Situacoes => Constants.Constants.SituacoesDeContratosDeVendaDeGraos.Situacoes.ToArray();
        public string[] Criterios => Constants.Constants.CriteriosDePesoEClassificacaoDeContratos.Criterios.ToArray();
        /// <summary>
        /// Reads the locally cached list of delivery places. Salva adds any new place to that list
        /// after a successful save.
        /// </summary>
        public string[] LocaisDeEntrega => CacheLocal.LocaisDeEntregaDeContratosDeVendaDeGraos.ToArray();

        public ContratoDeVendaDeGraosViewModel(IView view, DataTransfer.DTO.ContratoDeVendaDeGraosDTO contrato, bool isModoConsulta)
        {
            this.view = view;
            Contrato = contrato;
            IsModoConsulta = isModoConsulta;
            // Loading happens in the constructor, so both grids and their summary rows exist
            // before the view binds. Without the permission, ComprasVinculadas stays empty.
            carregaEntregas();
            if (IsComprasVinculadasVisivel) carregaComprasVinculadas();
        }

        public void Salva()
        {
            try
            {
                // valida throws a single exception that lists every problem found. The catch below
                // shows it, and nothing is sent to the service.
                valida();

                // The weekend check runs only when this system parameter is set, and it skips
                // summary instalments.
                if (ParametroDeSistemaCache.IsAvisarSobreVencimentoDeContasAReceberEmFinalDeSemana)
                {
                    foreach (var parcela in Contrato.Parcelas)
                    {
                        if (!parcela.IsSummary && parcela.Data.IsSabadoOuDomingo())
                        {
                            // The view may propose another date. If it returns no value, the save
                            // stops without a message, and instalments already moved keep their
                            // new dates. A date still on a weekend, when the second parameter
                            // forbids it, throws and stops the save at this instalment.
                            var data = view.AjustaDataDeVencimento(parcela.Data);
                            if (!data.HasValue) return;
                            parcela.Data = data.Value;
                            if (parcela.Data.IsSabadoOuDomingo() && !ParametroDeSistemaCache.IsAceitarVencimentosDeContasAReceberEmFinalDeSemana) throw new Exception("Vencimento em final de semana não permitido!");
                        }
                    }
                }

                // This call and the one in finally act as a pair around the service call, so the
                // cursor is restored even when validation or the save fails.
                view.showWaitCursor();
                // The service returns the stored id and timestamp. Both are copied into the same
                // DTO, so the caller's object reflects the saved record.
                var id = Services.Vendas.SalvaContrato(Login.SessionId, Contrato);
                Contrato.Id = id.Id;
                Contrato.TimeStamp = id.TimeStamp;

                // Runs only after the service call succeeded. A non-blank place not yet in the
                // local list is added, and the list is replaced by a sorted copy, so
                // LocaisDeEntrega shows it in order on later reads.
                if (!string.IsNullOrWhiteSpace(Contrato.LocalDeEntrega) && !CacheLocal.LocaisDeEntregaDeContratosDeVendaDeGraos.Contains(Contrato.LocalDeEntrega))
                {
                    CacheLocal.LocaisDeEntregaDeContratosDeVendaDeGraos.Add(Contrato.LocalDeEntrega);
                    CacheLocal.LocaisDeEntregaDeContratosDeVendaDeGraos
                              = CacheLocal.LocaisDeEntregaDeContratosDeVendaDeGraos.OrderBy(l => l).ToList();
                }

                // The view is closed with true only on success. After any exception it is shown
                // the error and stays open.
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

        private void carregaEntregas()
        {
            try
            {
                // The list is cleared first so that reloading does not duplicate rows. The summary
                // row is always appended last.
                Entregas.ClearAll();
                foreach (var entrega in Contrato.Entregas)
                {
                    Entregas.AddItem(new EntregaVM(entrega));
                }

                // The summary keeps the contract itself, so its total is recomputed from
                // Contrato.Entregas on each read.
                Entregas.AddItem(new SumarioDasEntregasVM(Contrato));
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        private void carregaComprasVinculadas()
        {
            try
            {
                ComprasVinculadas.ClearAll();
                foreach (var compraVinculada in Contrato.ComprasVinculadas)
                {
                    ComprasVinculadas.AddItem(new CompraVinculadaVM(compraVinculada));
                }

                // The summary receives the whole binding list and leaves itself out by skipping
                // the last item, so it must stay the final row.
                ComprasVinculadas.AddItem(new SumarioDeComprasVinculadasVM(ComprasVinculadas));
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        private void valida()
        {
            var builder = new StringBuilder();

            if (string.IsNullOrEmpty(Contrato.Tipo)) builder.AppendLine("Tipo do contrato não informado!");
            if (Contrato.IdAnoAgricola == 0) builder.AppendLine("Ano não informado!");
            // Rejects dates outside the SQL Server datetime range. This also catches an unset
            // date, which is DateTime.MinValue.
            if (Contrato.DataDoContrato <= (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue
             || Contrato.DataDoContrato >= (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue)
                builder.AppendLine("Data do contrato inválida!");
            if (string.IsNullOrWhiteSpace(Contrato.Situacao)) builder.AppendLine("Situação não informada!");
            if (string.IsNullOrWhiteSpace(Contrato.Numero)) builder.AppendLine("Número do contrato não informado!");
            if (Contrato.IdEmpresa == 0) builder.AppendLine("Vendedor não informado!");
            if (Contrato.IdUnidadeDeNegocio == 0) builder.AppendLine("Unidade de negócio não informada!");
            if (Contrato.IdCliente == 0) builder.AppendLine("Cliente não informado!");
            if (Contrato.IdItemDeEstoque == 0) builder.AppendLine("Produto não informado!");
            if (string.IsNullOrEmpty(Contrato.Criterio)) builder.AppendLine("Critério de peso e classificação não informado!");
            if (string.IsNullOrEmpty(Contrato.ResponsabilidadeDoFrete)) builder.AppendLine("Responsabilidade do frete não informada!");
            // A price is required only for the fixed-price type. For the to-be-fixed type, Custos
            // must lie between 0 and 1000 inclusive.
            if (Contrato.Tipo == Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoFixo && Contrato.PrecoDeVenda == 0)
                builder.AppendLine("Preço não informado!");
            if (Contrato.Tipo == Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoAFixar
             && (Contrato.Custos < 0 || Contrato.Custos > 1000))
                builder.AppendLine("Custo não informado!");
            // The delivery quantities must add up exactly to the negotiated volume. With 6000
            // contracted, deliveries of 4000 and 1500 add up to 5500 and fail.
            if (Contrato.Entregas.Sum(c => c.Quantidade) != Contrato.VolumeNegociado) builder.AppendLine("Quantidade das entregas diferente da quantidade contratada!");
            if (builder.Length > 0) throw new Exception(builder.ToString());
        }

        /// <summary>
        /// A read-only grid row over one delivery. Its members are virtual so the summary row can
        /// replace them. The parameterless constructor leaves Entrega null, so only a subclass that
        /// overrides every member can use it.
        /// </summary>
        public class EntregaVM : VmBase
        {
            public DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Entrega Entrega { get; }

            public virtual DateTime? DataInicial => Entrega.DataInicial;
            public virtual DateTime? DataFinal => Entrega.DataFinal;
            public virtual int Quantidade => Entrega.Quantidade;

            public EntregaVM()
            {

            }

            public EntregaVM(DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Entrega entrega)
            {
                Entrega = entrega;
            }
        }

        public class SumarioDasEntregasVM : EntregaVM
        {
            private readonly DataTransfer.DTO.ContratoDeVendaDeGraosDTO contrato;

            /// <summary>
            /// The summary row shows blank dates, and its quantity sums the DTO's deliveries rather
            /// than the grid rows.
            /// </summary>
            public override DateTime? DataInicial => null;
            public override DateTime? DataFinal => null;
            public override int Quantidade => contrato.Entregas.Sum(e => e.Quantidade);

            public SumarioDasEntregasVM(DataTransfer.DTO.ContratoDeVendaDeGraosDTO contrato)
            {
                this.contrato = contrato;
            }
        }

        public class CompraVinculadaVM : VmBase
        {
            public DataTransfer.DTO.ContratoDeVendaDeGraosDTO.CompraVinculada CompraVinculada { get; }

            public virtual int? IdOrdem => CompraVinculada.IdOrdem;
            public virtual DateTime? DataDeElaboracao => CompraVinculada.DataDeElaboracao;
            public virtual string NomeDoFornecedor => CompraVinculada.NomeDoFornecedor;
            public virtual decimal QuantidadeKg => CompraVinculada.Quantidade;
            public virtual decimal Quantidade => CompraVinculada.Quantidade;
            public virtual decimal PrecoPorSaca60Kg
            {
                get
                {
                    // Zero quantity gives 0. Otherwise the quantity is divided by 60 and rounded
                    // to two places, then the value is divided by that count and rounded. Example:
                    // quantity 3000 and value 5000 give 50 and then 100.00.
                    if (CompraVinculada.Quantidade == 0) return 0;
                    var saca = decimal.Round(CompraVinculada.Quantidade / 60, 2);
                    return decimal.Round(CompraVinculada.Valor / saca, 2);
                }
            }
            public virtual decimal Valor => CompraVinculada.Valor;

            public CompraVinculadaVM()
            {

            }

            public CompraVinculadaVM(DataTransfer.DTO.ContratoDeVendaDeGraosDTO.CompraVinculada compraVinculada)
            {
                CompraVinculada = compraVinculada;
            }
        }

        public class SumarioDeComprasVinculadasVM : CompraVinculadaVM
        {
            private readonly ExtendedBindingList<CompraVinculadaVM> comprasVinculadas;

            /// <summary>
            /// Every row except the last one, which is this summary itself.
            /// </summary>
            private IEnumerable<CompraVinculadaVM> comprasVinculadasSemSumario => comprasVinculadas.Take(comprasVinculadas.Count - 1);

            public override int? IdOrdem => null;
            public override DateTime? DataDeElaboracao => null;
            public override string NomeDoFornecedor => null;
            public override decimal QuantidadeKg => comprasVinculadasSemSumario.Sum(c => c.QuantidadeKg);
            public override decimal Quantidade => comprasVinculadasSemSumario.Sum(c => c.QuantidadeKg);
            public override decimal PrecoPorSaca60Kg
            {
                get
                {
                    // Works from the summed quantity and value. When the rounded count is 0 the
                    // price is 0. Example: two rows of 3000 with values 5000 and 7000 give 100 and
                    // then 120.00.
                    var saca = decimal.Round(QuantidadeKg / 60, 2);
                    return saca == 0 ? 0 : decimal.Round(Valor / saca, 2);
                }
            }
            public override decimal Valor => comprasVinculadasSemSumario.Sum(c => c.Valor);

            public SumarioDeComprasVinculadasVM(ExtendedBindingList<CompraVinculadaVM> comprasVinculadas)
            {
                this.comprasVinculadas = comprasVinculadas;
            }
        }
    }
}
