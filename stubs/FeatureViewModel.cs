// Stand-in for the host's FeatureGenerics.ViewModel library: parameters and the feature view model
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureGenerics.ViewModel
{
    public abstract class Parameter
    {
        protected Parameter(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public event Action ValueChanged;

        public string Name { get; }
        public string Description { get; }
        internal abstract bool IsInRange { get; }

        internal abstract void CopyFrom(Parameter other);

        internal abstract bool ValueEquals(Parameter other);

        protected void InvokeValueChanged()
        {
            ValueChanged?.Invoke();
        }
    }

    public class Parameter<T> : Parameter where T : struct, IComparable<T>
    {
        private T value;

        public Parameter(string name, string description) : base(name, description)
        {
        }

        public T Value
        {
            get => value;
            set
            {
                this.value = value;
                InvokeValueChanged();
            }
        }

        public T? Min { get; set; }
        public T? Max { get; set; }

        internal override bool IsInRange =>
            (Min == null || value.CompareTo(Min.Value) >= 0) && (Max == null || value.CompareTo(Max.Value) <= 0);

        internal override void CopyFrom(Parameter other)
        {
            var parameter = (Parameter<T>) other;
            Min = parameter.Min;
            Max = parameter.Max;
            Value = parameter.Value;
        }

        internal override bool ValueEquals(Parameter other)
        {
            return value.Equals(((Parameter<T>) other).Value);
        }
    }

    public abstract class FeatureViewModel
    {
        private bool eventsSuspended;

        protected FeatureViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension)
        {
            FeatureId = featureId;
            ReadableName = readableName;
            FeatureVersion = featureVersion;
            FeatureIdExtension = featureIdExtension;
        }

        // Raised when the model changes; true when a parameter's value was set
        public event Action<bool> ViewModelChanged;

        public string FeatureId { get; }
        public string ReadableName { get; }
        public int FeatureVersion { get; }
        public int? FeatureIdExtension { get; }
        public Dictionary<string, Parameter> Parameters { get; protected set; }
        public bool HasEnabled { get; set; }
        public bool IsValid { get; private set; } = true;

        public abstract object Clone();

        public abstract void InitializeParameterDictionary();

        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration);

        public void Validate()
        {
            IsValid = Parameters.Values.All(parameter => parameter.IsInRange);
        }

        public virtual void Copy(FeatureViewModel model)
        {
            HasEnabled = model.HasEnabled;
            foreach (var parameter in Parameters)
            {
                parameter.Value.CopyFrom(model.Parameters[parameter.Key]);
            }

            Validate();
        }

        public void SuspendEvents()
        {
            eventsSuspended = true;
        }

        public void ResumeEvents()
        {
            eventsSuspended = false;
        }

        protected bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return (!compareEnable || HasEnabled == other.HasEnabled) && (!compareConfiguration ||
                Parameters.All(parameter => parameter.Value.ValueEquals(other.Parameters[parameter.Key])));
        }

        protected void SubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ValueChanged += OnParameterChanged;
            }
        }

        protected void UnsubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ValueChanged -= OnParameterChanged;
            }
        }

        protected void InvokeViewModelChanged(bool parameterChanged)
        {
            if (!eventsSuspended)
            {
                ViewModelChanged?.Invoke(parameterChanged);
            }
        }

        private void OnParameterChanged()
        {
            Validate();
            InvokeViewModelChanged(true);
        }
    }
}
