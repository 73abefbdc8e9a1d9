using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation
{
    /// <summary>
    /// Base of the view models: raises <see cref="PropertyChanged"/> with cached event args.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Builds the event args for the property that the expression names.
        /// </summary>
        public static PropertyChangedEventArgs CreateArgs<T>(Expression<Func<T, object>> propertyExpression)
        {
            return new PropertyChangedEventArgs(GetPropertyName(propertyExpression));
        }

        protected static string GetPropertyName<T>(Expression<Func<T, object>> propertyExpression)
        {
            Expression body = propertyExpression.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }
            return ((MemberExpression)body).Member.Name;
        }

        protected void RaisePropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises <paramref name="dependentProperty"/> on this object whenever
        /// <paramref name="source"/> reports a change of <paramref name="sourceProperty"/>.
        /// </summary>
        public void AddPropertyDependecy<T>(T source, Expression<Func<T, object>> sourceProperty, Expression<Func<T, object>> dependentProperty)
            where T : INotifyPropertyChanged
        {
            string sourceName = GetPropertyName(sourceProperty);
            PropertyChangedEventArgs dependentArgs = CreateArgs(dependentProperty);
            source.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == sourceName)
                {
                    RaisePropertyChanged(dependentArgs);
                }
            };
        }
    }
}
