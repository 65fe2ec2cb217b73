/*
 * Edits the retention entries of an outgoing invoice against a fixed calculation base. Each
 * RetencaoVM row wraps one DTO from the list passed in and holds a back reference to the owner.
 * Changing a row's percentage recomputes that row's value from the owner's base. Any value change
 * makes the owner notify its total, which is summed from the DTO list on each read.
 */
using DataTransfer.DTO;
using GRBase.generico;
using GRBase.viewModel;
using Infra.Type;
using System;
using System.Collections.Generic;
using System.Linq;
using DTO = DataTransfer.DTO;

namespace GarraNo.ViewModels
{
    public class RetencoesEmNotaFiscalDeSaidaViewModel : VmBase
    {
        private readonly IView view;
        private readonly List<DTO.NotaFiscalDeSaidaDTO.RetencaoDTO> retencoes;

        public bool IsModoConsulta { get; }

        public decimal BaseDeCalculoDasRetencoes { get; }
        /// <summary>
        /// Summed from the DTO list rather than the grid rows, which is why each row notifies the
        /// owner after changing a value.
        /// </summary>
        public decimal ValorRetencaoCalculada => retencoes.Sum(r => r.Valor);

        public ExtendedBindingList<RetencaoVM> Retencoes { get; } = new ExtendedBindingList<RetencaoVM>();

        public RetencoesEmNotaFiscalDeSaidaViewModel(IView view, List<DTO.NotaFiscalDeSaidaDTO.RetencaoDTO> retencoes, decimal baseDeCalculoDasRetencoes, bool isModoConsulta)
        {
            this.view = view;
            this.retencoes = retencoes;
            BaseDeCalculoDasRetencoes = baseDeCalculoDasRetencoes;
            IsModoConsulta = isModoConsulta;
            carregaRetencoes();
        }

        private void carregaRetencoes()
        {
            try
            {
                // Change events are turned off while rows are added, and a single reset follows,
                // so the grid redraws once.
                Retencoes.RaiseListChangedEvents = false;
                Retencoes.ClearAll();
                foreach (var retencao in retencoes)
                {
                    Retencoes.AddItem(new RetencaoVM(this, retencao));
                }

                Retencoes.RaiseListChangedEvents = true;
                Retencoes.ResetBindings();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        public class RetencaoVM : VmBase
        {
            private readonly RetencoesEmNotaFiscalDeSaidaViewModel owner;

            public DTO.NotaFiscalDeSaidaDTO.RetencaoDTO Retencao { get; }

            public string NomeDaRetencao => Retencao.NomeDaRetencao;

            public decimal Percentagem
            {
                get => Retencao.Percentagem;
                set
                {
                    if (decimal.Equals(Percentagem, value)) return;
                    Retencao.Percentagem = value;
                    // calculaRetencao overwrites Valor, so a value typed by hand is replaced
                    // whenever the percentage changes.
                    calculaRetencao();
                    Notify(nameof(Percentagem));
                }
            }

            public decimal Valor
            {
                get => Retencao.Valor;
                set
                {
                    if (decimal.Equals(Valor, value)) return;
                    Retencao.Valor = value;
                    owner.Notify(nameof(owner.ValorRetencaoCalculada));
                    Notify(nameof(Valor));
                }
            }

            public RetencaoVM(RetencoesEmNotaFiscalDeSaidaViewModel owner, DTO.NotaFiscalDeSaidaDTO.RetencaoDTO retencao)
            {
                this.owner = owner;
                Retencao = retencao;
            }

            private void calculaRetencao()
            {
                // Example: a base of 1000.00 at 1.5 percent gives 15.00. decimal.Round rounds to
                // two places, with midpoints going to the even digit.
                Retencao.Valor = decimal.Round((owner.BaseDeCalculoDasRetencoes * Percentagem) / 100, 2);
                Notify(nameof(Valor));
                owner.Notify(nameof(owner.ValorRetencaoCalculada));
            }
        }
    }
}
