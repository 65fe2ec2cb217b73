/*
 * Supports the outgoing-invoice screen with helpers for five jobs: e-mailing an invoice to the
 * customer, building and later checking an approval request for invoicing a customer with overdue
 * receivables, turning a purchase invoice into a full-return outgoing invoice, recording the SEFAZ
 * answer to a transmission, and prefilling a freight document from an invoice. The helpers share
 * the view model's state: the e-mail template and account dictionaries, local and remote caches,
 * the view for dialogs and cursors, the login session passed to services, and the freight
 * defaults. validaAprovacaoDeVendaAInadimplente deserializes an approval's data into the same
 * VendaAInadimplenteDTO that geraSolicitacaoDeVendaAInadimplente builds, so the two must keep
 * matching field meanings. NotaVM exposes a note DTO as read-only display properties for the list.
 */
namespace GarraNo.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Mail;
    using System.Text;
    using DataTransfer.DTO;
    using GarraNo.Interfaces;
    using GRBase.BusinessRules;
    using GRBase.generico;
    using Constants.VO;
    using Infra.TypeExtension;
    using Facilities.classes;
    using WebserviceClients.Rest;
    using Facilities.Caches;
    using Infra.Type;
    using WebserviceClients;
    using Infra.NFe.Types.RetEnviNFe;
    using Infra.Email;
    using GRCompras.BusinessRules;

    public partial class NotasFiscaisDeSaidaViewModel : GRBase.viewModel.VmBase
    {
        /// <summary>
        /// Sends the note's XML and PDF files to the customer's NF-e address. The company's
        /// template picks the account, the template's tags are filled from the note, and the SMTP
        /// settings come from that account. A missing template, account, customer or customer
        /// e-mail throws before anything is sent.
        /// </summary>
        private void enviaNFePorEmail(NotasFiscaisDeSaidaDTO.Nota nota, string nomeDoArquivoXml, string nomeDoArquivoPdf)
        {
            // Templates are keyed by company id and accounts by account id. A company without a
            // template fails here, with no fallback to another template.
            if (!ModelosDeEmail.ContainsKey(nota.IdEmpresa))
            {
                throw new Exception("Modelo de e-mail não encontrado!");
            }

            var modeloDeEmail = ModelosDeEmail[nota.IdEmpresa];

            if (!ContasDeEmail.ContainsKey(modeloDeEmail.IdConta))
            {
                throw new Exception("Conta de e-mail não encontrada!");
            }

            var contaDeEmail = ContasDeEmail[modeloDeEmail.IdConta];

            var assunto = modeloDeEmail.Assunto;

            // Each tag is replaced by exact, case-sensitive match, and tags not listed stay in the
            // subject as typed. A null note field passed as the new value simply removes the tag.
            assunto = assunto.Replace("[ChaveDeAcesso]", nota.ChaveDeAcesso);
            assunto = assunto.Replace("[NomeDaEmpresa]", nota.NomeDaEmpresa);
            assunto = assunto.Replace("[NomeDoCliente]", nota.NomeDoCliente);
            assunto = assunto.Replace("[NumeroDaNota]", nota.NumeroNotaFiscal);
            assunto = assunto.Replace("[SerieDaNota]", nota.SerieNotaFiscal);
            // The amount uses the current culture's separators; for example, 1234.5 becomes
            // 1,234.50 under an en-US culture.
            assunto = assunto.Replace("[ValorTotalLiquido]", $"{nota.ValorLiquido:#,##0.00}");

            var texto = modeloDeEmail.Texto;

            texto = texto.Replace("[ChaveDeAcesso]", nota.ChaveDeAcesso);
            texto = texto.Replace("[NomeDaEmpresa]", nota.NomeDaEmpresa);
            texto = texto.Replace("[NomeDoCliente]", nota.NomeDoCliente);
            texto = texto.Replace("[NumeroDaNota]", nota.NumeroNotaFiscal);
            texto = texto.Replace("[SerieDaNota]", nota.SerieNotaFiscal);
            texto = texto.Replace("[ValorTotalLiquido]", $"{nota.ValorLiquido:#,##0.00}");
            // CRLF pairs become HTML breaks and the text is wrapped in a styled paragraph, so the
            // body is HTML. A lone LF is left as it is.
            texto = texto.Replace("\r\n", "<br/>");
            texto = "<p style='font-family: Calibri,Tahoma, Arial; font-size: 11pt'>" + texto + "</p>";

            // The customer is looked up in the cache to get the address list used for NF-e e-mail.
            var cliente = Cache.ClienteFornecedorCache.Consulta(nota.IdCliente);

            if (cliente == null)
            {
                throw new Exception("Cliente não encontrado!");
            }

            if (string.IsNullOrEmpty(cliente.EmailNFe))
            {
                throw new Exception($"O cliente {cliente.Nome} não possui um e-mail cadastrado para envio de NF-e!");
            }

            var parametros = new ParametrosParaEMail()
            {
                Host = contaDeEmail.ServidorSMTP,
                Porta = contaDeEmail.Porta,
                NomeDoUsuario = contaDeEmail.Usuario,
                Senha = contaDeEmail.Senha,
                Token = contaDeEmail.Token,
                IsSslHabilitado = contaDeEmail.IsSslHabilitado,
                Remetente = contaDeEmail.Descricao,
                Texto = texto,
                Assunto = assunto,
                Destinatarios = cliente.EmailNFe.Split(';').ToList(),
                EmailsParaResposta = contaDeEmail.EmailParaResposta
            };

            // The attachments are built from the file paths passed in, in XML then PDF order.
            var anexos = new List<Attachment>()
            {
                new Attachment(nomeDoArquivoXml),
                new Attachment(nomeDoArquivoPdf)
            };

            // Errors from sending are not caught here and reach the caller.
            new EmailSender().Send(parametros, anexos);
        }

        /// <summary>
        /// Asks the user for a justification and, if confirmed, builds an approval request. The
        /// request snapshots the note's company, customer, value, operation and number/series,
        /// together with its instalments and the customer's overdue receivables. Returns null when
        /// the user cancels the dialog, so callers must read null as "no request".
        /// </summary>
        private VendaAInadimplenteDTO geraSolicitacaoDeVendaAInadimplente(NotaFiscalDeSaidaDTO nota, ClienteFornecedorDTO cliente)
        {
            // Sets a minimum length of 15 characters and marks the text as mandatory. The title
            // explains why approval is needed.
            var justificativa = new JustificativaDTO()
            {
                IsAceitarReturn = true,
                ComprimentoMinimo = 15,
                IsTextoObrigatorio = true,
                Titulo = "Emissão de notas fiscais para clientes inadimplentes requer aprovação superior.\n" +
                         "Informe a justificativa e tecle em 'Ok' para enviar uma solicitação!"
            };

            // EditaJustificativa fills justificativa.Texto, which becomes the request's
            // Justificativa below.
            if (!view.EditaJustificativa(justificativa))
            {
                return null;
            }

            // NumeroDoDocumento joins number and series with a slash; for example, number 1523 and
            // series 1 give "1523/1". IdOrigem links the request back to the note.
            var venda = new VendaAInadimplenteDTO()
            {
                CnpjCpfDoCliente = cliente.CpfCnpj,
                ContasAReceberEmAtraso = new List<VendaAInadimplenteDTO.ContaAReceberDTO>(),
                DuplicatasDaNota = new List<VendaAInadimplenteDTO.DuplicataDTO>(),
                IdCliente = nota.IdCliente,
                IdEmpresa = nota.IdEmpresa,
                IdOrigem = nota.Id,
                Justificativa = justificativa.Texto,
                NaturezaDaOperacao = nota.NaturezaDeOperacao.Descricao,
                NomeDoCliente = cliente.Nome,
                NumeroDoDocumento = $"{nota.NumeroNotaFiscal}/{nota.SerieNotaFiscal}",
                ValorDaVenda = nota.ValorLiquido
            };

            // Each instalment keeps its receivable id, due date, number and value. Due dates and
            // values are what the later approval check compares.
            foreach (var duplicataDaNota in nota.Duplicatas)
            {
                var duplicataDeVenda = new VendaAInadimplenteDTO.DuplicataDTO()
                {
                    DataVencimento = duplicataDaNota.DataVencimento,
                    Id = duplicataDaNota.IdContaAReceber,
                    NumeroParcela = duplicataDaNota.NumeroParcela,
                    Valor = duplicataDaNota.Valor
                };

                venda.DuplicatasDaNota.Add(duplicataDeVenda);
            }

            // Overdue receivables are copied from the customer DTO passed in, with their balance
            // as it stands at this moment.
            foreach (var contaDoCliente in cliente.ContasAReceberEmAtraso)
            {
                var contaDeVenda = new VendaAInadimplenteDTO.ContaAReceberDTO()
                {
                    DataVencimento = contaDoCliente.DataVencimento,
                    Id = contaDoCliente.Id,
                    NumeroDocumento = contaDoCliente.NumeroDocumento,
                    NumeroParcela = contaDoCliente.NumeroParcela,
                    SaldoAReceber = contaDoCliente.SaldoAReceber
                };

                venda.ContasAReceberEmAtraso.Add(contaDeVenda);
            }

            return venda;
        }

        /// <summary>
        /// Compares an approved request with the note about to be issued. Returns null when they
        /// match, or a multi-line message listing the differences. The company is checked against
        /// the approval's company, while customer, value and instalments come from the request
        /// deserialized from aprovacao.Dados.
        /// </summary>
        private string validaAprovacaoDeVendaAInadimplente(NotaFiscalDeSaidaDTO nota, AprovacaoDTO aprovacao)
        {
            var solicitacao = Newtonsoft.Json.JsonConvert.DeserializeObject<VendaAInadimplenteDTO>(aprovacao.Dados);
            var falhasEncontradas = new StringBuilder();

            // Each note instalment must have a request instalment with the same due date. Matching
            // is by date only, so two note instalments on one date both match the same request
            // entry.
            bool isVencimentosIguais()
            {
                foreach (var duplicataDaNota in nota.Duplicatas)
                {
                    var duplicataDaSolicitacao = solicitacao.DuplicatasDaNota
                                                            .FirstOrDefault(d => d.DataVencimento == duplicataDaNota.DataVencimento);

                    if (duplicataDaSolicitacao == null)
                    {
                        return false;
                    }
                }

                return true;
            }

            // Pairs instalments by due date, using the first request entry with that date, and
            // compares values exactly. The result is not null-checked because this runs only after
            // isVencimentosIguais has found every date.
            bool isValoresIguais()
            {
                foreach (var duplicataDaNota in nota.Duplicatas)
                {
                    var duplicataDaSolicitacao = solicitacao.DuplicatasDaNota
                                                            .FirstOrDefault(d => d.DataVencimento == duplicataDaNota.DataVencimento);

                    if (duplicataDaNota.Valor != duplicataDaSolicitacao.Valor)
                    {
                        return false;
                    }
                }

                return true;
            }

            // The company, customer and value checks are independent, so one note can report all
            // three differences together, each with the note's and the approved data.
            if (nota.IdEmpresa != aprovacao.Empresa.Id)
            {
                falhasEncontradas.AppendLine("Emitente da nota difere do aprovado");
                falhasEncontradas.AppendLine($"Nota: {nota.IdEmpresa} - {nota.NomeDaEmpresa}");
                falhasEncontradas.AppendLine($"Aprovado: {aprovacao.Empresa.Id} - {aprovacao.Empresa.Nome}");
            }

            if (nota.IdCliente != solicitacao.IdCliente)
            {
                falhasEncontradas.AppendLine("Cliente da nota difere do aprovado");

                // Both sides show id, name and formatted CNPJ/CPF so the user can see which
                // customer was approved.
                falhasEncontradas.AppendLine($"Nota: {nota.IdCliente} - {nota.NomeDoCliente} - Cnpj/Cpf {nota.CnpjCpfDoCliente.FormataCnpjCpf()}");
                falhasEncontradas.AppendLine($"Aprovado: {solicitacao.IdCliente} - {solicitacao.NomeDoCliente} - Cnpj/Cpf {solicitacao.CnpjCpfDoCliente.FormataCnpjCpf()}");
            }

            // The decimal comparison is exact, so 1000.00 against 1000.01 is reported.
            if (nota.ValorLiquido != solicitacao.ValorDaVenda)
            {
                falhasEncontradas.AppendLine("Valor da nota difere do aprovado");
                falhasEncontradas.AppendLine($"Nota {nota.ValorLiquido:#,##0.00}");
                falhasEncontradas.AppendLine($"Aprovado {solicitacao.ValorDaVenda:#,##0.00}");
            }

            // The instalment checks are chained: dates are compared only when the counts match,
            // and values only when every date is found. Only the first instalment problem is
            // reported, e.g. three instalments against two reports just the count.
            if (nota.Duplicatas.Count != solicitacao.DuplicatasDaNota.Count)
            {
                falhasEncontradas.AppendLine("Número de parcelas da nota difere do aprovado");
            }

            else if (!isVencimentosIguais())
            {
                falhasEncontradas.AppendLine("Vencimentos das parcelas da nota diferem do aprovado");
            }

            else if (!isValoresIguais())
            {
                falhasEncontradas.AppendLine("Valores das parcelas da nota diferem do aprovado");
            }

            // An empty builder means nothing diverged; null tells the caller the approval still
            // holds.
            if (falhasEncontradas.Length == 0)
            {
                return null;
            }

            // The header is added only when something was found. It ends with \n, while the
            // failure lines use AppendLine's Environment.NewLine.
            falhasEncontradas.Insert(0, "O cliente está inadimplente e embora a operação tenha sido aprovada, os dados da nota divergem da solicitação aprovada.\n");

            return falhasEncontradas.ToString();
        }

        /// <summary>
        /// Builds a new outgoing return note with Id 0 and finalidade Devolucao for a whole
        /// purchase invoice. The supplier becomes the customer, items, totals, crop year, weighing
        /// and freight mode are carried over, and the purchase is referenced by its access key.
        /// Returns null for a null purchase.
        /// </summary>
        private NotaFiscalDeSaidaDTO montaNotaDeDevolucao(NotaFiscalDeCompraDTO notaFiscalDeCompra)
        {
            if (notaFiscalDeCompra == null)
            {
                return null;
            }

            // Emission and exit dates are set to now. When the purchase has no company, the
            // company id falls back to 0 and the name to null.
            var notaDeDevolucao = new NotaFiscalDeSaidaDTO()
            {
                Id = 0,
                TipoDeNotaFiscal = TipoDeNotaFiscalVO.Saida.Id,
                Finalidade = FinalidadeDeNFeVO.Devolucao.Codigo,
                IsConsumidorFinal = 0,
                DataDeEmissao = DateTime.Now,
                DataDeSaida = DateTime.Now,
                IdEmpresa = notaFiscalDeCompra.Empresa?.Id ?? 0,
                NomeDaEmpresa = notaFiscalDeCompra.Empresa?.RazaoSocial
            };

            // The state registration is looked up in the local cache by the purchase's
            // IdInscricaoEstadual. The return note's series comes from it below.
            var inscricaoEstadual = CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == notaFiscalDeCompra.IdInscricaoEstadual.Value);

            // Lots are copied by id, timestamp, number and expiry, so the return refers to the
            // same lot record; a null lot stays null.
            NotaFiscalDeSaidaDTO.LoteDTO mapeiaLote(NotaFiscalDeCompraDTO.LoteDTO loteCompra)
            {
                if (loteCompra == null)
                {
                    return null;
                }

                return new NotaFiscalDeSaidaDTO.LoteDTO()
                {
                    Id = loteCompra.Id,
                    TimeStamp = loteCompra.TimeStamp,
                    Numero = loteCompra.Numero,
                    DataDeValidade = loteCompra.DataDeValidade
                };
            }

            // Each purchase item becomes a new item with Id and IdNota 0, with quantities, values,
            // taxes, bases and rates copied. QuantidadeOriginal starts equal to Quantidade, and
            // CstIcms takes the purchase's CstIcmsOrigem.
            NotaFiscalDeSaidaDTO.ItemDTO mapeiaItemCompraParaItemSaida(NotaFiscalDeCompraDTO.ItemDTO itemCompra)
            {
                if (itemCompra == null)
                {
                    return null;
                }

                var itemDeSaida = new NotaFiscalDeSaidaDTO.ItemDTO()
                {
                    Id = 0,
                    IdNota = 0,
                    Especificacoes = itemCompra.Especificacoes,
                    Lote = mapeiaLote(itemCompra.Lote),
                    IdLocalDeArmazenagem = itemCompra.IdLocalDeArmazenagem,
                    NomeDoLocalDeArmazenagem = itemCompra.NomeDoLocalDeArmazenagem,
                    IdUnidadeDeMedida = itemCompra.IdUnidade,
                    AbreviaturaDaUnidadeDeMedida = itemCompra.AbreviaturaDaUnidade,
                    Quantidade = itemCompra.Quantidade,
                    QuantidadeOriginal = itemCompra.Quantidade,
                    ValorUnitario = itemCompra.ValorUnitario,
                    ValorTotal = itemCompra.Valor,
                    ValorDesconto = itemCompra.ValorDesconto,
                    ValorLiquido = itemCompra.ValorLiquido,
                    CfopSaida = itemCompra.CfopSaida ?? itemCompra.CfopEntrada, // Na compra usa o campo CfopEntrada e na venda usa o CfopSaida
                    ValorIcms = itemCompra.ValorIcms,
                    ValorIcmsSt = itemCompra.ValorIcmsSt,
                    ValorIpi = itemCompra.ValorIpi,
                    ValorPis = itemCompra.ValorPis,
                    ValorPisSt = itemCompra.ValorPisSt,
                    ValorCofins = itemCompra.ValorCofins,
                    ValorCofinsSt = itemCompra.ValorCofinsSt,
                    ValorFrete = itemCompra.ValorFrete,
                    ValorSeguro = itemCompra.ValorSeguro,
                    ValorOutrasDespesas = itemCompra.ValorOutrasDespesas,
                    CstIcms = itemCompra.CstIcmsOrigem,
                    CstPis = itemCompra.CstPis,
                    CstCofins = itemCompra.CstCofins,
                    ValorBcIcms = itemCompra.ValorBcIcms,
                    ValorBcIcmsSt = itemCompra.ValorBcIcmsSt,
                    ValorBcPis = itemCompra.ValorBcPis,
                    ValorBcPisSt = itemCompra.ValorBcPisSt,
                    ValorBcCofins = itemCompra.ValorBcCofins,
                    ValorBcCofinsSt = itemCompra.ValorBcCofinsSt,
                    AliquotaIcms = itemCompra.AliquotaIcms,
                    AliquotaIcmsSt = itemCompra.AliquotaIcmsSt,
                    AliquotaPis = itemCompra.AliquotaPis,
                    AliquotaPisSt = itemCompra.AliquotaPisSt,
                    AliquotaCofins = itemCompra.AliquotaCofins,
                    AliquotaCofinsSt = itemCompra.AliquotaCofinsSt,
                    ItemDeEstoque = new NotaFiscalDeSaidaDTO.ItemDeEstoqueDTO()
                };

                // Stock data is filled only when the purchase item is linked to a stock item;
                // otherwise ItemDeEstoque stays an empty DTO. Here IdUnidade must have a value.
                if (itemCompra.IdItem.HasValue)
                {
                    itemDeSaida.ItemDeEstoque.Id = itemCompra.IdItem.Value;
                    itemDeSaida.ItemDeEstoque.Nome = itemCompra.NomeDoItemDeEstoque;
                    itemDeSaida.ItemDeEstoque.IdUnidadeDeMedida = itemCompra.IdUnidade.Value;
                    itemDeSaida.ItemDeEstoque.Gtin = itemCompra.GTINDoProduto;
                    itemDeSaida.ItemDeEstoque.CodigoNcm = itemCompra.CodigoNcmDoProduto;
                    itemDeSaida.ItemDeEstoque.OrigemMercadoria = itemCompra.OrigemMercadoria;
                    itemDeSaida.ItemDeEstoque.Cest = itemCompra.Cest;
                }

                // Calcula runs after all purchase values are in place, so the item goes through
                // the outgoing-item rules with the copied figures.
                ItemDeNotaFiscalDeSaidaBR.Calcula(itemDeSaida);

                return itemDeSaida;
            }

            // The header takes the registration's id, number, description and invoice series.
            notaDeDevolucao.IdInscricaoEstadual = inscricaoEstadual.Id;
            notaDeDevolucao.NumeroDaInscricaoEstadual = inscricaoEstadual.Numero;
            notaDeDevolucao.DescricaoDaInscricaoEstadual = inscricaoEstadual.Descricao;
            notaDeDevolucao.SerieNotaFiscal = inscricaoEstadual.SerieNF;
            notaDeDevolucao.IdCliente = notaFiscalDeCompra.IdFornecedor;
            notaDeDevolucao.NomeDoCliente = notaFiscalDeCompra.NomeDoFornecedor;
            notaDeDevolucao.CnpjCpfDoCliente = notaFiscalDeCompra.CnpjCpfDoFornecedor;
            // Header totals are copied from the purchase rather than summed from the items, with
            // additions and discounts set to zero.
            notaDeDevolucao.ValorTotalDosProdutos = notaFiscalDeCompra.ValorTotalDosProdutos;
            notaDeDevolucao.ValorLiquido = notaFiscalDeCompra.ValorLiquido;
            notaDeDevolucao.ValorAcrescimosEDescontos = decimal.Zero;
            // A single referenced note carries the purchase's id and access key.
            notaDeDevolucao.NotasReferenciadas = new List<NotaFiscalDeSaidaDTO.NotaReferenciadaDTO>()
            {
                new NotaFiscalDeSaidaDTO.NotaReferenciadaDTO()
                {
                    Id = 0,
                    IdNota = notaFiscalDeCompra.Id,
                    ChaveDeAcesso = notaFiscalDeCompra.ChaveDeAcesso
                }
            };
            // Observations and complementary information get the same text; for purchase number
            // 4512 from supplier X, this gives "DEVOLUÇÃO TOTAL DA NF-4512 X".
            notaDeDevolucao.Observacoes = $"DEVOLUÇÃO TOTAL DA NF-{notaFiscalDeCompra.NumeroNotaFiscal} {notaFiscalDeCompra.NomeDoFornecedor}";
            notaDeDevolucao.InformacoesComplementares = $"DEVOLUÇÃO TOTAL DA NF-{notaFiscalDeCompra.NumeroNotaFiscal} {notaFiscalDeCompra.NomeDoFornecedor}";
            // A crop-year id of 0 is stored as null.
            notaDeDevolucao.IdAnoAgricola = notaFiscalDeCompra.IdAnoAgricola != 0 ? notaFiscalDeCompra.IdAnoAgricola : new int?();
            notaDeDevolucao.NomeDoAnoAgricola = notaFiscalDeCompra.NomeDoAnoAgricola;
            notaDeDevolucao.IdPesagem = notaFiscalDeCompra.IdPesagem;
            notaDeDevolucao.ModalidadeFrete = notaFiscalDeCompra.ModalidadeFrete;
            notaDeDevolucao.Tipo = TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura;
            // A null item list becomes an empty list, and each item goes through the mapping
            // above.
            notaDeDevolucao.Itens = (notaFiscalDeCompra.Itens ?? new ExtendedBindingList<NotaFiscalDeCompraDTO.ItemDTO>()).Select(mapeiaItemCompraParaItemSaida).ToList();
            // Instalments, events, volumes and withholdings start empty, and the withholding total
            // starts at zero.
            notaDeDevolucao.Duplicatas = new List<NotaFiscalDeSaidaDTO.DuplicataDTO>();
            notaDeDevolucao.Eventos = new List<NotaFiscalDeSaidaDTO.EventoDTO>();
            notaDeDevolucao.Volumes = new List<NotaFiscalDeSaidaDTO.VolumeDTO>();
            notaDeDevolucao.Retencoes = new List<NotaFiscalDeSaidaDTO.RetencaoDTO>();
            notaDeDevolucao.ValorTotalDasRetencoes = decimal.Zero;

            return notaDeDevolucao;
        }

        public partial class NotaVM : GRBase.viewModel.VmBase
        {
            /// <summary>
            /// Each property here reads from Nota on every get and keeps no copy of its own, so a
            /// change to Nota shows on the next read. All of them are virtual.
            /// </summary>
            public virtual int? Id { get { return Nota.Id; } }

            public virtual int? IdEmpresa { get { return Nota.IdEmpresa; } }

            public virtual string NomeDaEmpresa { get { return Nota.NomeDaEmpresa; } }

            public virtual string NomeFantasiaDaEmpresa { get { return Nota.NomeFantasiaDaEmpresa; } }

            public virtual string InscricaoEstadual { get { return Nota.NomeDaInscricaoEstadual; } }

            /// <summary>
            /// The number is text on the DTO and is converted with ToInt on each read.
            /// </summary>
            public virtual int? NumeroNotaFiscal { get { return Nota.NumeroNotaFiscal.ToInt(); } }

            public virtual string SerieNotaFiscal { get { return Nota.SerieNotaFiscal; } }

            public virtual DateTime? DataDeEmissao { get { return Nota.DataDeEmissao; } }

            public virtual DateTime? DataDeSaida { get { return Nota.DataDeSaida; } }

            public virtual DateTime? DataDeCarregamento { get { return Nota.DataDeCarregamento; } }

            public virtual string AnoAgricola { get { return Nota.AnoAgricola; } }

            public virtual string NomeDoTipo { get { return Nota.NomeDoTipo; } }

            public virtual string NaturezaDaOperacao { get { return Nota.NomeDaNaturezaDaOperacao; } }

            public virtual string SituacaoNFe { get { return Nota.SituacaoNFe; } }

            /// <summary>
            /// Returns null, not an empty string, when there are no CFOPs; otherwise it returns the
            /// list joined by ToSeparatedString.
            /// </summary>
            public virtual string Cfops
            {
                get
                {
                    if (Nota.Cfops != null && Nota.Cfops.Any())
                    {
                        return Nota.Cfops.ToSeparatedString();
                    }

                    return null;
                }
            }

            public virtual string NumeroDoPedido { get { return Nota.NumeroDoPedido; } }

            public virtual string NomeDoCliente { get { return Nota.NomeDoCliente; } }

            /// <summary>
            /// The CNPJ/CPF is formatted on every read and is never stored formatted.
            /// </summary>
            public virtual string CnpjCpfDoCliente { get { return Nota.CnpjCpfDoCliente.FormataCnpjCpf(); } }

            public virtual string NomesDosProdutos { get { return Nota.NomesDosProdutos; } }

            public virtual string NomesDosLocaisDeArmazenagem { get { return Nota.NomesDosLocaisDeArmazenagem; } }

            public virtual string AbreviaturaDaUnidadeDeMedida { get { return Nota.AbreviaturaDaUnidadeDeMedida; } }

            public virtual decimal? Quantidade { get { return Nota.Quantidade; } }

            public virtual decimal? QuantidadeConfirmada { get { return Nota.QuantidadeConfirmada; } }
        }

        /// <summary>
        /// Transmits the signed XML through the connector and records SEFAZ's answer. Batch status
        /// 104 means the batch was processed and its protocol is read; any other batch status
        /// throws with its code and reason. Protocol status 100 is handled as an authorization and
        /// anything else as a rejection.
        /// </summary>
        private void transmiteNFePelaAplicacaoCliente(GRNFe.Conector.NFeConector conector, NotasFiscaisDeSaidaViewModel.NotaVM notaVM, EmpresaDTO empresa, string arquivoXmlEnvioAssinado)
        {
            var retorno = conector.TransmiteNFe(arquivoXmlEnvioAssinado);

            if (retorno.cStat != "104")
            {
                throw new Exception($"{retorno.cStat} - {retorno.xMotivo}");
            }

            // When the batch status is 104, the answer's Item is read as the NF-e protocol holding
            // the note's status, key and protocol number.
            var protocolo = retorno.Item as TProtNFe;

            if (protocolo.infProt.cStat == "100")
            {
                // On authorization, the processed XML is fetched by access key and stored in the
                // event with the protocol number and reason.
                var nfeProc = conector.ConsultaXml(protocolo.infProt.chNFe);

                var evento = new NotaFiscalDeSaidaDTO.EventoDTO()
                {
                    ArquivoXml = nfeProc,
                    ChaveDeAcesso = protocolo.infProt.chNFe,
                    CodigoSituacao = protocolo.infProt.cStat,
                    DataEHora = DateTime.Now,
                    IdNota = notaVM.Nota.Id,
                    NomeEvento = protocolo.infProt.xMotivo,
                    NumeroProtocolo = protocolo.infProt.nProt
                };

                // The wait cursor covers only the service call that records the event.
                view.showWaitCursor();
                
                // The service returns the id of the recorded event, which is kept on the event.
                evento.Id = Services.Vendas.RegistraAutorizacaoDeUsoDeNFe(Login.SessionId, evento);
                
                view.showDefaultCursor();

                // The grid row is updated locally so the new status and key show without reloading
                // the list.
                notaVM.Nota.SituacaoNFe = "Autorizada";
                notaVM.Nota.ChaveDeAcesso = protocolo.infProt.chNFe;

                view.showInfo("NFe autorizada pela Sefaz!");

                // Automatic e-mail runs only after the authorization is recorded and shown,
                // passing the connector, company, row, the row's ChaveDeAcesso and the processed
                // XML.
                if (IsEnvioAutomaticoNFe)
                {
                    enviaNFePorEmail(conector, empresa, notaVM, notaVM.ChaveDeAcesso, nfeProc);
                }
            }
            else
            {
                // A rejection event carries no XML and no access key. The row is marked Rejeitada
                // and the code and reason are shown to the user.
                var evento = new NotaFiscalDeSaidaDTO.EventoDTO()
                {
                    CodigoSituacao = protocolo.infProt.cStat,
                    DataEHora = DateTime.Now,
                    IdNota = notaVM.Nota.Id,
                    NomeEvento = protocolo.infProt.xMotivo,
                    NumeroProtocolo = protocolo.infProt.nProt
                };

                view.showWaitCursor();

                evento.Id = Services.Vendas.RegistraRejeicaoDeNFe(Login.SessionId, evento);

                view.showDefaultCursor();

                notaVM.Nota.SituacaoNFe = "Rejeitada";

                view.showMessage($"{protocolo.infProt.cStat} - {protocolo.infProt.xMotivo}");
            }
        }

        /// <summary>
        /// Prefills a freight document for the selected note. It reloads the full note through the
        /// REST API, copies carrier, plates, company, dates and crop year, builds one accounting
        /// line from the default freight account and cost centre, and takes the weights from the
        /// weighing service.
        /// </summary>
        private ConhecimentoDeTransporteDTO montaConhecimentoDeTransporte(NotaVM notaVM)
        {
            // The full note is fetched by the row's id, which must have a value; a null answer
            // throws.
            var nota = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", notaVM.Id.Value);

            if (nota == null)
            {
                throw new Exception("Nota fiscal não encontrada!");
            }

            var ctoVenda = new ConhecimentoDeTransporteDTO()
            {
                IdTransportadora = nota.IdTransportadora,
                NomeDaTransportadora = nota.NomeDaTransportadora,
                NomeDoAnoAgricola = nota.NomeDoAnoAgricola,
                PlacaDoVeiculo1 = nota.PlacaDoVeiculo,
                PlacaDoVeiculo2 = nota.PlacaDoReboque,
                IdEmpresa = nota.IdEmpresa,
                DataDeEmissao = nota.DataDeEmissao,
                DataDeEntrada = nota.DataDeSaida,
                IdAnoAgricola = nota.IdAnoAgricola.GetValueOrDefault(),
                IdOrigem = nota.Id,
                Origem = "Nota Fiscal de Saída",
                TipoDeSincronizacaoDePesos = TipoDeSincronizacaoDePesosVO.NFDeSaida.Codigo,
                ClassificacaoContabil = new ClassificacaoContabilDTO()
                {
                    IdEmpresa = nota.IdEmpresa,
                    Itens = new List<ClassificacaoContabilDTO.Item>()
                    {
                        new ClassificacaoContabilDTO.Item()
                        {
                            // The default account may be null, which gives a null account id. The
                            // rural property comes from the first item only and is null when there
                            // are no items.
                            IdContaContabil = ContaContabilPadraoFrete?.Id,
                            IdCentroDeCustos = IdCentroDeCustoPadraoFrete,
                            IdImovelRural = nota.Itens.FirstOrDefault()?.IdImovelRural
                        }
                    }
                }
            };

            // The synchronization type reported by the service replaces the NFDeSaida type set
            // above.
            var pesoTransportado = Services.Vendas.ConsultaPesoTransportadoDeNotaFiscalDeSaida(Login.SessionId, notaVM.Id.Value);

            ctoVenda.TipoDeSincronizacaoDePesos = pesoTransportado.TipoDeSincronizacao;

            // With destination-ticket sync, destination weights are used and the discount base
            // comes from the origin and destination net weights plus the tolerance percentage.
            // Otherwise origin weights are used and PesoBaseDesconto is left unset.
            if (pesoTransportado.TipoDeSincronizacao == TipoDeSincronizacaoDePesosVO.TicketDeDestino.Codigo)
            {
                ctoVenda.PesoBruto = pesoTransportado.PesoDestino.PesoBruto;
                ctoVenda.Tara = pesoTransportado.PesoDestino.Tara;
                ctoVenda.PesoLiquido = pesoTransportado.PesoDestino.PesoLiquido;
                ctoVenda.PesoBaseDesconto = FreteCalculator.CalculaPesoBaseDesconto(pesoTransportado.PesoOrigem.PesoLiquido,
                                                                                    pesoTransportado.PesoDestino.PesoLiquido,
                                                                                    PercentagemDeToleranciaDescontoFrete);
            }

            else
            {
                ctoVenda.PesoBruto = pesoTransportado.PesoOrigem.PesoBruto;
                ctoVenda.Tara = pesoTransportado.PesoOrigem.Tara;
                ctoVenda.PesoLiquido = pesoTransportado.PesoOrigem.PesoLiquido;
            }

            return ctoVenda;
        }

    }

}
