using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// Drivers, vehicles and their owners. A save is refused when another record already has its
    /// unique fields; a lookup by one of them answers null when none has it.
    /// </summary>
    public partial class Rotas
    {
        [Rota("GET", "VendasAPI/Condutores")]
        public object Condutores(Pedido pedido)
            => pedido.Argumentos.Length == 0
                ? (object)Dados.Condutores.OrderBy(c => c.Nome).ToList()
                : Dados.Consulta(Dados.Condutores, c => c.Id == pedido.Inteiro(0));

        [Rota("GET", "VendasAPI/CondutorPeloCpf")]
        public CondutorDTO CondutorPeloCpf(Pedido pedido) => Dados.Condutores.FirstOrDefault(c => c.Cpf == pedido.Argumentos[0]);

        [Rota("GET", "VendasAPI/CondutorPeloNome")]
        public CondutorDTO CondutorPeloNome(Pedido pedido) => Dados.Condutores.FirstOrDefault(c => igual(c.Nome, pedido.Argumentos[0]));

        [Rota("POST", "VendasAPI/SalvaCondutor")]
        public IdentificadorDTO SalvaCondutor(Pedido pedido)
        {
            var condutor = pedido.Le<CondutorDTO>();
            if (condutor.Cpf != "00000000000" && Dados.Condutores.Any(c => c.Id != condutor.Id && c.Cpf == condutor.Cpf))
                throw new RecusaException("Cpf já utilizado!");
            return Dados.Salva(Dados.Condutores, condutor, c => c.Id, (c, id, ts) => { c.Id = id; c.TimeStamp = ts; }, c => c.TimeStamp);
        }

        [Rota("POST", "VendasAPI/ExcluiCondutores")]
        public object ExcluiCondutores(Pedido pedido)
        {
            var ids = pedido.Le<int[]>();
            Dados.Exclui(Dados.Condutores, c => ids.Contains(c.Id));
            return null;
        }

        [Rota("GET", "VendasAPI/Veiculos")]
        public object Veiculos(Pedido pedido)
            => pedido.Argumentos.Length == 0
                ? (object)Dados.Veiculos.OrderBy(v => v.Placa).ToList()
                : Dados.Consulta(Dados.Veiculos, v => v.Id == pedido.Inteiro(0));

        [Rota("GET", "VendasAPI/VeiculoPelaPlacaUF")]
        public VeiculoDTO VeiculoPelaPlacaUF(Pedido pedido)
            => Dados.Veiculos.FirstOrDefault(v => v.Placa == pedido.Argumentos[0] && v.IdUnidadeDaFederacao == pedido.Inteiro(1));

        [Rota("GET", "VendasAPI/VeiculoPeloRenavam")]
        public VeiculoDTO VeiculoPeloRenavam(Pedido pedido) => Dados.Veiculos.FirstOrDefault(v => v.Renavam == pedido.Argumentos[0]);

        [Rota("POST", "VendasAPI/SalvaVeiculo")]
        public IdentificadorDTO SalvaVeiculo(Pedido pedido)
        {
            var veiculo = pedido.Le<VeiculoDTO>();
            var uf = Dados.Consulta(Dados.UnidadesDaFederacao, u => u.Id == veiculo.IdUnidadeDaFederacao);
            if (Dados.Veiculos.Any(v => v.Id != veiculo.Id && v.Placa == veiculo.Placa && v.IdUnidadeDaFederacao == veiculo.IdUnidadeDaFederacao))
                throw new RecusaException("Placa já utilizada!");
            if (!string.IsNullOrEmpty(veiculo.Renavam) && Dados.Veiculos.Any(v => v.Id != veiculo.Id && v.Renavam == veiculo.Renavam))
                throw new RecusaException("Renavam já utilizado!");
            veiculo.SiglaDaUF = uf.Sigla;
            veiculo.NomeDoProprietario = veiculo.IdProprietario == null ? null
                : Dados.Consulta(Dados.ProprietariosDeVeiculos, p => p.Id == veiculo.IdProprietario).Nome;
            return Dados.Salva(Dados.Veiculos, veiculo, v => v.Id, (v, id, ts) => { v.Id = id; v.TimeStamp = ts; }, v => v.TimeStamp);
        }

        [Rota("POST", "VendasAPI/ExcluiVeiculos")]
        public object ExcluiVeiculos(Pedido pedido)
        {
            var ids = pedido.Le<int[]>();
            Dados.Exclui(Dados.Veiculos, v => ids.Contains(v.Id));
            return null;
        }

        [Rota("GET", "VendasAPI/ProprietariosDeVeiculos")]
        public object ProprietariosDeVeiculos(Pedido pedido)
            => pedido.Argumentos.Length == 0
                ? (object)Dados.ProprietariosDeVeiculos.OrderBy(p => p.Nome).ToList()
                : Dados.Consulta(Dados.ProprietariosDeVeiculos, p => p.Id == pedido.Inteiro(0));

        [Rota("GET", "VendasAPI/ProprietarioDeVeiculoPeloCpf")]
        public ProprietarioDeVeiculoDTO ProprietarioDeVeiculoPeloCpf(Pedido pedido)
            => Dados.ProprietariosDeVeiculos.FirstOrDefault(p => p.Cpf == pedido.Argumentos[0]);

        [Rota("GET", "VendasAPI/ProprietarioDeVeiculoPeloCnpj")]
        public ProprietarioDeVeiculoDTO ProprietarioDeVeiculoPeloCnpj(Pedido pedido)
            => Dados.ProprietariosDeVeiculos.FirstOrDefault(p => p.Cnpj == pedido.Argumentos[0]);

        [Rota("GET", "VendasAPI/ProprietarioDeVeiculoPeloNome")]
        public ProprietarioDeVeiculoDTO ProprietarioDeVeiculoPeloNome(Pedido pedido)
            => Dados.ProprietariosDeVeiculos.FirstOrDefault(p => igual(p.Nome, pedido.Argumentos[0]));

        [Rota("POST", "VendasAPI/SalvaProprietarioDeVeiculo")]
        public IdentificadorDTO SalvaProprietarioDeVeiculo(Pedido pedido)
        {
            var proprietario = pedido.Le<ProprietarioDeVeiculoDTO>();
            var uf = Dados.Consulta(Dados.UnidadesDaFederacao, u => u.Id == proprietario.IdUnidadeDaFederacao);
            if (Dados.ProprietariosDeVeiculos.Any(p => p.Id != proprietario.Id
                    && (!string.IsNullOrEmpty(proprietario.Cpf) && p.Cpf == proprietario.Cpf || !string.IsNullOrEmpty(proprietario.Cnpj) && p.Cnpj == proprietario.Cnpj)))
                throw new RecusaException("Proprietário já cadastrado com este CPF/CNPJ!");
            proprietario.SiglaDaUnidadeDaFederacao = uf.Sigla;
            var resposta = Dados.Salva(Dados.ProprietariosDeVeiculos, proprietario, p => p.Id, (p, id, ts) => { p.Id = id; p.TimeStamp = ts; }, p => p.TimeStamp);
            // The vehicles show their owner's name.
            foreach (var veiculo in Dados.Veiculos.Where(v => v.IdProprietario == proprietario.Id))
                veiculo.NomeDoProprietario = proprietario.Nome;
            return resposta;
        }

        [Rota("POST", "VendasAPI/ExcluiProprietariosDeVeiculos")]
        public object ExcluiProprietariosDeVeiculos(Pedido pedido)
        {
            var ids = pedido.Le<int[]>();
            if (Dados.Veiculos.Any(v => v.IdProprietario != null && ids.Contains(v.IdProprietario.Value)))
                throw new RecusaException("Proprietário vinculado a veículo: desvincule-o antes de excluir.");
            Dados.Exclui(Dados.ProprietariosDeVeiculos, p => ids.Contains(p.Id));
            return null;
        }

        static bool igual(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), System.StringComparison.OrdinalIgnoreCase);
    }
}
