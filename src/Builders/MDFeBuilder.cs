/*
 * Builds MDF-e manifest DTOs from one of three document sets: outgoing invoices, purchase invoices
 * or CTes. Each BuildMDFe overload takes the route (origin and destination municipality and state)
 * from the first document and the caches, fills the fixed header fields and empty lists, then
 * hands the manifest to the matching Adiciona method. That method appends the documents, the
 * vehicles and the predominant-product block. The Adiciona methods skip documents whose id is
 * already in the manifest, so feeding overlapping sets adds each document once; the caches are
 * only read.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using Infra.TypeExtension;
using Presentation.Infra.Context;
using System;
using System.Collections.Generic;
using System.Linq;
using Constants.VO;

namespace GarraNo.Builders
{
	public class MDFeBuilder
	{
		/// <summary>
		/// Route for outgoing invoices, decided by the first note only: origin is the
		/// registration's municipality when that note IsSaida, else the client's municipality;
		/// destination is the registration's municipality when it IsEntrada, else the delivery
		/// location's municipality, falling back to the client's. An empty sequence makes First()
		/// throw.
		/// </summary>
		public MDFeDTO BuildMDFe(int idEmpresa, InscricaoEstadualDTO inscricaoEstadual, IEnumerable<NotaFiscalDeSaidaDTO> notasFiscais)
		{
			var codigoIbgeMunicipioDeOrigem = notasFiscais.First().IsSaida ? inscricaoEstadual.Endereco.Municipio.CodigoIbge : notasFiscais.First().MunicipioDoCliente.CodigoIBGE;
			// A code missing from the cache leaves the municipality null; the state lookup then
			// matches nothing, so the header gets Id 0, state code "00" and null names rather than
			// an exception.
			var municipioDeOrigem = Cache.MunicipioCache.Municipios.FirstOrDefault(m => m.CodigoIBGE == codigoIbgeMunicipioDeOrigem);
			var ufDeOrigem = CacheLocal.UnidadesDaFederacao.FirstOrDefault(u => u.Id == municipioDeOrigem?.IdEstado);
			var codigoIbgeMunicipioDeDestino = notasFiscais.First().IsEntrada
				? inscricaoEstadual.Endereco.Municipio.CodigoIbge
				: notasFiscais.First().LocalDeEntrega?.Municipio?.CodigoIBGE ?? notasFiscais.First().MunicipioDoCliente.CodigoIBGE;
			var municipioDeDestino = Cache.MunicipioCache.Municipios.FirstOrDefault(m => m.CodigoIBGE == codigoIbgeMunicipioDeDestino);
			var ufDeDestino = CacheLocal.UnidadesDaFederacao.FirstOrDefault(u => u.Id == municipioDeDestino?.IdEstado);

			// CodigoDoManifesto is a random number from 1 to 99999998 padded to eight digits, e.g.
			// 4321 becomes "00004321". The state code is the state's Id padded to two digits, e.g.
			// 5 becomes "05". All lists start empty because the Adiciona methods only append to
			// them.
			var mdfe = new MDFeDTO()
			{
				Ambiente = inscricaoEstadual.AmbienteMDFe,
				DataDeEmissao = DateTime.Now,
				IdEmpresa = idEmpresa,
				IdInscricaoEstadual = inscricaoEstadual.Id,
				CodigoDaUFDoEmitente = inscricaoEstadual.Endereco.Municipio.UnidadeDaFederacao.CodigoIbge,
				CodigoDoManifesto = string.Format("{0:00000000}", new Random().Next(1, 99999999)),
				MunicipioDeOrigem = new MDFeDTO.MunicipioDTO
				{
					CodigoIbge = codigoIbgeMunicipioDeOrigem,
					Id = municipioDeOrigem?.Id ?? 0,
					Nome = municipioDeOrigem?.Nome,
					UnidadeDaFederacao = new MDFeDTO.UnidadeDaFederacaoDTO { CodigoIbge = string.Format("{0:00}", ufDeOrigem?.Id ?? 0), Id = ufDeOrigem?.Id ?? 0, Sigla = ufDeOrigem?.Sigla },
				},
				MunicipioDeDestino = new MDFeDTO.MunicipioDTO
				{
					CodigoIbge = codigoIbgeMunicipioDeDestino,
					Id = municipioDeDestino?.Id ?? 0,
					Nome = municipioDeDestino?.Nome,
					UnidadeDaFederacao = new MDFeDTO.UnidadeDaFederacaoDTO { CodigoIbge = string.Format("{0:00}", ufDeDestino?.Id ?? 0), Id = ufDeDestino?.Id ?? 0, Sigla = ufDeDestino?.Sigla },
				},
				Modal = 1,
				ModeloDoManifesto = 58,
				ProcessoDeEmissao = 0,
				SerieDoManifesto = inscricaoEstadual.SerieMDFe,
				TipoDeEmissao = 1,
				TipoDoEmitente = TipoDeEmitenteDeMDFeVO.CargaPropria.Codigo,
				VersaoDoProcessoDeEmissao = Context.CurrentVersion,
				VersaoModal = "3.00",
				InfoProdutoPredominante = new MDFeDTO.ProdutoPredominante(),
				NotasFiscais = new List<MDFeDTO.NotaFiscal>(),
				CTes = new List<MDFeDTO.CTe>(),
				Condutores = new List<MDFeDTO.Condutor>(),
				Veiculos = new List<MDFeDTO.Veiculo>()
			};

			// Fills NotasFiscais, Veiculos and InfoProdutoPredominante, which must already be
			// non-null at this point.
			AdicionaNotasFiscais(mdfe, notasFiscais);

			return mdfe;
		}
		/// <summary>
		/// Route for purchase invoices: origin is the supplier of the first note, destination is
		/// always the registration's own municipality. No vehicles are added on this path.
		/// </summary>
		public MDFeDTO BuildMDFe(int idEmpresa, InscricaoEstadualDTO inscricaoEstadual, IEnumerable<NotaFiscalDeCompraDTO> notasFiscais)
		{
			// First() throws on an empty sequence; a supplier missing from the cache stops the
			// build before any DTO is made.
			var fornecedor = Cache.ClienteFornecedorCache.Consulta(notasFiscais.First().IdFornecedor);

			if (fornecedor == null)
				throw new Exception("Fornecedor não encontrado!");

			var codigoIbgeMunicipioDeOrigem = fornecedor.Municipio.CodigoIBGE;
			var municipioDeOrigem = Cache.MunicipioCache.Municipios.FirstOrDefault(m => m.CodigoIBGE == codigoIbgeMunicipioDeOrigem);
			var ufDeOrigem = CacheLocal.UnidadesDaFederacao.FirstOrDefault(u => u.Id == municipioDeOrigem?.IdEstado);
			var codigoIbgeMunicipioDeDestino = inscricaoEstadual.Endereco.Municipio.CodigoIbge;
			var municipioDeDestino = Cache.MunicipioCache.Municipios.FirstOrDefault(m => m.CodigoIBGE == codigoIbgeMunicipioDeDestino);
			var ufDeDestino = CacheLocal.UnidadesDaFederacao.FirstOrDefault(u => u.Id == municipioDeDestino?.IdEstado);

			var mdfe = new MDFeDTO()
			{
				Ambiente = inscricaoEstadual.AmbienteMDFe,
				DataDeEmissao = DateTime.Now,
				IdEmpresa = idEmpresa,
				IdInscricaoEstadual = inscricaoEstadual.Id,
				CodigoDaUFDoEmitente = inscricaoEstadual.Endereco.Municipio.UnidadeDaFederacao.CodigoIbge,
				CodigoDoManifesto = string.Format("{0:00000000}", new Random().Next(1, 99999999)),
				MunicipioDeOrigem = new MDFeDTO.MunicipioDTO
				{
					CodigoIbge = codigoIbgeMunicipioDeOrigem,
					Id = municipioDeOrigem?.Id ?? 0,
					Nome = municipioDeOrigem?.Nome,
					UnidadeDaFederacao = new MDFeDTO.UnidadeDaFederacaoDTO { CodigoIbge = string.Format("{0:00}", ufDeOrigem?.Id ?? 0), Id = ufDeOrigem?.Id ?? 0, Sigla = ufDeOrigem?.Sigla },
				},
				MunicipioDeDestino = new MDFeDTO.MunicipioDTO
				{
					CodigoIbge = codigoIbgeMunicipioDeDestino,
					Id = municipioDeDestino?.Id ?? 0,
					Nome = municipioDeDestino?.Nome,
					UnidadeDaFederacao = new MDFeDTO.UnidadeDaFederacaoDTO { CodigoIbge = string.Format("{0:00}", ufDeDestino?.Id ?? 0), Id = ufDeDestino?.Id ?? 0, Sigla = ufDeDestino?.Sigla },
				},
				Modal = 1,
				ModeloDoManifesto = 58,
				ProcessoDeEmissao = 0,
				SerieDoManifesto = inscricaoEstadual.SerieMDFe,
				TipoDeEmissao = 1,
				TipoDoEmitente = TipoDeEmitenteDeMDFeVO.CargaPropria.Codigo,
				VersaoDoProcessoDeEmissao = Context.CurrentVersion,
				VersaoModal = "3.00",
				InfoProdutoPredominante = new MDFeDTO.ProdutoPredominante(),
				NotasFiscais = new List<MDFeDTO.NotaFiscal>(),
				CTes = new List<MDFeDTO.CTe>(),
				Condutores = new List<MDFeDTO.Condutor>(),
				Veiculos = new List<MDFeDTO.Veiculo>()
			};

			AdicionaNotasFiscais(mdfe, inscricaoEstadual, notasFiscais);

			return mdfe;
		}
		/// <summary>
		/// Route for CTes comes from the first CTe's start and end municipalities.
		/// InfoProdutoPredominante is left unset here because AdicionaCTes replaces it after adding
		/// the CTes.
		/// </summary>
		public MDFeDTO BuildMDFe(int idEmpresa, InscricaoEstadualDTO inscricaoEstadual, IEnumerable<CTeDTO> ctes)
		{
			var codigoIbgeMunicipioDeOrigem = ctes.First().MunicipioInicio.CodigoIbge;
			var municipioDeOrigem = Cache.MunicipioCache.Municipios.FirstOrDefault(m => m.CodigoIBGE == codigoIbgeMunicipioDeOrigem);
			var ufDeOrigem = CacheLocal.UnidadesDaFederacao.FirstOrDefault(u => u.Id == municipioDeOrigem?.IdEstado);
			var codigoIbgeMunicipioDeDestino = ctes.First().MunicipioFim.CodigoIbge;
			var municipioDeDestino = Cache.MunicipioCache.Municipios.FirstOrDefault(m => m.CodigoIBGE == codigoIbgeMunicipioDeDestino);
			var ufDeDestino = CacheLocal.UnidadesDaFederacao.FirstOrDefault(u => u.Id == municipioDeDestino?.IdEstado);

			var mdfe = new MDFeDTO()
			{
				Ambiente = inscricaoEstadual.AmbienteMDFe,
				DataDeEmissao = DateTime.Now,
				IdEmpresa = idEmpresa,
				IdInscricaoEstadual = inscricaoEstadual.Id,
				CodigoDaUFDoEmitente = inscricaoEstadual.Endereco.Municipio.UnidadeDaFederacao.CodigoIbge,
				CodigoDoManifesto = string.Format("{0:00000000}", new Random().Next(1, 99999999)),
				MunicipioDeOrigem = new MDFeDTO.MunicipioDTO
				{
					CodigoIbge = codigoIbgeMunicipioDeOrigem,
					Id = municipioDeOrigem?.Id ?? 0,
					Nome = municipioDeOrigem?.Nome,
					UnidadeDaFederacao = new MDFeDTO.UnidadeDaFederacaoDTO { CodigoIbge = string.Format("{0:00}", ufDeOrigem?.Id ?? 0), Id = ufDeOrigem?.Id ?? 0, Sigla = ufDeOrigem?.Sigla },
				},
				MunicipioDeDestino = new MDFeDTO.MunicipioDTO
				{
					CodigoIbge = codigoIbgeMunicipioDeDestino,
					Id = municipioDeDestino?.Id ?? 0,
					Nome = municipioDeDestino?.Nome,
					UnidadeDaFederacao = new MDFeDTO.UnidadeDaFederacaoDTO { CodigoIbge = string.Format("{0:00}", ufDeDestino?.Id ?? 0), Id = ufDeDestino?.Id ?? 0, Sigla = ufDeDestino?.Sigla },
				},
				Modal = 1,
				ModeloDoManifesto = 58,
				ProcessoDeEmissao = 0,
				SerieDoManifesto = inscricaoEstadual.SerieMDFe,
				TipoDeEmissao = 1,
				TipoDoEmitente = TipoDeEmitenteDeMDFeVO.PrestadorDeServico.Codigo,
				TipoDoTransportador = TipoDeTransportadorVO.Etc1.Codigo,
				VersaoDoProcessoDeEmissao = Context.CurrentVersion,
				VersaoModal = "3.00",
				NotasFiscais = new List<MDFeDTO.NotaFiscal>(),
				CTes = new List<MDFeDTO.CTe>(),
				Condutores = new List<MDFeDTO.Condutor>(),
				Veiculos = new List<MDFeDTO.Veiculo>()
			};

			AdicionaCTes(mdfe, inscricaoEstadual, ctes);

			return mdfe;
		}

		/// <summary>
		/// For each new note: builds the manifest note, adds its traction and trailer vehicles
		/// unless a vehicle with the same IdVeiculo is present, and fills the manifest's
		/// predominant-product block until it has a description. mdfe.InfoProdutoPredominante must
		/// not be null.
		/// </summary>
		public void AdicionaNotasFiscais(MDFeDTO mdfe, IEnumerable<NotaFiscalDeSaidaDTO> notasFiscais)
		{
			// The active registration of the note is only read in the IsEntrada branches below,
			// for the discharge municipality and CEP.
			static MDFeDTO.NotaFiscal criaNota(NotaFiscalDeSaidaDTO notaFiscal)
			{
				var inscricaoEstadual = CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == notaFiscal.IdInscricaoEstadual && i.Ativa);

				// Total weight in kg: each item's quantity times its unit's conversion factor,
				// rounded to 4 places per item; an unknown unit adds zero. E.g. 3 bags of quantity
				// 2 with factor 50 give 300.
				decimal peso = 0;

				foreach (var item in notaFiscal.Itens)
				{
					var unidade = Cache.UnidadeDeMedidaCache.Consulta(item.IdUnidadeDeMedida);
					peso += decimal.Round(item.Quantidade * (unidade?.FatorDeConversaoParaKg ?? decimal.Zero), 4);
				}

				// When no item converts to a weight, the sum of the volumes' net weights is used
				// instead, nulls counting as 0; no volumes gives 0.
				if (peso == decimal.Zero)
					peso = notaFiscal.Volumes?.Sum(v => v.PesoLiquido.GetValueOrDefault()) ?? decimal.Zero;

				// Extract stock items, merge equal products, then keep the heaviest; null when the
				// note has no stock items.
				var produtoPredominante = selecionaProdutoPredominante(consolidaProdutos(extraiProdutos(notaFiscal)));
				var codigoIbgeMunicipioDeDescarga = notaFiscal.IsEntrada
					? inscricaoEstadual.Endereco.Municipio.CodigoIbge
					: notaFiscal.LocalDeEntrega?.Municipio?.CodigoIBGE ?? notaFiscal.MunicipioDoCliente.CodigoIBGE;
				var municipioDeDescarga = Cache.MunicipioCache.Municipios.FirstOrDefault(m => m.CodigoIBGE == codigoIbgeMunicipioDeDescarga);

				// Unlike the header, a discharge municipality missing from the cache aborts the
				// whole call.
				if (municipioDeDescarga == null)
					throw new Exception("Municipio com o código do IBGE " + codigoIbgeMunicipioDeDescarga + " não encontrado!");

				// Here the state code is the plain Id text (5 gives "5"), not the two-digit form
				// used in the header.
				var ufDeDescarga = CacheLocal.UnidadesDaFederacao.FirstOrDefault(u => u.Id == municipioDeDescarga.IdEstado);
				// CEPs are stored without the hyphen, e.g. "12345-678" becomes "12345678"; the
				// delivery location's CEP wins over the note's own discharge CEP.
				var cepDescarregamento = notaFiscal.IsEntrada
					? inscricaoEstadual.Endereco.Cep.Replace("-", "")
					: notaFiscal.LocalDeEntrega?.Cep?.Replace("-", "") ?? notaFiscal.CepDescarregamento.Replace("-", "");

				// Both Quantidade and QuantidadeProdutoPredominante carry the note's total weight,
				// not the predominant product's share; the municipality name is cut to 60
				// characters.
				var mdfeNota = new MDFeDTO.NotaFiscal
				{
					CepCarregamento = notaFiscal.CepCarregamento.Replace("-", ""),
					CepDescarregamento = cepDescarregamento,
					ChaveDeAcesso = notaFiscal.ChaveDeAcesso,
					DataDeEmissao = notaFiscal.DataDeEmissao,
					DescricaoProdutoPredominante = produtoPredominante?.Descricao,
					IdNotaFiscalDeSaida = notaFiscal.Id,
					GtinProdutoPredominante = produtoPredominante?.Gtin,
					NcmProdutoPredominante = produtoPredominante?.Ncm,
					NumeroNotaFiscal = notaFiscal.NumeroNotaFiscal,
					Quantidade = peso,
					QuantidadeProdutoPredominante = peso,
					SerieNotaFiscal = notaFiscal.SerieNotaFiscal,
					UnidadesDeTransporte = new List<MDFeDTO.UnidadeDeTransporte>(),
					Valor = notaFiscal.ValorLiquido,
					MunicipioDeDescarga = new MDFeDTO.MunicipioDTO
					{
						CodigoIbge = codigoIbgeMunicipioDeDescarga,
						Id = municipioDeDescarga.Id,
						Nome = municipioDeDescarga.Nome.Truncate(60),
						UnidadeDaFederacao = new MDFeDTO.UnidadeDaFederacaoDTO { CodigoIbge = ufDeDescarga.Id.ToString(), Id = ufDeDescarga.Id, Sigla = ufDeDescarga.Sigla },
					},
				};

				// A plate is kept only if its trimmed length is exactly 8, e.g. "ABC-1234"; the
				// untrimmed value is stored. Shorter or longer plates add no transport unit.
				var placa = !string.IsNullOrWhiteSpace(notaFiscal.PlacaDoVeiculo) && notaFiscal.PlacaDoVeiculo.Trim().Length == 8
					? notaFiscal.PlacaDoVeiculo
					: null;

				if (placa != null)
				{
					var unidadeDeTransporte = new MDFeDTO.UnidadeDeTransporte
					{
						IdentificacaoDaUnidade = placa,
						TipoDeUnidade = TipoDeUnidadeDeTransporteVO.RodoviarioTracao.Codigo,
					};

					mdfeNota.UnidadesDeTransporte.Add(unidadeDeTransporte);
				}

				// Same length rule for the trailer plate, recorded as a trailer unit.
				var placaReboque = !string.IsNullOrWhiteSpace(notaFiscal.PlacaDoReboque) && notaFiscal.PlacaDoReboque.Trim().Length == 8
					? notaFiscal.PlacaDoReboque
					: null;

				if (placaReboque != null)
				{
					var unidadeDeTransporte = new MDFeDTO.UnidadeDeTransporte
					{
						IdentificacaoDaUnidade = placaReboque,
						TipoDeUnidade = TipoDeUnidadeDeTransporteVO.RodoviarioReboque.Codigo,
					};

					mdfeNota.UnidadesDeTransporte.Add(unidadeDeTransporte);
				}

				return mdfeNota;
			}

			// Only items linked to a stock item yield products; weight uses the same per-item
			// rounding as the note total, and the description is trimmed and passed through
			// ToAsciiReceitaFederal so equal texts group together.
			static List<Produto> extraiProdutos(NotaFiscalDeSaidaDTO nota)
			{
				var produtos = new List<Produto>();

				foreach (var item in nota.Itens.Where(i => i.ItemDeEstoque != null))
				{
					var unidade = Cache.UnidadeDeMedidaCache.Consulta(item.IdUnidadeDeMedida);
					var peso = decimal.Round(item.Quantidade * (unidade?.FatorDeConversaoParaKg ?? decimal.Zero), 4);
					var produto = new Produto
					{
						Descricao = item.Especificacoes.Trim().ToAsciiReceitaFederal(),
						Quantidade = peso,
						Gtin = item.ItemDeEstoque.Gtin,
						Ncm = item.ItemDeEstoque.CodigoNcm,
					};

					produtos.Add(produto);
				}

				return produtos;
			}

			// Groups by the (description, GTIN, NCM) value tuple, where two null GTINs count as
			// equal, and sums the weights; e.g. two lines of 10 and 15 kg of the same product
			// become one of 25 kg.
			static List<Produto> consolidaProdutos(IEnumerable<Produto> produtos)
			{
				return produtos
					.GroupBy(p => (p.Descricao, p.Gtin, p.Ncm))
					.Select(grupo => new Produto
					{
						Descricao = grupo.Key.Descricao,
						Gtin = grupo.Key.Gtin,
						Ncm = grupo.Key.Ncm,
						Quantidade = grupo.Sum(p => p.Quantidade),
					})
					.ToList();
			}

			// OrderByDescending is stable, so on a tie the group appearing first wins; an empty
			// list yields null.
			static Produto selecionaProdutoPredominante(IEnumerable<Produto> produtos)
			{
				return produtos.OrderByDescending(p => p.Quantidade).FirstOrDefault();
			}

			// Copies the registered vehicle field by field into the manifest form.
			static MDFeDTO.Veiculo criaVeiculo(VeiculoDTO veiculoDTO)
			{
				return new MDFeDTO.Veiculo
				{
					IdProprietario = veiculoDTO.IdProprietario,
					IdUnidadeDaFederacao = veiculoDTO.IdUnidadeDaFederacao,
					IdVeiculo = veiculoDTO.Id,
					IsVeiculoDeTracao = veiculoDTO.IsVeiculoDeTracao,
					NomeDoProprietario = veiculoDTO.NomeDoProprietario,
					Placa = veiculoDTO.Placa,
					SiglaDaUF = veiculoDTO.SiglaDaUF,
					CapacidadeKg = veiculoDTO.CapacidadeKg,
					CapacidadeM3 = veiculoDTO.CapacidadeM3,
					Renavam = veiculoDTO.Renavam,
					Tara = veiculoDTO.Tara,
					TipoDeCarroceria = veiculoDTO.TipoDeCarroceria,
					TipoDeRodado = veiculoDTO.TipoDeRodado,
				};
			}

			foreach (var notaFiscal in notasFiscais)
			{
				// The check also sees notes added earlier in this same loop, so a note repeated in
				// the input is declared once.
				var jaDeclarada = mdfe.NotasFiscais.FirstOrDefault(n => n.IdNotaFiscalDeSaida == notaFiscal.Id) != null;

				if (jaDeclarada)
					continue;

				var nota = criaNota(notaFiscal);

				mdfe.NotasFiscais.Add(nota);

				// Vehicles are deduplicated by IdVeiculo across all notes, so a truck shared by
				// several notes appears once.
				if (notaFiscal.VeiculoTracao != null && mdfe.Veiculos.All(v => v.IdVeiculo != notaFiscal.VeiculoTracao.Id))
				{
					var veiculo = criaVeiculo(notaFiscal.VeiculoTracao);

					mdfe.Veiculos.Add(veiculo);
				}

				if (notaFiscal.VeiculoReboque != null && mdfe.Veiculos.All(v => v.IdVeiculo != notaFiscal.VeiculoReboque.Id))
				{
					var veiculo = criaVeiculo(notaFiscal.VeiculoReboque);

					mdfe.Veiculos.Add(veiculo);
				}

				// The block is overwritten by each note until one supplies a non-blank
				// description; after that later notes leave it as is.
				if (string.IsNullOrWhiteSpace(mdfe.InfoProdutoPredominante.Descricao))
				{
					mdfe.InfoProdutoPredominante.CepCarregamento = nota.CepCarregamento;
					mdfe.InfoProdutoPredominante.CepDescarregamento = nota.CepDescarregamento;
					mdfe.InfoProdutoPredominante.Descricao = nota.DescricaoProdutoPredominante;
					mdfe.InfoProdutoPredominante.Gtin = nota.GtinProdutoPredominante;
					mdfe.InfoProdutoPredominante.Ncm = nota.NcmProdutoPredominante;
				}
			}
		}

		/// <summary>
		/// Purchase notes: discharge is always the registration's municipality and CEP, loading CEP
		/// comes from each note's supplier. criaNota is not static because it reads
		/// inscricaoEstadual.
		/// </summary>
		public void AdicionaNotasFiscais(MDFeDTO mdfe, InscricaoEstadualDTO inscricaoEstadual, IEnumerable<NotaFiscalDeCompraDTO> notasFiscais)
		{
			MDFeDTO.NotaFiscal criaNota(NotaFiscalDeCompraDTO notaFiscal)
			{
				// Same per-item weight sum, but with no fallback to volumes: a note with no
				// convertible units gets 0.
				decimal peso = 0;

				foreach (var item in notaFiscal.Itens)
				{
					var unidade = Cache.UnidadeDeMedidaCache.Consulta(item.IdUnidade);
					peso += decimal.Round(item.Quantidade * (unidade?.FatorDeConversaoParaKg ?? decimal.Zero), 4);
				}

				var produtoPredominante = selecionaProdutoPredominante(consolidaProdutos(extraiProdutos(notaFiscal)));
				var codigoIbgeMunicipioDeDescarga = inscricaoEstadual.Endereco.Municipio.CodigoIbge;
				var municipioDeDescarga = Cache.MunicipioCache.Municipios.FirstOrDefault(m => m.CodigoIBGE == codigoIbgeMunicipioDeDescarga);

				if (municipioDeDescarga == null)
					throw new Exception("Municipio com o código do IBGE " + codigoIbgeMunicipioDeDescarga + " não encontrado!");

				var ufDeDescarga = CacheLocal.UnidadesDaFederacao.FirstOrDefault(u => u.Id == municipioDeDescarga.IdEstado);
				// The supplier is looked up per note, so one missing supplier aborts the rest of
				// the loop after earlier notes were added.
				var fornecedor = Cache.ClienteFornecedorCache.Consulta(notaFiscal.IdFornecedor);

				if (fornecedor == null)
					throw new Exception($"Fornecedor com o ID {notaFiscal.IdFornecedor} não encontrado!");

				var cepCarregamento = fornecedor.Cep.Replace("-", "");
				var cepDescarregamento = inscricaoEstadual.Endereco.Cep.Replace("-", "");
				// Unlike outgoing notes, QuantidadeProdutoPredominante is the predominant
				// product's own merged weight, or 0 when there is none.
				var mdfeNota = new MDFeDTO.NotaFiscal
				{
					CepCarregamento = cepCarregamento,
					CepDescarregamento = cepDescarregamento,
					ChaveDeAcesso = notaFiscal.ChaveDeAcesso,
					DataDeEmissao = notaFiscal.DataDeEmissao,
					DescricaoProdutoPredominante = produtoPredominante?.Descricao,
					IdNotaFiscalDeEntrada = notaFiscal.Id,
					GtinProdutoPredominante = produtoPredominante?.Gtin,
					NcmProdutoPredominante = produtoPredominante?.Ncm,
					NumeroNotaFiscal = notaFiscal.NumeroNotaFiscal.ToString(),
					Quantidade = peso,
					QuantidadeProdutoPredominante = produtoPredominante?.Quantidade ?? decimal.Zero,
					SerieNotaFiscal = notaFiscal.SerieNotaFiscal,
					UnidadesDeTransporte = new List<MDFeDTO.UnidadeDeTransporte>(),
					Valor = notaFiscal.ValorLiquido,
					MunicipioDeDescarga = new MDFeDTO.MunicipioDTO
					{
						CodigoIbge = codigoIbgeMunicipioDeDescarga,
						Id = municipioDeDescarga.Id,
						Nome = municipioDeDescarga.Nome.Truncate(60),
						UnidadeDaFederacao = new MDFeDTO.UnidadeDaFederacaoDTO { CodigoIbge = ufDeDescarga.Id.ToString(), Id = ufDeDescarga.Id, Sigla = ufDeDescarga.Sigla },
					},
				};

				return mdfeNota;
			}

			// Every item becomes a product here, with GTIN and NCM read from the item itself.
			static List<Produto> extraiProdutos(NotaFiscalDeCompraDTO nota)
			{
				var produtos = new List<Produto>();

				foreach (var item in nota.Itens)
				{
					var unidade = Cache.UnidadeDeMedidaCache.Consulta(item.IdUnidade);
					var peso = decimal.Round(item.Quantidade * (unidade?.FatorDeConversaoParaKg ?? decimal.Zero), 4);
					var produto = new Produto
					{
						Descricao = item.Especificacoes.Trim().ToAsciiReceitaFederal(),
						Quantidade = peso,
						Gtin = item.GTINDoProduto,
						Ncm = item.CodigoNcmDoProduto,
					};

					produtos.Add(produto);
				}

				return produtos;
			}

			static List<Produto> consolidaProdutos(IEnumerable<Produto> produtos)
			{
				return produtos
					.GroupBy(p => (p.Descricao, p.Gtin, p.Ncm))
					.Select(grupo => new Produto
					{
						Descricao = grupo.Key.Descricao,
						Gtin = grupo.Key.Gtin,
						Ncm = grupo.Key.Ncm,
						Quantidade = grupo.Sum(p => p.Quantidade),
					})
					.ToList();
			}

			static Produto selecionaProdutoPredominante(IEnumerable<Produto> produtos)
			{
				return produtos.OrderByDescending(p => p.Quantidade).FirstOrDefault();
			}

			// Deduplicates by IdNotaFiscalDeEntrada, both against notes already in the manifest
			// and within this input.
			foreach (var notaFiscal in notasFiscais)
			{
				var jaDeclarada = mdfe.NotasFiscais.FirstOrDefault(n => n.IdNotaFiscalDeEntrada == notaFiscal.Id) != null;

				if (jaDeclarada)
					continue;

				var nota = criaNota(notaFiscal);

				mdfe.NotasFiscais.Add(nota);

				if (string.IsNullOrWhiteSpace(mdfe.InfoProdutoPredominante.Descricao))
				{
					mdfe.InfoProdutoPredominante.CepCarregamento = nota.CepCarregamento;
					mdfe.InfoProdutoPredominante.CepDescarregamento = nota.CepDescarregamento;
					mdfe.InfoProdutoPredominante.Descricao = nota.DescricaoProdutoPredominante;
					mdfe.InfoProdutoPredominante.Gtin = nota.GtinProdutoPredominante;
					mdfe.InfoProdutoPredominante.Ncm = nota.NcmProdutoPredominante;
				}
			}
		}
		/// <summary>
		/// Adds each new CTe, registers every vehicle referenced by the transport units of its NFe
		/// and NF documents, then replaces the predominant-product block from the first CTe in the
		/// input.
		/// </summary>
		public void AdicionaCTes(MDFeDTO mdfe, InscricaoEstadualDTO inscricaoEstadual, IEnumerable<CTeDTO> ctes)
		{
			// The discharge municipality is copied from the CTe's end municipality as is, without
			// a cache lookup; a missing emission date becomes default(DateTime).
			static MDFeDTO.CTe criaCTe(CTeDTO f)
			{
				return new MDFeDTO.CTe
				{
					ChaveDeAcesso = f.ChaveDeAcesso,
					IdCTe = f.Id,
					DataDeEmissao = f.Identificacao.DataDeEmissao.GetValueOrDefault(),
					Numero = f.Identificacao.NumeroDoCTe,
					MunicipioDeDescarga = new MDFeDTO.MunicipioDTO
					{
						CodigoIbge = f.MunicipioFim.CodigoIbge,
						Id = f.MunicipioFim.Id,
						Nome = f.MunicipioFim.Nome,
						UnidadeDaFederacao = new MDFeDTO.UnidadeDaFederacaoDTO
						{
							CodigoIbge = f.MunicipioFim.UnidadeDaFederacao.CodigoIbge,
							Id = f.MunicipioFim.UnidadeDaFederacao.Id,
							Sigla = f.MunicipioFim.UnidadeDaFederacao.Sigla
						}
					}
				};
			}

			static MDFeDTO.Veiculo criaVeiculo(VeiculoDTO veiculo)
			{
				return new MDFeDTO.Veiculo
				{
					IdProprietario = veiculo.IdProprietario,
					IdUnidadeDaFederacao = veiculo.IdUnidadeDaFederacao,
					IdVeiculo = veiculo.Id,
					IsVeiculoDeTracao = veiculo.IsVeiculoDeTracao,
					NomeDoProprietario = veiculo.NomeDoProprietario,
					Placa = veiculo.Placa,
					SiglaDaUF = veiculo.SiglaDaUF,
					CapacidadeKg = veiculo.CapacidadeKg,
					CapacidadeM3 = veiculo.CapacidadeM3,
					Renavam = veiculo.Renavam,
					Tara = veiculo.Tara,
					TipoDeCarroceria = veiculo.TipoDeCarroceria,
					TipoDeRodado = veiculo.TipoDeRodado,
				};
			}

			// Deduplicates by IdCTe; a skipped CTe also has its vehicles skipped.
			foreach (var cteDTO in ctes)
			{
				var jaDeclarada = mdfe.CTes.FirstOrDefault(c => c.IdCTe == cteDTO.Id) != null;

				if (jaDeclarada)
					continue;

				mdfe.CTes.Add(criaCTe(cteDTO));

				foreach (var nfe in cteDTO.Documentos.NFes)
				{
					foreach (var unidadeDeTransporte in nfe.UnidadesDeTransporte)
					{
						// Vehicles are matched by unformatted plate against those already in the
						// manifest, so one plate in several documents is added once.
						var veiculoInformado = mdfe.Veiculos.Any(v => v.PlacaSemFormatacao == unidadeDeTransporte.Identificacao);

						if (!veiculoInformado)
						{
							var veiculo = CacheLocal.Veiculos.FirstOrDefault(v => v.PlacaSemFormatacao == unidadeDeTransporte.Identificacao);

							// A plate not found among the registered vehicles aborts the call with
							// the CTe number; CTes and vehicles added before that remain in the
							// manifest.
							if (veiculo == null)
								throw new Exception("O veículo placa " + unidadeDeTransporte.Identificacao + " referenciado no CTe " + cteDTO.Identificacao.NumeroDoCTe + " não está cadastrado!");

							mdfe.Veiculos.Add(criaVeiculo(veiculo));
						}
					}
				}

				// Same vehicle handling for the CTe's NF documents.
				foreach (var nf in cteDTO.Documentos.NFs)
				{
					foreach (var unidadeDeTransporte in nf.UnidadesDeTransporte)
					{
						var veiculoInformado = mdfe.Veiculos.Any(v => v.PlacaSemFormatacao == unidadeDeTransporte.Identificacao);

						if (!veiculoInformado)
						{
							var veiculo = CacheLocal.Veiculos.FirstOrDefault(v => v.PlacaSemFormatacao == unidadeDeTransporte.Identificacao);

							if (veiculo == null)
								throw new Exception("O veículo placa " + unidadeDeTransporte.Identificacao + " referenciado no CTe " + cteDTO.Identificacao.NumeroDoCTe + " não está cadastrado!");

							mdfe.Veiculos.Add(criaVeiculo(veiculo));
						}
					}
				}
			}

			// An empty input passes the loop and then makes First() throw here. The first CTe wins
			// even when it was skipped as already declared.
			var cte = ctes.First();

			// CEPs are taken as stored, without the hyphen removal done on the invoice paths, and
			// GTIN and NCM are left unset.
			mdfe.InfoProdutoPredominante = new MDFeDTO.ProdutoPredominante
			{
				CepCarregamento = cte.Remetente.Endereco.Cep,
				CepDescarregamento = cte.Destinatario.Endereco.Cep,
				Descricao = cte.Carga.ProdutoPredominante,
			};
		}

		/// <summary>
		/// Per-product weight used only to pick the predominant product; Quantidade is in kg after
		/// unit conversion.
		/// </summary>
		private class Produto
		{
			public string Descricao { get; set; }
			public decimal Quantidade { get; set; }
			public string Gtin { get; set; }
			public string Ncm { get; set; }
		}
	}
}
