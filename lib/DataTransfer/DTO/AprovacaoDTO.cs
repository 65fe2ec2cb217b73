/*
 * Carries an approval request: its company, its data as text, its status flags, the evaluation
 * date and the evaluator. The evaluator is held in a nested user type that has only a name.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class AprovacaoDTO
    {
        public EmpresaDTO Empresa { get; set; }
        public string Dados { get; set; }
        public bool IsIndeferida { get; set; }
        public bool IsPendente { get; set; }
        public bool IsCancelada { get; set; }
        /// <summary>
        /// Nullable, so a request can exist without any evaluation date set.
        /// </summary>
        public DateTime? DataDaAvaliacao { get; set; }
        public UsuarioDTO UsuarioAvaliador { get; set; }

        public class UsuarioDTO
        {
            public string Nome { get; set; }
        }
    }
}
