using System;

namespace Infra.PropertyChanged
{
    /// <summary>
    /// Marks a class whose properties notify their changes (the notification is written in the class).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ObservableAttribute : Attribute { }
}
