/*
 * Lists the active vehicles from the local cache, ordered by plate, so the user can pick one, add
 * a new one or edit the picked one. Each row wraps a VeiculoDTO in a VeiculoVM whose displayed
 * properties read straight from that DTO, so changes to the DTO appear once the row raises
 * notifications. The selection arrives as a list, and only its first entry counts as the picked
 * vehicle. The editing screens are callbacks supplied by the caller, returning false when the user
 * abandons the edit.
 */
using Facilities.Caches;
using Facilities.classes;
using GRBase;
using GRBase.viewModel;
using Presentation.Infra.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace GarraNo.ViewModels
{
    public class SelecaoDeVeiculoViewModel : VmBase
    {
        private readonly ViewServices view;

        /// <summary>
        /// The getter always yields null and nothing is stored; a non-null assignment only raises
        /// change notification, so a bound control reading the value back gets null again.
        /// </summary>
        public bool? IsCheckedComutarMarcacao
        {
            get {return null;}
            set
            {
                if (Nullable.Equals(IsCheckedComutarMarcacao, value))
                    return;

                notify(() => IsCheckedComutarMarcacao);
            }
        }


        private List<VeiculoVM> veiculosSelecionados;
        public List<VeiculoVM> VeiculosSelecionados { get => veiculosSelecionados; set
            {
                if (Equals(veiculosSelecionados, value))
                    return;

                veiculosSelecionados = value;
                // VeiculoSelecionado is derived from this list, so it is notified along with it.
                notify(() => VeiculoSelecionado);
                notify(() => VeiculosSelecionados);
            }}
        public VeiculoVM VeiculoSelecionado => VeiculosSelecionados?.FirstOrDefault();
        public ExtendedObservableCollection<VeiculoVM> VeiculosVM { get; } = new ExtendedObservableCollection<VeiculoVM>();

        public SelecaoDeVeiculoViewModel(ViewServices view)
        {

            this.view = view;
            carregaVeiculos();
        }
        
        public bool AplicaSelecao()
        {
            try
            {
                if (VeiculoSelecionado == null)
                    throw new Exception("Nenhum veículo selecionado!");

                return true;
            }
            catch (Exception ex)
            {
                view.ShowError(ex);
                return false;
            }
        }

        public bool IncluiVeiculo(Func<VeiculoDTO, bool> editaVeiculo)
        {
            try
            {
                // New vehicles start active, matching the filter carregaVeiculos applies.
                var veiculo = new VeiculoDTO { IsAtivo = true };
                if (!editaVeiculo(veiculo))
                    return false;
                // On confirmation the DTO goes into both the displayed collection and the cache,
                // so a later carregaVeiculos over the same cache also lists it.
                VeiculosVM.AddItem(new VeiculoVM(veiculo));
                CacheLocal.Veiculos.Add(veiculo);

                return true;
            }
            catch (Exception ex)
            {
                view.ShowError(ex);
                return false;
            }
        }

        public void AlteraVeiculo(Func<VeiculoDTO, bool> editaVeiculo)
        {
            try
            {
                if (VeiculoSelecionado == null)
                    throw new Exception("Nenhum veículo selecionado");

                view.ShowWaitCursor();
                // The editor works on a fresh DTO fetched from the sales web service by Id, not on
                // the instance the row holds.
                var novoDto = WebserviceClients.Services.Vendas.ConsultaVeiculo(Login.SessionId, VeiculoSelecionado.Id);
                view.ShowDefaultCursor();
                if (novoDto == null)
                    throw new Exception("Veículo não encontrado!");

                if (!editaVeiculo(novoDto))
                    return;

                // Copia receives the edited DTO and the instance wrapped by the row; the row's
                // getters read that instance, so the Notify calls make the plate, state and owner
                // columns refresh.
                VeiculoDTO.Copia(novoDto, VeiculoSelecionado.Veiculo);

                VeiculoSelecionado.Notify(nameof(VeiculoVM.Placa));
                VeiculoSelecionado.Notify(nameof(VeiculoVM.SiglaDaUF));
                VeiculoSelecionado.Notify(nameof(VeiculoVM.NomeDoProprietario));
            }
            catch (Exception ex)
            {
                view.ShowError(ex);
            }
        }
        

        public void AtualizaVeiculos()
        {
            try
            {
                // Nulls the cache property before reloading; carregaVeiculos then reads
                // CacheLocal.Veiculos again and rebuilds the rows from what it yields.
                CacheLocal.Veiculos= null;
                carregaVeiculos();
            }
            catch (Exception ex)
            {
                view.ShowError(ex);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        private void carregaVeiculos()
        {

            var veiculos = CacheLocal.Veiculos.Where(v => v.IsAtivo).OrderBy(v => v.Placa).ToList();
            // The old VeiculoVM instances are discarded and a new one is created for each active
            // vehicle.
            VeiculosVM.ClearAll();
            foreach (var veiculo in veiculos)
            {
                VeiculosVM.Add(new VeiculoVM(veiculo));
            }
        }
        
        public class VeiculoVM : VmBase
        {
            public VeiculoDTO Veiculo { get; }

            public int Id => Veiculo.Id;
            public string Placa => Veiculo.Placa;
            public string SiglaDaUF => Veiculo.SiglaDaUF;
            public string NomeDoProprietario => Veiculo.NomeDoProprietario;
            public string TipoDeVeiculo => Veiculo.IsVeiculoDeTracao ? "Tração" : "Reboque";
            
            public VeiculoVM(VeiculoDTO veiculo)
            {
                Veiculo = veiculo;
            }
        }
    }
}
