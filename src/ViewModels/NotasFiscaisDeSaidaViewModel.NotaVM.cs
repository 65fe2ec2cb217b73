/*
 * Turns outgoing invoice rows into display objects and builds a totals row from them. NotaVM reads
 * through to a NotasFiscaisDeSaidaDTO.Nota. It shows zero amounts as null, so the cells appear
 * blank. Atualiza copies a freshly loaded NotaFiscalDeSaidaDTO back into that row and then
 * notifies bindings. SumarioVM reads the same shared list live. It sums amounts over the rows that
 * are not cancelled and blanks every identifying column. The outer methods rebuild a note's
 * withholdings from the cached operation nature and then price them. AtualizaNaturezasDeOperacoes
 * must run before AplicaValorTotalDasRetencoes, because it creates the list that the second method
 * fills in.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using GRBase.viewModel;
using Infra.Type;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarraNo.ViewModels {
	public partial class NotasFiscaisDeSaidaViewModel : VmBase {
		public partial class NotaVM : VmBase {
			public NotasFiscaisDeSaidaDTO.Nota Nota { get; }
			public virtual string NumerosDosContratos => Nota.NumerosDosContratos;
			public virtual decimal ValorTotalDosProdutos => Nota.ValorTotalDosProdutos;
			public virtual decimal ValorAcrescimosEDescontos => Nota.ValorAcrescimosEDescontos;
			public virtual decimal ValorLiquido => Nota.ValorLiquido;
			public virtual string TextoDispensaConfirmacao {
				get {
					return !Nota.DispensaConfirmacao
						? "Não"
						: "Sim";
				}
			}
			public virtual DateTime? DataDaConfirmacaoDeEntrega => Nota.DataDaConfirmacaoDeEntrega;
			public virtual decimal? ValorLiquidoConfirmado {
				get {
					if(Nota.ValorLiquidoConfirmado == 0)
						return null;
					return Nota.ValorLiquidoConfirmado;
				}
			}
			/// <summary>
			/// A single IdFatura takes precedence; otherwise the list of ids is joined, and with
			/// neither the cell is null.
			/// </summary>
			public virtual string IdsFaturas {
				get {
					if(Nota.IdFatura.HasValue)
						return Nota.IdFatura.Value.ToString();
					if(Nota.IdsFaturas != null)
						return Nota.IdsFaturas.ToSeparatedString();
					return null;
				}
			}
			public virtual decimal? ValorTotalDasDuplicatas {
				get {
					if(Nota.ValorTotalDasDuplicatas == 0)
						return null;
					return Nota.ValorTotalDasDuplicatas;
				}
			}
			public virtual decimal? ValorRecebido {
				get {
					if(Nota.ValorRecebido == 0)
						return null;
					return Nota.ValorRecebido;
				}
			}
			public virtual DateTime? DataRecebimento => Nota.DataRecebimento;
			public virtual decimal? ValorTotalLiquidoDoFrete {
				get {
					return (Nota.ValorTotalLiquidoDoFrete == null || Nota.ValorTotalLiquidoDoFrete == 0)
										? null
										: Nota.ValorTotalLiquidoDoFrete;
				}
			}
			public virtual string NomeDaTransportadora => Nota.Transportadora?.Nome;
			public virtual string PlacaDoVeiculo => Nota.PlacaDoVeiculo;
			public virtual string ChaveDeAcesso => Nota.ChaveDeAcesso;
			public virtual string NumeroDoProtocoloDeAverbacao => Nota.NumeroDoProtocoloDeAverbacao;

			public NotaVM() {
			}

			public NotaVM(NotasFiscaisDeSaidaDTO.Nota nota) {
				Nota = nota;
			}

			public void Atualiza(NotaFiscalDeSaidaDTO nota) {
				// Only distinct, non-null unit abbreviations are kept, joined with ", ", so items
				// in kg and kg give "kg".
				Nota.AbreviaturaDaUnidadeDeMedida = nota.Itens.Where(i => i.AbreviaturaDaUnidadeDeMedida != null).Select(i => i.AbreviaturaDaUnidadeDeMedida).Distinct().ToSeparatedString(", ");
				Nota.Cfops = nota.Itens.Where(i => i.CfopSaida != null).Select(i => i.CfopSaida.Value).Distinct().ToList();
				Nota.CnpjCpfDoCliente = nota.CnpjCpfDoCliente;
				Nota.DataDeCarregamento = nota.DataDeCarregamento;
				Nota.DataDeEmissao = nota.DataDeEmissao;
				Nota.DataDeSaida = nota.DataDeSaida;
				Nota.DispensaConfirmacao = nota.DispensaConfirmacao;
				Nota.Id = nota.Id;
				Nota.IdCliente = nota.IdCliente;
				Nota.IdEmpresa = nota.IdEmpresa;
				Nota.IdFatura = nota.IdFatura;
				// A missing state registration is stored as 0.
				Nota.IdInscricaoEstadual = nota.IdInscricaoEstadual ?? 0;
				Nota.IdPedido = nota.IdPedido;
				// Assumes NaturezaDeOperacao and Tipo are loaded; a null there throws here.
				Nota.NomeDaNaturezaDaOperacao = nota.NaturezaDeOperacao.Descricao;
				Nota.NomeDaEmpresa = nota.NomeDaEmpresa;
				Nota.NomeDoCliente = nota.NomeDoCliente;
				Nota.NomeDoTipo = nota.Tipo.Nome;
				Nota.NomesDosProdutos = nota.Itens.Where(i => i.ItemDeEstoque?.Nome != null).Select(i => i.ItemDeEstoque?.Nome).Distinct().ToSeparatedString();
				Nota.NumerosDosContratos = nota.Itens.Where(i => i.NumeroDoContrato != null).Select(i => i.NumeroDoContrato).Distinct().ToList().ToSeparatedString();
				Nota.NomeDaInscricaoEstadual = nota.NumeroDaInscricaoEstadual;
				Nota.NumeroDoPedido = nota.NumeroDoPedido;
				Nota.NumeroNotaFiscal = nota.NumeroNotaFiscal;
				// Sums all item quantities regardless of their units.
				Nota.Quantidade = nota.Itens.Sum(i => i.Quantidade);
				Nota.SerieNotaFiscal = nota.SerieNotaFiscal;
				Nota.ValorAcrescimosEDescontos = nota.ValorAcrescimosEDescontos;
				Nota.ValorLiquido = nota.ValorLiquido;
				Nota.ValorRecebido = nota.ValorRecebido;
				Nota.ValorTotalDasDuplicatas = nota.ValorTotalDasDuplicatas;
				Nota.ValorTotalDosProdutos = nota.ValorTotalDosProdutos;
				Nota.ValorLiquidoConfirmado = nota.ValorLiquidoConfirmado;
				// Raised after every field is copied, so bound views reread the updated row at
				// once.
				NotifyAll();
			}
		}

		public class SumarioVM : NotaVM {
			private readonly ExtendedBindingList<NotaVM> notasVM;

			/// <summary>
			/// Recomputed on each read: every entry except the list's last, minus cancelled notes,
			/// so totals follow list changes without refresh.
			/// </summary>
			private IEnumerable<NotasFiscaisDeSaidaDTO.Nota> Notas
				=> notasVM.Take(notasVM.Count - 1).Where(n => n.SituacaoNFe != "Cancelada").Select(n => n.Nota);

			public override int? Id => null;
			public override int? IdEmpresa => null;
			public override string NomeDaEmpresa => null;
			public override string NomeFantasiaDaEmpresa => null;
			public override string InscricaoEstadual => null;
			public override int? NumeroNotaFiscal => null;
			public override string SerieNotaFiscal => null;
			public override DateTime? DataDeEmissao => null;
			public override DateTime? DataDeSaida => null;
			public override DateTime? DataDeCarregamento => null;
			public override string AnoAgricola => null;
			public override string NomeDoTipo => null;
			public override string NaturezaDaOperacao => null;
			public override string SituacaoNFe => null;
			public override string Cfops => null;
			public override string NumeroDoPedido => null;
			public override string NomeDoCliente => null;
			public override string CnpjCpfDoCliente => null;
			public override string NomesDosProdutos => null;
			public override string NomesDosLocaisDeArmazenagem => null;
			public override string AbreviaturaDaUnidadeDeMedida => null;
			public override decimal? Quantidade {
				get {
					// Sums only when the notes share at most one unit. For example, 10 kg and 5 kg
					// give 15, while kg mixed with another unit gives null; an empty list gives 0.
					return Notas.Select(n => n.AbreviaturaDaUnidadeDeMedida).Distinct().Count() <= 1
								? (decimal?)Notas.Sum(n => n.Quantidade)
								: null;
				}
			}
			public override decimal? QuantidadeConfirmada {
				get {
					// Mixed units give 0, and the check below then turns 0 or any non-positive
					// total into null.
					var soma = Notas.Select(n => n.AbreviaturaDaUnidadeDeMedida).Distinct().Count() <= 1
								? (decimal?)Notas.Sum(n => n.QuantidadeConfirmada)
								: 0;
					return soma > 0 ? soma : null;
				}
			}
			public override string NumerosDosContratos => null;
			public override decimal ValorTotalDosProdutos => Notas.Sum(n => n.ValorTotalDosProdutos);
			public override decimal ValorAcrescimosEDescontos => Notas.Sum(n => n.ValorAcrescimosEDescontos);
			public override decimal ValorLiquido => Notas.Sum(n => n.ValorLiquido);
			public override string TextoDispensaConfirmacao => null;
			public override DateTime? DataDaConfirmacaoDeEntrega => null;
			public override decimal? ValorLiquidoConfirmado => Notas.Sum(n => n.ValorLiquidoConfirmado);
			public override string IdsFaturas => null;
			public override decimal? ValorTotalDasDuplicatas => Notas.Sum(n => n.ValorTotalDasDuplicatas);
			public override decimal? ValorRecebido => Notas.Sum(n => n.ValorRecebido);
			public override DateTime? DataRecebimento => null;
			public override decimal? ValorTotalLiquidoDoFrete => Notas.Sum(n => n.ValorTotalLiquidoDoFrete);
			public override string NomeDaTransportadora => null;
			public override string PlacaDoVeiculo {
				get {
					return null;
				}
			}
			public override string ChaveDeAcesso => null;
			public override string NumeroDoProtocoloDeAverbacao => null;

			public SumarioVM(ExtendedBindingList<NotaVM> notasVM) {
				this.notasVM = notasVM;
			}
		}

		/// <summary>
		/// Searches only active natures, so an inactive or unknown IdNaturezaDeOperacao leaves the
		/// note with no withholdings.
		/// </summary>
		private void AtualizaNaturezasDeOperacoes(NotaFiscalDeSaidaDTO nota) {
			try {
				var naturezasDeOperacoes = CacheLocal.NaturezasDeOperacoes.OrderBy(n => n.Nome).Where(n => n.IsAtiva).ToList();
				// Reset before the lookup, so withholdings from a previously chosen nature never
				// survive a change.
				nota.Retencoes = new List<NotaFiscalDeSaidaDTO.RetencaoDTO>();

				var naturezaDeOperacao = naturezasDeOperacoes.FirstOrDefault(n => n.Id == nota.IdNaturezaDeOperacao);
				if (naturezaDeOperacao == null)
					return;

				foreach (var retencao in naturezaDeOperacao.Retencoes) {
					// Copies the cached debit account id, name and percentage; Valor is filled
					// later by AplicaValorTotalDasRetencoes.
					var retencaoDTO = new NotaFiscalDeSaidaDTO.RetencaoDTO {
						IdContaDebito = retencao.ContaDebito.Id,
						NomeDaRetencao = retencao.Nome,
						Percentagem = retencao.Percentagem
					};

					nota.Retencoes.Add(retencaoDTO);
				}
			}
			catch (Exception ex) {
				view.showMessage(ex);
			}
			finally {
				view.showDefaultCursor();
			}
		}

		private void AplicaValorTotalDasRetencoes(NotaFiscalDeSaidaDTO nota) {
			// Each value is ValorLiquido times the percentage over 100, rounded to two places with
			// Math.Round's default to-even rule. For example, 1000.00 at 1.5% gives 15.00.
			foreach (var retencao in nota.Retencoes)
				retencao.Valor = Math.Round(nota.ValorLiquido * retencao.Percentagem / 100, 2);

			nota.ValorTotalDasRetencoes = nota.Retencoes.Sum(r => r.Valor);
			// The amount to receive is the net value minus all withholdings, for example 1000.00 −
			// 15.00 = 985.00.
			nota.ValorTotalParaRecebimento = nota.ValorLiquido - nota.ValorTotalDasRetencoes;
		}
	}
}
