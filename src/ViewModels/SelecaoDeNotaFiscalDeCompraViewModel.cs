/*
 * Lets the user choose a purchase invoice from the incoming invoices in a date range. Atualiza
 * fetches the notes for the current dates from the REST endpoint, sorts them and rebuilds the
 * Notas collection of NotaVM wrappers. It runs on construction and whenever either date text
 * changes. The chosen rows arrive through NotasSelecionadas, and NotaSelecionada queries the
 * Compras service for the full record of the first one, which AplicaSelecao requires before it
 * returns true.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using Infra.TypeExtension;
using Presentation.Infra.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WebserviceClients;
using GRBase.viewModel;
using GRBase;

namespace GarraNo.ViewModels
{
    public class SelecaoDeNotaFiscalDeCompraViewModel : VmBase
    {
        /// <summary>
        /// Read-only wrapper for one note row. Emitente looks up the supplier in
        /// ClienteFornecedorCache on every read, while the other values come straight from the DTO.
        /// </summary>
        public class NotaVM : VmBase
        {
            public NotasFiscaisDeEntradaDTO.Nota Nota { get; }
            public int Id => Nota.Id;
            public int Numero => Nota.NumeroNotaFiscal;
            public DateTime Emissao => Nota.DataDeEmissao;
            public string Emitente => Cache.ClienteFornecedorCache.Consulta(Nota.IdFornecedor).Nome;
            public decimal Valor => Nota.ValorLiquido; 

            public NotaVM(NotasFiscaisDeEntradaDTO.Nota nota)
            {
                this.Nota = nota;
            }
        }

        readonly ViewServices view;
        NotasFiscaisDeEntradaDTO notasFiscais;

        DateTime dataDeEntradaInicial;
        DateTime dataDeEntradaFinal;


        public bool? IsCheckedComutarMarcacao {
            get => null;
            set {
                if (Nullable.Equals(IsCheckedComutarMarcacao, value)) return;

                notify(nameof(IsCheckedComutarMarcacao));
            }
        }

        List<NotaVM> notasSelecionadas;
        public List<NotaVM> NotasSelecionadas {
            get => notasSelecionadas;
            set {
                if (Equals(notasSelecionadas, value)) return;
                notasSelecionadas = value;
                // NotaSelecionada is computed from the first selected item, so it is notified
                // along with the selection.
                notify(nameof(NotaSelecionada));
                notify(nameof(NotasSelecionadas));
            }

        }

        NotaFiscalDeCompraDTO notaSelecionada;
        public NotaFiscalDeCompraDTO NotaSelecionada {
            get {
                // Each read makes a fresh service call with the current session and the first
                // selected note's Id. The result is stored in notaSelecionada but never reused.
                notaSelecionada = Services.Compras.ConsultaNotaFiscalDeCompra(Login.SessionId, NotasSelecionadas.FirstOrDefault().Id);
                return notaSelecionada;
            }
        }

        public string DataInicial {
            get => dataDeEntradaInicial.ToString("dd/MM/yyyy");
            set {
                // Compares against the formatted dd/MM/yyyy text, so entering the same date again
                // neither reparses nor reloads the list.
                if (string.Equals(DataInicial, value, StringComparison.Ordinal)) return;
                dataDeEntradaInicial = MyDate.FormatAndParse(value);
                // Reloads immediately, so each date change costs one REST request.
                Atualiza();

                notify(nameof(DataInicial));
            }
        }

        public string DataFinal {
            get => dataDeEntradaFinal.ToString("dd/MM/yyyy");
            set {
                if (string.Equals(DataFinal, value, StringComparison.Ordinal)) return;
                dataDeEntradaFinal = MyDate.FormatAndParse(value);
                Atualiza();

                notify(nameof(DataFinal));
            }
        }

        public ExtendedObservableCollection<NotaVM> Notas { get; } = new ExtendedObservableCollection<NotaVM>();

        public SelecaoDeNotaFiscalDeCompraViewModel(ViewServices view, DateTime dataInicial, DateTime dataFinal)
        {
            this.view = view;
            dataDeEntradaInicial = dataInicial;
            dataDeEntradaFinal = dataFinal;
            // Fills the list on creation, using the range given by the caller.
            Atualiza();
        }

        public bool AplicaSelecao()
        {
            try {
                // The null and count checks come first and short-circuit, so the service call
                // behind NotaSelecionada only happens when at least one note is selected.
                if(NotasSelecionadas == null || NotasSelecionadas.Count == 0 || NotaSelecionada == null)
                    throw new Exception("Nenhuma nota selecionada!");

                return true;
            } catch(Exception ex) {
                view.ShowError(ex);
                return false;
            }
        }

        public void Atualiza()
        {
            recuperaNotas();
            carregaNotas();
        }
        void recuperaNotas()
        {
            try {
                view.ShowWaitCursor();
                // If this request fails, the error is shown and notasFiscais is cleared, so the
                // list is left empty.
                notasFiscais = Rest.RestClient.Get<NotasFiscaisDeEntradaDTO>("ComprasAPI/NotasFiscaisDeEntrada", dataDeEntradaInicial, dataDeEntradaFinal, false, true);
                notasFiscais.Denormaliza();
                // Orders by Id with the highest first, replacing the list that came from the
                // response.
                notasFiscais.Notas = notasFiscais.Notas.OrderByDescending(n => n.Id).ToList();
            } catch(Exception ex) {
                notasFiscais = null;
                view.ShowError(ex);
            } finally {
                view.ShowDefaultCursor();
            }
        }

        void carregaNotas()
        {
            view.ShowWaitCursor();
            // Cleared before refilling, so a reload replaces the previous rows instead of
            // appending to them.
            Notas.ClearAll();
            foreach(var nota in notasFiscais?.Notas ?? Enumerable.Empty<NotasFiscaisDeEntradaDTO.Nota>())
                Notas.Add(new NotaVM(nota));
            view.ShowDefaultCursor();
        }
    }
}
