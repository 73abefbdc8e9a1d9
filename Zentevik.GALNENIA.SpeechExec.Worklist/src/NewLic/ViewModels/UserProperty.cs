/*
 * Models one field of the registration form for WPF binding: it holds the entered value or the
 * selected pick-list pair, raises change notifications, and checks the value against a list of
 * ValidationConstraint entries. Setting Value stores it, notifies bindings and the ValueChanged
 * event, and then runs ValidateValue. ValidateValue records the first failing rule as an error on
 * the Value property, or clears that error when all rules pass. Replacing Constraints reruns the
 * check against the current value. ValidationKey lists the rules ValidateValue handles, and
 * UserPropertyType tells PropertyTemplateSelector which template to show.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;
using SpExec.Core.UI.Wpf.Mvvm.Validation;
using SpExec.Property.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    public class UserProperty : ValidationObservableObject
    {
        #region Constructor
        public UserProperty()
        {
            Trace.LogEnter(nameof(UserProperty), nameof(UserProperty));
            // Uses an empty array rather than null, so a binding that enumerates the predefined
            // values finds no items instead of a null source. IsEnabled starts false, its default,
            // so the next assignment turns it on and raises a change notification.
            this.PreDefinedValues = new string[0];
            this.IsEnabled = true;
        }
        #endregion

        #region Private members
        protected object _value;
        private string _propertyName;
        private List<ValidationConstraint> _constraints;
        private SelectableEnumValuePair _enumValue;
        private IPropertyDataType _propertyDataType;
        private bool _isEnabled;
        private bool _isFocused;
        private bool _isValidationNeeded;
        /// <summary>
        /// False while the last completed validation found an error, and true once every constraint
        /// passed. A null Value leaves it unchanged.
        /// </summary>
        protected bool _valueCleared;

        public event Action<object, bool> EnumValueChanged;
        public event Action<object> ValueChanged;
        #endregion

        #region MVVM Changed Properties
        /// <summary>
        /// These arguments are built once and reused for every notification. The PropertyName of
        /// _ValueChangedArgs is also the key under which ValidateValue sets and clears errors, so
        /// the error appears against the Value binding.
        /// </summary>
        protected static readonly PropertyChangedEventArgs _ValueChangedArgs = CreateArgs<UserProperty>(o => o.Value);
        private static readonly PropertyChangedEventArgs _PropertyNameChangedArgs = CreateArgs<UserProperty>(o => o.PropertyName);
        private static readonly PropertyChangedEventArgs _ConstraintsChangedArgs = CreateArgs<UserProperty>(o => o.Constraints);
        protected static readonly PropertyChangedEventArgs _EnumValueChangedArgs = CreateArgs<UserProperty>(o => o.EnumValue);
        protected static readonly PropertyChangedEventArgs _PropertyDataTypeChangedArgs = CreateArgs<UserProperty>(o => o.PropertyDataType);
        protected static readonly PropertyChangedEventArgs _IsEnabledChangedArgs = CreateArgs<UserProperty>(o => o.IsEnabled);
        protected static readonly PropertyChangedEventArgs _IsFocusedChangedArgs = CreateArgs<UserProperty>(o => o.IsFocused);
        #endregion

        #region Public members
        public void ValidateValue()
        {
            Trace.LogEnter(nameof(UserProperty), nameof(ValidateValue));

            // A null value skips validation entirely. Neither _valueCleared nor any existing error
            // is touched, so an error from an earlier value stays visible until a non-null value
            // is checked.
            if (null == _value)
            {
                return;
            }
            _valueCleared = false;

            if (null != Constraints && Constraints.Count > 0)
            {
                foreach (ValidationConstraint constraint in Constraints)
                {
                    ValidationResult validationResult = new ValidationResult(true, "");
                    string stringValue = _value.ToString();

                    // Rules run in list order, and the method stops at the first failure, so only
                    // one message is shown even if several rules fail. A key outside the six
                    // handled cases throws.
                    switch (constraint.ValidationKey)
                    {
                        case ValidationKey.MinLength:
                            // ValidationValue must hold a boxed int; any other type, including a
                            // long, makes this unboxing throw InvalidCastException. With a limit
                            // of 3, "ab" fails and "abc" passes.
                            if (stringValue.Length < (int)constraint.ValidationValue)
                            {
                                validationResult = new ValidationResult(false, Strings.ErrorValueTooShort);
                            }
                            break;
                        case ValidationKey.MaxLength:
                            // The limit itself is allowed: with a limit of 3, "abc" passes and
                            // "abcd" fails.
                            if (stringValue.Length > (int)constraint.ValidationValue)
                            {
                                validationResult = new ValidationResult(false, Strings.ErrorValueTooLong);
                            }
                            break;
                        case ValidationKey.EmailSyntax:
                            if (!StringHelper.IsEmailFormat(stringValue))
                            {
                                validationResult = new ValidationResult(false, Strings.ErrorInvalidEmailSyntax);
                            }
                            break;
                        case ValidationKey.EmailMatching:
                            // ValidationValue holds the text to compare against. A null skips the
                            // check, and a value that is not a string makes this cast throw.
                            string secondString = (string)constraint.ValidationValue;
                            if (secondString != null)
                            {
                                if (!StringHelper.compare(stringValue, secondString.ToString(), true))
                                {
                                    validationResult = new ValidationResult(false, Strings.ErrorEmailsNotMatching);
                                }
                            }
                            break;
                        case ValidationKey.NameSyntax:
                            if (string.IsNullOrWhiteSpace(stringValue))
                            {
                                // ValidationValue must be a bool: true picks the last-name message
                                // and false the first-name one. Only a blank or whitespace value
                                // fails this rule.
                                bool isLastName = (bool)constraint.ValidationValue;
                                validationResult = new ValidationResult(false, isLastName ? Strings.ErrorInvalidLastNameSyntax : Strings.ErrorInvalidFirstNameSyntax);
                            }
                            break;
                        case ValidationKey.GenericFieldSyntax:
                            if (string.IsNullOrWhiteSpace(stringValue))
                            {
                                validationResult = new ValidationResult(false, Strings.ErrorInvalidFieldSyntax);
                            }
                            break;
                        default:
                            throw new Exception("Validation rule not yet implemented!");
                    }

                    if (!validationResult.IsValid)
                    {
                        this.SetError(_ValueChangedArgs.PropertyName, validationResult.ErrorMessage);
                        return;
                    }
                }
            }
            // Reached only when every constraint passed or when there are none, so an empty or
            // null list also clears any earlier error.
            _valueCleared = true;
            this.ClearError(_ValueChangedArgs.PropertyName);
        }
        #endregion

        #region MVVM Properties
        public virtual object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Both sides are object, so this compares references. A new string with the same
                // text, or a newly boxed equal number, still counts as a change and runs the
                // notifications and validation.
                if (_value != value)
                {
                    _value = value;
                    // Bindings and ValueChanged handlers see the new value before ValidateValue
                    // updates the error state.
                    RaisePropertyChanged(_ValueChangedArgs);
                    ValueChanged?.Invoke(_value);
                    ValidateValue();
                }
            }
        }

        public string PropertyName
        {
            get
            {
                return _propertyName;
            }
            set
            {
                if (_propertyName != value)
                {
                    _propertyName = value;
                    RaisePropertyChanged(_PropertyNameChangedArgs);
                }
            }
        }

        public List<ValidationConstraint> Constraints
        {
            get
            {
                return _constraints;
            }
            set
            {
                // Only a new list reference gets past this check, and validation then runs before
                // the change notification. Adding to or editing the current list, or changing a
                // constraint's ValidationValue, does not revalidate until Value is set again or
                // ValidateValue is called.
                if (_constraints != value)
                {
                    _constraints = value;
                    if (_value != null)
                    {
                        this.ValidateValue();
                    }
                    RaisePropertyChanged(_ConstraintsChangedArgs);
                }
            }
        }

        public UserPropertyType Type { get; set; }
        public IEnumerable PreDefinedValues { get; set; }
        public bool IsEditableList => true;
        public bool IsMandatory => false;
        public bool IsVaidationNeeded
        {
            get { return _isValidationNeeded; }
            set { _isValidationNeeded = value; }
        }
        public SelectableEnumValuePair EnumValue
        {
            get
            {
                return _enumValue;
            }
            set
            {
                if (_enumValue != value)
                {
                    _enumValue = value;
                    RaisePropertyChanged(_EnumValueChangedArgs);
                    EnumValueChanged?.Invoke(_enumValue.Value, false);
                }
            }
        }
        public IPropertyDataType PropertyDataType
        {
            get
            {
                return _propertyDataType;
            }
            set
            {
                if (_propertyDataType != value)
                {
                    _propertyDataType = value;
                    RaisePropertyChanged(_PropertyDataTypeChangedArgs);
                }
            }
        }
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    RaisePropertyChanged(_IsEnabledChangedArgs);
                }
            }
        }
        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }
            set
            {
                if (_isFocused != value)
                {
                    _isFocused = value;
                    RaisePropertyChanged(_IsFocusedChangedArgs);
                }
            }
        }
        /// <summary>
        /// This is a plain auto-property with no change notification, so a change made after the
        /// view has bound to it is not shown.
        /// </summary>
        public string HintText { get; set; }
        #endregion
    }

    #region Enums
    public enum UserPropertyType
    {
        String,
        Enum
    }

    /// <summary>
    /// Each key expects a particular ValidationConstraint.ValidationValue: an int for MinLength and
    /// MaxLength, a string or null for EmailMatching, and a bool for NameSyntax. EmailSyntax and
    /// GenericFieldSyntax ignore it.
    /// </summary>
    public enum ValidationKey
    {
        MinLength,
        MaxLength,
        EmailSyntax,
        EmailMatching,
        NameSyntax,
        GenericFieldSyntax
    }
    #endregion
}
