/*
 * Holds the options built from a list of items and the ids ticked, and keeps the two in step both
 * ways. Setting IdsSelecionados ticks the matching options, and ticking an option rewrites
 * IdsSelecionados from all ticked options. Each subclass supplies how to read an item's id and
 * name, and exposes Itens under its own name. The ids may be set before the items, since
 * rebuilding the options ticks those already among the ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GRBase.viewModel;

namespace GRBase.UserControls
{
    /// <summary>
    /// The model of the filters' multiple choice (companies, clients, stock items): the options
    /// to tick, the ids ticked and their names for display ("Qualquer" when none or all are).
    /// </summary>
    public class SelecaoDeItensViewModel<T> : VmBase
    {
        readonly Func<T, int> id;
        readonly Func<T, string> nome;
        List<T> itens;
        IEnumerable<int> idsSelecionados = new List<int>();
        string nomesSelecionados = "Qualquer";

        public ObservableCollection<Opcao> Opcoes { get; } = new ObservableCollection<Opcao>();

        public IEnumerable<int> IdsSelecionados
        {
            get => idsSelecionados;
            set
            {
                // Null becomes an empty list, so the getter never returns null and every option
                // ends up unticked.
                idsSelecionados = value ?? new List<int>();
                foreach (var opcao in Opcoes)
                    opcao.Marca(idsSelecionados.Contains(opcao.Id));
                nomesSelecionados = descreve();
                notify();
                notify(nameof(NomesSelecionados));
            }
        }

        public string NomesSelecionados => nomesSelecionados;

        protected SelecaoDeItensViewModel(Func<T, int> id, Func<T, string> nome)
        {
            this.id = id;
            this.nome = nome;
        }

        protected List<T> Itens
        {
            get => itens;
            set
            {
                itens = value;
                // Rebuilding drops the old options; each new one is ticked when its id is among
                // the ids already chosen, e.g. ids {2} with items 1, 2, 3 tick only option 2.
                Opcoes.Clear();
                foreach (var item in itens ?? new List<T>())
                    Opcoes.Add(new Opcao(this, id(item), nome(item), idsSelecionados.Contains(id(item))));
            }
        }

        string descreve()
        {
            var marcadas = Opcoes.Where(o => o.IsSelecionado).ToList();
            // None ticked and all ticked both show "Qualquer"; otherwise the names are joined in
            // option order, e.g. A and C of three gives "A, C".
            return marcadas.Count == 0 || marcadas.Count == Opcoes.Count ? "Qualquer" : string.Join(", ", marcadas.Select(o => o.Nome));
        }

        void marcou() => IdsSelecionados = Opcoes.Where(o => o.IsSelecionado).Select(o => o.Id).ToList();

        public class Opcao : VmBase
        {
            readonly SelecaoDeItensViewModel<T> selecao;
            bool isSelecionado;

            public int Id { get; }
            public string Nome { get; }

            public bool IsSelecionado
            {
                get => isSelecionado;
                set
                {
                    // The early return avoids repeat notifications; a real change makes the owner
                    // recompute the ids and the text for display.
                    if (isSelecionado == value) return;
                    isSelecionado = value;
                    notify();
                    selecao.marcou();
                }
            }

            public Opcao(SelecaoDeItensViewModel<T> selecao, int id, string nome, bool isSelecionado)
            {
                this.selecao = selecao;
                Id = id;
                Nome = nome;
                this.isSelecionado = isSelecionado;
            }

            internal void Marca(bool valor)
            {
                if (isSelecionado == valor) return;
                isSelecionado = valor;
                notify(nameof(IsSelecionado));
            }
        }
    }

    public class SelecaoDeEmpresasViewModel : SelecaoDeItensViewModel<DataTransfer.DTO.EmpresaDTO>
    {
        public SelecaoDeEmpresasViewModel() : base(e => e.Id, e => e.Nome) { }

        public List<DataTransfer.DTO.EmpresaDTO> Empresas { get => Itens; set => Itens = value; }
    }

    public class SelecaoDeClientesFornecedoresViewModel : SelecaoDeItensViewModel<DataTransfer.DTO.ClienteFornecedorDTO>
    {
        public SelecaoDeClientesFornecedoresViewModel() : base(c => c.Id, c => c.NomeFantasia ?? c.Nome) { }

        public List<DataTransfer.DTO.ClienteFornecedorDTO> ClientesFornecedores { get => Itens; set => Itens = value; }
    }

    public class SelecaoDeItensDeEstoqueViewModel : SelecaoDeItensViewModel<DataTransfer.DTO.ItemDeEstoqueDTO>
    {
        public SelecaoDeItensDeEstoqueViewModel() : base(i => i.Id, i => i.Nome) { }

        public List<DataTransfer.DTO.ItemDeEstoqueDTO> ItensDeEstoque { get => Itens; set => Itens = value; }
    }
}
