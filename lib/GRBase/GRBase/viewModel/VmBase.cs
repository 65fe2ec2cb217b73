/*
 * A base view model that raises both property-change and error-change notices for data binding.
 * Errors live in one dictionary keyed by property name. AddError and RemoveErrors update it and
 * raise ErrorsChanged, and GetErrors answers the binding engine from it. The many notify overloads
 * all end in one method that raises PropertyChanged; the name comes from the caller, a string or a
 * property expression. n and gn return any member name read on them as a string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace GRBase.viewModel
{
    /// <summary>
    /// Base of the view models: change notices and per-property error lists.
    /// </summary>
    public class VmBase : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Maps a property name to its messages. The empty key holds form-wide messages, as
        /// ErrosExtension.AddRange adds them.
        /// </summary>
        protected readonly Dictionary<string, List<string>> errors = new Dictionary<string, List<string>>();

        /// <summary>
        /// Name-of helpers: n.Nome and gn.Nome give "Nome".
        /// </summary>
        protected readonly dynamic n = new NomeDeMembro();
        /// <summary>
        /// No member is checked against the view model, so any name read on these compiles and
        /// comes back as written.
        /// </summary>
        protected readonly dynamic gn = new NomeDeMembro();

        /// <summary>
        /// An entry whose list is empty does not count as an error.
        /// </summary>
        public bool HasErrors => errors.Any(e => e.Value.Count > 0);

        public void notify([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public void notify(Expression<Func<object>> propriedade) => notify(NomeDe(propriedade));

        public void Notify([CallerMemberName] string propertyName = null) => notify(propertyName);

        public void Notify(Expression<Func<object>> propriedade) => notify(NomeDe(propriedade));

        public void NotifyPropertyChanged([CallerMemberName] string propertyName = null) => notify(propertyName);

        public void OnPropertyChanged([CallerMemberName] string propertyName = null) => notify(propertyName);

        public void NotifyThisPropertyChanged([CallerMemberName] string propertyName = null) => notify(propertyName);

        public void notifyThatValueHasChanged(string propertyName) => notify(propertyName);

        /// <summary>
        /// An empty name tells the bindings that every property changed.
        /// </summary>
        public void NotifyAll() => notify(string.Empty);

        public void AddError(string propertyName, string error)
        {
            if (!errors.ContainsKey(propertyName))
                errors[propertyName] = new List<string>();
            // A duplicate message is ignored and raises no event.
            if (errors[propertyName].Contains(error))
                return;
            errors[propertyName].Add(error);
            RaiseErrorsChanged(propertyName);
        }

        public void RemoveErrors(string propertyName)
        {
            // Raises ErrorsChanged only when the property had an entry to remove.
            if (errors.Remove(propertyName))
                RaiseErrorsChanged(propertyName);
        }

        public bool ContainErrors(string propertyName) => errors.ContainsKey(propertyName) && errors[propertyName].Count > 0;

        public void RaiseErrorsChanged(string propertyName)
            => ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));

        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name returns the messages of every property, flattened into a new
            // list.
            if (string.IsNullOrEmpty(propertyName))
                return errors.SelectMany(e => e.Value).ToList();
            // An unknown property gives null, not an empty sequence.
            return errors.ContainsKey(propertyName) ? errors[propertyName] : null;
        }

        public IEnumerable GetErrors() => GetErrors(null);

        static string NomeDe(Expression<Func<object>> propriedade)
        {
            // A value-type property inside a Func<object> lambda is wrapped in a Convert node, so
            // the node is unwrapped first. For example, () => Total with a decimal Total gives
            // Convert(Total), whose operand is Total. A body that is not a member access makes the
            // cast below throw.
            var corpo = propriedade.Body is UnaryExpression u ? u.Operand : propriedade.Body;
            return ((MemberExpression)corpo).Member.Name;
        }

        class NomeDeMembro : DynamicObject
        {
            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                // The value returned is simply the name of the member that was read.
                result = binder.Name;
                return true;
            }
        }
    }
}
