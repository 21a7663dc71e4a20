// Stand-in for Xamarin.Forms: bindable properties, bindings and the binding context, without a renderer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime
    }

    public sealed class BindableProperty
    {
        public string PropertyName { get; private set; }
        public Type ReturnType { get; private set; }
        public Type DeclaringType { get; private set; }
        public object DefaultValue { get; private set; }
        public BindingMode DefaultBindingMode { get; private set; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay)
        {
            if (defaultValue == null && returnType.IsValueType)
            {
                defaultValue = Activator.CreateInstance(returnType);
            }
            return new BindableProperty { PropertyName = propertyName, ReturnType = returnType, DeclaringType = declaringType, DefaultValue = defaultValue, DefaultBindingMode = defaultBindingMode };
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue);
        }

        internal static BindableProperty Of<TOwner, T>(string propertyName, T defaultValue = default(T), BindingMode defaultBindingMode = BindingMode.OneWay)
        {
            return Create(propertyName, typeof(T), typeof(TOwner), defaultValue, defaultBindingMode);
        }
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
    }

    /// <summary>
    /// This Binding carries only Path and Mode; the Xamarin.Forms one also has Source, Converter,
    /// ConverterParameter and StringFormat, none of which are applied here.
    /// </summary>
    public sealed class Binding : BindingBase
    {
        public Binding()
        {
        }

        public Binding(string path, BindingMode mode = BindingMode.Default)
        {
            Path = path;
            Mode = mode;
        }

        public string Path { get; set; }
    }

    // One binding of one target property: follows the path from the binding context, listening to each step.
    sealed class BindingExpression
    {
        readonly BindableObject _target;
        readonly BindableProperty _property;
        readonly Binding _binding;
        readonly List<INotifyPropertyChanged> _listened = new List<INotifyPropertyChanged>();
        object _leaf;
        PropertyInfo _leafProperty;

        public BindingExpression(BindableObject target, BindableProperty property, Binding binding)
        {
            _target = target;
            _property = property;
            _binding = binding;
        }

        public BindingMode Mode
        {
            get { return _binding.Mode == BindingMode.Default ? _property.DefaultBindingMode : _binding.Mode; }
        }

        public void Apply()
        {
            foreach (var source in _listened)
            {
                source.PropertyChanged -= OnSourceChanged;
            }
            _listened.Clear();
            _leaf = null;
            _leafProperty = null;

            object value = _target.BindingContext;
            var path = string.IsNullOrEmpty(_binding.Path) || _binding.Path == "." ? new string[0] : _binding.Path.Split('.');
            for (int i = 0; i < path.Length && value != null; i++)
            {
                // Source changes are listened to in every mode here, so a OneTime binding keeps
                // updating, whereas Xamarin.Forms applies it once per binding context.
                if (value is INotifyPropertyChanged notifying)
                {
                    notifying.PropertyChanged += OnSourceChanged;
                    _listened.Add(notifying);
                }
                // Each step must be a public instance property; an indexer step such as Items[0],
                // which Xamarin.Forms supports, finds nothing here and the target gets the default
                // value.
                var property = value.GetType().GetProperty(path[i].Trim(), BindingFlags.Public | BindingFlags.Instance);
                if (property == null)
                {
                    value = null;
                    break;
                }
                _leaf = value;
                _leafProperty = property;
                value = property.GetValue(value);
            }

            if (Mode != BindingMode.OneWayToSource)
            {
                _target.SetValueCore(_property, value == null ? _property.DefaultValue : value, fromBinding: true);
            }
        }

        public void Detach()
        {
            foreach (var source in _listened)
            {
                source.PropertyChanged -= OnSourceChanged;
            }
            _listened.Clear();
        }

        public void WriteBack(object value)
        {
            if ((Mode == BindingMode.TwoWay || Mode == BindingMode.OneWayToSource) && _leafProperty != null && _leafProperty.CanWrite)
            {
                _leafProperty.SetValue(_leaf, TypeConversion.Convert(value, _leafProperty.PropertyType));
            }
        }

        void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            Apply();
        }
    }

    public class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty = BindableProperty.Of<BindableObject, object>(nameof(BindingContext));

        readonly Dictionary<BindableProperty, object> _values = new Dictionary<BindableProperty, object>();
        readonly HashSet<BindableProperty> _localValues = new HashSet<BindableProperty>();
        readonly Dictionary<BindableProperty, BindingExpression> _bindings = new Dictionary<BindableProperty, BindingExpression>();
        bool _contextSetLocally;

        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get { return GetValue(BindingContextProperty); }
            set
            {
                _contextSetLocally = true;
                SetBindingContext(value);
            }
        }

        internal void SetInheritedBindingContext(object context)
        {
            if (!_contextSetLocally)
            {
                SetBindingContext(context);
            }
        }

        void SetBindingContext(object context)
        {
            _values[BindingContextProperty] = context;
            foreach (var binding in new List<BindingExpression>(_bindings.Values))
            {
                binding.Apply();
            }
            OnBindingContextChanged();
            OnPropertyChanged(nameof(BindingContext));
        }

        protected virtual void OnBindingContextChanged()
        {
        }

        public object GetValue(BindableProperty property)
        {
            object value;
            return _values.TryGetValue(property, out value) ? value : property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            // The binding stays in place here, so the next source change overwrites this value;
            // Xamarin.Forms removes a OneWay or OneTime binding when a value is set this way.
            SetValueCore(property, value, fromBinding: false);
        }

        internal bool IsSet(BindableProperty property)
        {
            return _localValues.Contains(property) || _bindings.ContainsKey(property);
        }

        // A style's setter gives way to a value set on the element itself.
        internal void SetStyleValue(BindableProperty property, object value)
        {
            if (!IsSet(property))
            {
                StoreValue(property, value);
            }
        }

        internal void SetValueCore(BindableProperty property, object value, bool fromBinding)
        {
            _localValues.Add(property);
            StoreValue(property, value);
            BindingExpression binding;
            if (!fromBinding && _bindings.TryGetValue(property, out binding))
            {
                binding.WriteBack(GetValue(property));
            }
        }

        void StoreValue(BindableProperty property, object value)
        {
            value = TypeConversion.Convert(value, property.ReturnType);
            var old = GetValue(property);
            _values[property] = value;
            if (!Equals(old, value))
            {
                OnPropertyChanged(property.PropertyName);
            }
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            BindingExpression old;
            if (_bindings.TryGetValue(targetProperty, out old))
            {
                old.Detach();
            }
            var expression = new BindingExpression(this, targetProperty, (Binding)binding);
            _bindings[targetProperty] = expression;
            expression.Apply();
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
