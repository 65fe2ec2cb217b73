using System;
using System.Linq.Expressions;
using GRBase.viewModel;

namespace GarraNo.Presenters
{
    /// <summary>
    /// Tells the screen that a field of the form changed: the lambdas name the properties of the
    /// view model that changed, and the view model they are read from is the one notified.
    /// </summary>
    public static class NaoLumenApp
    {
        public static void NotifiqueAlteracaoDeFormulario(params Expression<Func<object>>[] propriedades)
        {
            foreach (var propriedade in propriedades)
            {
                var corpo = propriedade.Body is UnaryExpression conversao ? conversao.Operand : propriedade.Body;
                var membro = (MemberExpression)corpo;
                var dono = membro.Expression == null ? null : Expression.Lambda(membro.Expression).Compile().DynamicInvoke();
                (dono as VmBase)?.notify(membro.Member.Name);
            }
        }
    }
}
